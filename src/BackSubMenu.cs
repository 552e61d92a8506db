using System.Collections.Generic;
using UnityEngine;

// The device back key: runs the back action of the UtilBack enabled last (a popup's close button,
// the footer's back button); a UtilBack with stopBack and nothing to run holds the key.
public class BackSubMenu : MonoBehaviour {
	private static List<UtilBack> BackStack = new List<UtilBack>();

	public static void Reset() {
		BackStack.Clear();
	}

	public static void AddBackStack(UtilBack back) {
		BackStack.Remove(back);
		BackStack.Add(back);
	}

	public static void RemoveBackStack(UtilBack back) {
		BackStack.Remove(back);
	}

	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape) && BackStack.Count > 0) {
			BackStack[BackStack.Count - 1].execute();
		}
	}
}
