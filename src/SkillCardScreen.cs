using UnityEngine;

/*
 * Root of the skill card screen: runs the submenus (card list, card detail, playstyle, level up,
 * evolve summary), shows the current submenu's footer action and calls the method of this screen
 * that the submenu names for it.
 */
public class SkillCardScreen : SubMenuScreen {

	public SkillCardMainMenu mainMenu;
	public SkillCardMainMenuDetail detailMenu;
	public SkillCardPlaystyleMenu playstyleMenu;
	public SkillCardPopupConfirmation popupConfirmation;
	public SkillCardPopupProgression popupProgression;
	public SkillCardPopupResult popupResult;
	public SkillCardMenuLevelup menuLevelUpCard;
	public SkillCardMenuEvolveSummary menuEvolveCardSummary;

	[System.NonSerialized]
	public SubMenuManager submenuManager;
	[System.NonSerialized]
	public SubMenuMain subMenuMain;


	void Start() {
		submenuManager = SubMenuManager.GetInstance();
		subMenuMain = SubMenuMain.GetThis();
		submenuManager.setOnSubmenuChangeCallback(this, onSubmenuChange);
		footer.setActionEvent(doAction);
	}

	// the footer's info block stands in for the currencies on the playstyle submenu
	public void setFooterInfo(bool show) {
		footer.getFooterContent(0).SetActive(show);
	}

	public void showMenuLevelUpCard(BaseUserSelf.UserCard card) {
		if (card == null) {
			return;
		}
		menuLevelUpCard.setCard(card);
		submenuManager.activeSubMenu(menuLevelUpCard, subMenuMain);
	}

	public void showMenuEvolveCardSummary(BaseUserSelf.UserCard card) {
		if (card == null) {
			return;
		}
		menuEvolveCardSummary.setCard(card);
		submenuManager.activeSubMenu(menuEvolveCardSummary, subMenuMain);
	}

	// back to the card list once a level-up or evolve is done
	public void showMenuMain() {
		submenuManager.gotoSubMenuLevel(1);
		subMenuMain.adjustSubMenuIndicator();
		footer.updateFooter();
	}

	// footer actions named by the submenus
	public void useSkillCard() {
		mainMenu.useSkillCard();
	}

	public void useSkillCardFromDetail() {
		detailMenu.useSkillCard();
	}

	public void sellCards() {
		popupConfirmation.showSell(mainMenu.getSellCards());
	}

	public void levelupCard() {
		menuLevelUpCard.levelupCard();
	}

	public void evolveCard() {
		menuEvolveCardSummary.evolveCard();
	}

	// the detail's sell button: the card shown
	public void sellCardFromDetail() {
		popupConfirmation.showSell(detailMenu.getSelectedCard());
	}
}
