// Scene data of the club and contract scenes: each screen's sub-menu header over its main sub-menu, each sub-menu's
// title, the sub-menu it opens from and its footer action (the screen method it calls), the other sub-menus hidden,
// and the header blocks shown with the club's sub-menus.
using UnityEngine;

public static partial class Program
{
	static void LayoutClub()
	{
		Engine.SetSlots(typeof(ClubMenuFixture), "pool", 1);
		Engine.LayoutScene(ConstScene.CONTRACT, () =>
		{
			ContractScreen s = Find<ContractScreen>();
			SubMenuItem offer = Menu(s.menuOffer, "1401 Offer - Title", null, "1401 Offer - Action Name", "showContract");
			Header(offer,
				Menu(s.menuContract, "1401 Contract - Title", offer, "1401 Contract - Action Name", "doSignContract"),
				Menu(s.menuSummary, "1401 Summary - Title", offer));
			Group(13, null, s.menuOffer.offerToggles);
			Ways(s.footer, Find<SubMenuMain>());
		});
		Engine.LayoutScene(ConstScene.CLUB, () =>
		{
			ClubScreen s = Find<ClubScreen>();
			SubMenuItem main = Menu(s.menuMain, "1101 Main - Title");
			SubMenuItem offer = Menu(s.menuOffer, "1401 Offer - Title", main, "1401 Offer - Action Name", "showContract");
			SubMenuItem fixture = Menu(s.menuFixture, "1101 Fixture - Title", main, "1101 Fixture - Action Name", "watchMatch");
			SubMenuItem office = Menu(s.menuOffice, "1101 Office - Title", main);
			SubMenuItem trophy = Menu(s.menuTrophy, "1101 Trophy - Title", main);
			SubMenuItem suggest = Menu(s.menuSuggest, "1101 Suggest - Title", main, "1101 Suggest - Action Name", "doSuggest");
			SubMenuItem formation = Menu(s.menuFormation, "1101 Formation - Title", main);
			SubMenuItem season = Menu(s.menuSeason, "1101 Season Stats - Title", main);
			SubMenuItem number = Menu(s.menuNumber, "1101 Number - Title", main, "1101 Number - Action Name", "setShirtNumberSelf");
			Header(main, offer, fixture, office, trophy, suggest, formation, season, number,
				Menu(s.menuContract, "1401 Contract - Title", offer, "1401 Contract - Action Name", "doSignContract"),
				Menu(s.menuSummary, "1401 Summary - Title", main));
			s.submenuExtendInfo.subMenus = new System.Collections.Generic.List<SubMenuItem> { main, fixture, office, trophy, season, number };
			s.submenuExtendFormation.subMenus = new System.Collections.Generic.List<SubMenuItem> { suggest, formation };
			Ways(s.footer, Find<SubMenuMain>());
			// the info and formation blocks' tabs open the club's sub-menus; the main sub-menu holds the suggestion's, the
			// prematch's, the transfer's and the raise of salary's buttons; the season's sort, its rows (each opens its
			// player), the suggestion's formation button and the formation popup's accept
			foreach (var (name, tab) in new[] { ("Fixture", fixture), ("Office", office), ("Trophy", trophy), ("Season", season), ("Number", number) })
				Button(s.submenuExtendInfo, name, () => ChangeSubMenu.Go(tab));
			foreach (var (name, tab) in new[] { ("Suggest", suggest), ("Formation", formation) })
				Button(s.submenuExtendFormation, name, () => ChangeSubMenu.Go(tab));
			Button(s.menuMain, "Suggest", () => ChangeSubMenu.Go(suggest));
			EventDelegate.Set(s.menuMain.prematchButton.onClick, s.menuMain.gotoPreMatch);
			Button(s.menuMain, "Transfer", s.menuMain.gotoTransferOffer);
			Button(s.menuMain, "Raise Salary", s.menuMain.gotoRaiseSalary);
			Button(s.menuSeason, "Sort", s.menuSeason.sortItem);
			foreach (ClubItemPlayerStats player in s.menuSeason.playerStatsList)
				EventDelegate.Set(player.gameObject.AddComponent<UIButton>().onClick, s.menuSeason.onClick);
			EventDelegate.Set(s.menuSuggest.formationButton.onClick, s.menuSuggest.showPopupFormation);
			Button(s.popupFormation, "Accept", s.popupFormation.accept);
			// a fixture row (the template of the fixture list) selects its fixture, the rows and the offers each one group;
			// the shirt menu's model lies outside it, hidden
			GameObject row = s.menuFixture.pool[0];
			row.AddComponent<ClubItemFixture>();
			Group(12, s.menuFixture.onToggleChange, new[] { row.AddComponent<UIToggle>() });
			Group(13, null, s.menuOffer.offerToggles);
			// the formation popup's formations are one group, the trophy list's containers another
			Group(25, null, s.popupFormation.formationList);
			foreach (ClubItemTrophy block in s.menuTrophy.itemBlocks)
				for (int a = 1; a <= 4; a++) Group(26, null, new[] { block.transform.Find("Block Content/Container " + a).GetComponent<UIToggle>() });
			s.menuNumber.modelPlayer.transform.parent = null;
			s.menuNumber.modelPlayer.gameObject.SetActive(false);
			// the screen's popups start hidden; the lineup menus show the screen's tooltip
			s.menuSuggest.tooltip = s.menuFormation.tooltip = s.popupTooltip;
			s.popupFormation.gameObject.SetActive(false);
			s.popupConfirmation.gameObject.SetActive(false);
			s.popupTooltip.gameObject.SetActive(false);
		});
	}
}
