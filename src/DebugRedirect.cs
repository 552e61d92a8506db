using UnityEngine;
using System;

// A debug scene sends the game through the normal start (splash, login, loading) and asks to be
// brought back to itself once its check passes.
public class DebugRedirect {

	private static Func<bool> redirectCheck;
	private static string redirectScene;

	public static void SetRedirect(Func<bool> check, string scene) {
		redirectCheck = check;
		redirectScene = scene;
	}

	// Loads the debug scene and forgets the redirect when one is set and its check passes.
	public static bool CheckRedirect() {
		if (redirectCheck == null || !redirectCheck()) {
			return false;
		}

		string scene = redirectScene;
		redirectCheck = null;
		redirectScene = null;
		Application.LoadLevel(scene);
		return true;
	}
}
