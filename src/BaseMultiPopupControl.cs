using System.Collections.Generic;
using UnityEngine;

// Root of a set of popups of which one is shown at a time. show opens the root and the chosen popup
// (the others close); hide plays the closing tween (if any) and then closes the root and every popup.
public class BaseMultiPopupControl : MonoBehaviour {

	public UIPlayTween tweenShow;
	public UIPlayTween tweenHide;

	private List<GameObject> popups = new List<GameObject>();
	private GameObject currentPopup;
	private bool isHiding;

	protected void registerPopup(GameObject popup) {
		if (!popups.Contains(popup)) {
			popups.Add(popup);
		}
		if (popup != currentPopup) {
			popup.SetActive(false);
		}
	}

	protected void show(GameObject popup) {
		isHiding = false;
		gameObject.SetActive(true);

		foreach (GameObject other in popups) {
			if (other != popup) {
				other.SetActive(false);
			}
		}

		currentPopup = popup;
		popup.SetActive(true);

		if (tweenShow != null) {
			tweenShow.Play(true);
		}
	}

	public void hide() {
		if (tweenHide == null || !gameObject.activeInHierarchy) {
			hideImmediate();
			return;
		}

		isHiding = true;
		EventDelegate.Set(tweenHide.onFinished, onHideFinished);
		tweenHide.Play(true);
	}

	private void onHideFinished() {
		if (isHiding) {
			hideImmediate();
		}
	}

	protected virtual void hideImmediate() {
		isHiding = false;
		currentPopup = null;

		foreach (GameObject popup in popups) {
			popup.SetActive(false);
		}
		gameObject.SetActive(false);
	}
}
