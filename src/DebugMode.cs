/*
 * showDebugMenu toggles an immediate-mode box that is drawn every frame while shown. The box lists
 * the user id, server address and scene name, and has a Close button that hides it.
 */
using UnityEngine;

public class DebugMode : MonoBehaviour {

	private bool isMenuShown = false;

	public void showDebugMenu() {
		isMenuShown = !isMenuShown;
	}

	void OnGUI() {
		if (!isMenuShown) {
			return;
		}

		GUI.Box(new Rect(10, 10, 320, 150), "Debug Mode");
		GUI.Label(new Rect(20, 40, 300, 25), "User ID: " + UserAccount.GetInstance().userID);
		GUI.Label(new Rect(20, 65, 300, 25), "Server: " + ConfigUrl.ServerURL);
		GUI.Label(new Rect(20, 90, 300, 25), "Scene: " + Application.loadedLevelName);
		if (GUI.Button(new Rect(20, 120, 300, 30), "Close")) {
			isMenuShown = false;
		}
	}
}
