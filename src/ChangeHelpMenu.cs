/*
 * A help-list button: Go hands its content index to the target submenu's HelpMenu, titles that
 * submenu from HelpData, activates it and updates the main submenu indicator. HelpContent sets the
 * three public fields when it spawns the button.
 */
using UnityEngine;

public class ChangeHelpMenu : MonoBehaviour {

	[HideInInspector]
	public int contentIndex;
	[HideInInspector]
	public SubMenuItem changeToSubMenu;
	[HideInInspector]
	public SubMenuMain subMenuMain;

	private SubMenuManager submenuManager;
	private UILabel labelName;

	void Awake() {
		labelName = transform.Find("Label Help").GetComponent<UILabel>();
	}

	void Start() {
		submenuManager = SubMenuManager.GetInstance();
	}
	
	public void setLabel(string text) {
		labelName.text = text;
	}

	public void Go() {
		// Go does nothing until both the target submenu and the main submenu are assigned.
		if (changeToSubMenu != null && subMenuMain != null) {
			changeToSubMenu.GetComponent<HelpMenu>().contentIndex = contentIndex;
			changeToSubMenu.subMenuName = HelpData.GetTitle(contentIndex);
			submenuManager.activeSubMenu(changeToSubMenu);
			subMenuMain.adjustSubMenuIndicator();
		}
	}
}
