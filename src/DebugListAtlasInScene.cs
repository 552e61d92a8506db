using UnityEngine;

// Script Class to List All UISprite Active in scene
public class DebugListAtlasInScene : MonoBehaviour {

	void Start(){

	}

	void Update(){
		if(Input.GetKeyDown(KeyCode.Alpha1)){
			UISprite[] allScene = GameObject.FindObjectsOfType<UISprite>();
			foreach(UISprite obj in allScene){
				if(obj != null && obj.atlas != null){
					Debug.Log(obj.name + " : " + obj.atlas.name);
				}
			}
		}
	}
}
