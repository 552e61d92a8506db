/*
 * Shows a formation picker with the formation passed to show pre-selected and labels filled from
 * the given strings. Every toggle is wired to one shared handler that stores the index of the
 * toggle switched on. accept passes that stored index to the screen's suggestion menu and closes
 * the pop-up, while hide closes it without applying anything.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClubPopupFormation : MonoBehaviour {

	public ClubScreen screen;

	public List<UIToggle> formationList;
	public List<UILabel> formationLabel;
	public List<GameObject> activeObject;

	private int selectedIndex;

	public void show (List<string> formationStr, int selectedFormation) {
		gameObject.SetActive(true);
		
		selectedIndex = selectedFormation;

		for (int i=0; i<formationList.Count; ++i) {
			if (i == selectedFormation) {
				activeObject[i].SetActive(true);
				formationList[i].value = true;
			} else {
				activeObject[i].SetActive(false);
			}

			EventDelegate.Set(formationList[i].onChange, onChoose);
		}

		int formationLength = formationStr.Count;
		for (int i=0; i<formationLabel.Count; ++i) {
			if (i < formationLength) {
				formationLabel[i].text = formationStr[i];
			}
		}

	}

	private void onChoose () {
		UIToggle currentToggle = UIToggle.current;
		// Only a toggle switching on updates the stored index, so toggles switching off leave it
		// unchanged.
		if (currentToggle.value) {
			selectedIndex = formationList.IndexOf(currentToggle);
		}
	}

	public void hide () {
		gameObject.SetActive(false);
	}

	public void accept () {
		screen.menuSuggest.setFormation(selectedIndex);

		gameObject.SetActive(false);
	}

}
