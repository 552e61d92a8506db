/*
 * Start registers onSubmenuChange with the SubMenuManager, so the footer action follows whichever
 * submenu is current. It also binds the footer action to the fixtures menu's watchMatch.
 * getSelectedCompData looks up whatever group id viewFixture stored last, so it and compName only
 * describe a competition once viewFixture has run. The two prize setters rebind one shared button
 * rather than adding buttons.
 */
using UnityEngine;

/*
 * Root of the competition screen: keeps the competition picked on the main submenu (its group id),
 * opens its fixtures, points the footer prize button at the competition or the individual prizes,
 * and shows the club or player tapped in a standing.
 */
public class CompetitionScreen : MonoBehaviour {

	public GeneralFooter footer;
	public CompetitionPopup popup;
	public CompMenuMain menuMain;
	public CompMenuFixtures menuFixtures;
	public CompMenuStanding menuStanding;
	public CompMenuCup menuCup;
	public CompMenuPlayer menuPlayer;
	public UIButton prizeButton;
	public UILabel prizeLabel;

	[HideInInspector]
	public string compName;

	private SubMenuManager submenuManager;
	private SubMenuMain submenuMain;
	private string selectedGroupId;

	void Start() {
		submenuManager = SubMenuManager.GetInstance();
		submenuMain = SubMenuMain.GetThis();
		submenuManager.setOnSubmenuChangeCallback(this, onSubmenuChange);
		footer.setActionEvent(menuFixtures.watchMatch);
	}

	public void onSubmenuChange(SubMenuItem currSubmenu) {
		if (string.IsNullOrEmpty(currSubmenu.actionName)) {
			footer.hideAction();
		} else {
			footer.showActionLocalize(currSubmenu.actionName, null);
		}
	}

	public BaseCompetitionData getSelectedCompData() {
		return CompFixtureGetter.GetInstance().getCompData(selectedGroupId);
	}

	public void viewFixture(string groupId) {
		selectedGroupId = groupId;
		// compName is set before the fixtures submenu is activated, so it is already current when
		// that submenu opens.
		compName = getSelectedCompData().name;

		submenuManager.activeSubMenu(menuFixtures.GetComponent<SubMenuItem>());
		// activeSubMenu is called directly here, so the main submenu indicator has to be moved to
		// match by hand.
		submenuMain.adjustSubMenuIndicator();
	}

	public void setCompPrize() {
		prizeLabel.text = Localization.Get("1201 Prize - Competition");
		// EventDelegate.Set replaces any earlier onClick handler, so only one of the two prize
		// popups is bound at a time.
		EventDelegate.Set(prizeButton.onClick, popup.showCompetitionPrize);
	}

	public void setPlayerPrize() {
		prizeLabel.text = Localization.Get("1201 Prize - Individual");
		EventDelegate.Set(prizeButton.onClick, popup.showIndividualPrize);
	}

	public void openClubData(BaseClubData clubData) {
		// A null club opens no popup.
		if (clubData != null) {
			ClubMiniPopup miniClub = UtilGeneral.ShowPrefab("00 Prefab/Popups/Popup Club Mini - Content").GetComponent<ClubMiniPopup>();
			miniClub.setClub(clubData);
		}
	}

	public void openUserData(BaseUser userData) {
		ProfilePopup profile = UtilGeneral.ShowPrefab("00 Prefab/Popups/Popup Profile - Root").GetComponent<ProfilePopup>();
		profile.setType(ProfilePopup.PROFILE_TYPE.OTHER);
		profile.setUser(userData);
	}
}
