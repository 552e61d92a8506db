/*
 * Club screen controller that holds references to all club submenus and popups. On Start it hooks
 * the submenu-change callback, fills the club logo and name, routes the footer action and hides
 * both footer contents until a menu shows them. A static SubmenuNext value, set before the screen
 * starts, can open a chosen submenu; it is used once and then cleared.
 */
using UnityEngine;

public class ClubScreen : ContractScreen {
	public const int SUBMENU_NONE = -1;
	public const int SUBMENU_FIXTURE = 0;
	
	/// <summary>
	/// Read once in Start and then set back to SUBMENU_NONE.
	/// </summary>
	public static int SubmenuNext;
	public static string PrematchNotifView;
	
	public SubMenuExtend submenuExtendInfo;
	public UtilUITextureSwitcher infoLogo;
	public UILabel infoName;
	public SubMenuExtend submenuExtendFormation;
	public UtilUITextureSwitcher formationLogo;
	public UILabel formationName;
	
	public ClubMenuMain menuMain;
	public ClubMenuFixture menuFixture;
	public ClubMenuOffice menuOffice;
	public ClubMenuTrophy menuTrophy;
	public ClubMenuSuggest menuSuggest;
	public ClubMenuFormation menuFormation;
	public ClubMenuSeason menuSeason;
	public ClubMenuNumber menuNumber;
	
	public ClubPopupFormation popupFormation;
	public ClubPopupConfirmation popupConfirmation;
	public ClubPopupTooltip popupTooltip;
	
	/// <summary>
	/// Clears both static values that carry state across screen loads.
	/// </summary>
	public static void Reset() {
		SubmenuNext = SUBMENU_NONE;
		PrematchNotifView = string.Empty;
	}
	
	private void Start() {
		submenuManager = SubMenuManager.GetInstance();
		submenuMain = SubMenuMain.GetThis();
		submenuManager.setOnSubmenuChangeCallback(this, onSubmenuChange);
		
		BaseUser.UserClubDetail clubDetail = UserSelf.GetInstance().clubDetails;
		
		infoLogo.loadTexture("logo_" + clubDetail.clubID);
		formationLogo.loadTexture("logo_" + clubDetail.clubID);
		infoName.text = clubDetail.name;
		formationName.text = clubDetail.name;
		
		itemMain = menuMain.GetComponent<SubMenuItem>();
		
		footer.setActionEvent(doAction);
		// Both footer contents start hidden; ClubMenuSuggest, for example, turns on content 0 when
		// it is enabled.
		footer.getFooterContent(0).SetActive(false);
		footer.getFooterContent(1).SetActive(false);
		
		// workaround for change number
		menuNumber.infoLabel = footer.getFooterContent(1).transform
			.Find("Container").Find("Label Change Notif").GetComponent<UILabel>();
		menuNumber.infoBGSprite = footer.getFooterContent(1).transform
			.Find("Container").Find("Block Background").GetComponent<UISprite>();
		
		if(SubmenuNext != SUBMENU_NONE) {
			SubMenuItem submenu = null;
			// Only SUBMENU_FIXTURE maps to a submenu. Any other value leaves submenu null, so
			// nothing is opened.
			switch(SubmenuNext) {
			case SUBMENU_FIXTURE:
				submenu = menuFixture.GetComponent<SubMenuItem>();
				break;
			}
			if(submenu != null) {
				submenuManager.activeSubMenu(submenu);
				submenuMain.adjustSubMenuIndicator();
			}
			
			SubmenuNext = SUBMENU_NONE;
		}
	}
	
	public override void onSubmenuChange (SubMenuItem currSubmenu) {
		// The base handling runs first, and then both extend panels update their toggles for the
		// new submenu.
		base.onSubmenuChange (currSubmenu);
		submenuExtendFormation.adjustToggle(currSubmenu);
		submenuExtendInfo.adjustToggle(currSubmenu);
	}
	
	public void watchMatch() {
		menuFixture.watchMatch();
	}
	
	public void setShirtNumberSelf() {
		menuNumber.setShirtNumberSelf();
	}
	
	public void doSuggest() {
		menuSuggest.doSuggestClubFormationLineup();
	}
	
	
}
