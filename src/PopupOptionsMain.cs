/*
 * Options popup with three pages: Awake registers each page with the base class, and switching
 * toggles shows the page at that toggle's list position.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopupOptionsMain : BaseMultiPopupControl {
	public GameObject menuOption;
	public GameObject menuAbout;
	public GameObject menuCredits;

	public List<UIToggle> listToggles;
	
	public void onToggleChange(){
		UIToggle toggle = UIToggle.current;
		if(!toggle.value){
			return;
		}
		
		// Index follows listToggles order (0 option, 1 about, 2 credits); a toggle not in the list
		// gives -1 and changes nothing.
		int toggleIndex = listToggles.IndexOf(toggle);
		
		switch(toggleIndex){
		case 0:
			show(menuOption);
			break;
		case 1:
			show(menuAbout);
			break;
		case 2:
			show(menuCredits);
			break;
		}
	}

	public void close(){
		PlayerPrefs.Save();
		Destroy(gameObject);
	}

	void Awake(){
		registerPopup(menuOption);
		registerPopup(menuAbout);
		registerPopup(menuCredits);
	}
}
