using UnityEngine;

// Script Class for DebugFPS

public class DebugFPS : MonoBehaviour {
	
	double fpsUpdate = 0;
	double fpsFUpdate = 0;

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		fpsUpdate = System.Math.Round(1/Time.deltaTime,2);
		updateText();
	}

	void FixedUpdate(){
		fpsFUpdate = System.Math.Round(1/Time.deltaTime,2);
		updateText();
	}

	void updateText(){
		GetComponent<UILabel>().text = "FPS Update | "+fpsUpdate+"\nFPS FUpdate | "+fpsFUpdate;
	}
}
