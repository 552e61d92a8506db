using UnityEngine;

public class PopupDestroy : MonoBehaviour {
	public GameObject popup;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void Hide(){
		if(popup == null){
			this.gameObject.SetActive(false);
			Destroy(this.gameObject);
		}else{
			popup.SetActive(false);
			Destroy(popup);
		}
	}
}
