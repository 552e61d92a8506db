/*
 * Shows or hides this popup together with its manager confirmation panel, and always toggles both
 * objects to the same state.
 */
using UnityEngine;

public class ClubPopupConfirmation : MonoBehaviour {
	public GameObject popupManagerConfirmation;
	
	public void showManagerConfirmation() {
		gameObject.SetActive(true);
		popupManagerConfirmation.SetActive(true);
	}
	
	public void hide() {
		gameObject.SetActive(false);
		popupManagerConfirmation.SetActive(false);
	}
}
