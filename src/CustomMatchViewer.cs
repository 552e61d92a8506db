using UnityEngine;

// Class for Custom Match Viewer
public class CustomMatchViewer : MonoBehaviour {
	
	public void debugMenu(){
		Application.LoadLevel("0014 Debug Match Viewer");
	}
}
