// The skill card scene's layout: its sub-menu header, each sub-menu's title, the sub-menu it opens from and its
// footer action, which sub-menus and popups start hidden, the slots it lays out and the buttons' targets.
// Scene data, as the scene file holds it.
using UnityEngine;

public static partial class Program
{
	/// <summary>
	/// Declares how many entries each skill card list holds, then registers the card scene's
	/// layout. Inside that layout, every sub-menu gets its title and the sub-menu it opens from.
	/// The main sub-menu becomes the header's starting menu and the four others are hidden. Popups
	/// start hidden, and buttons are bound to their menu methods and feature locks. The
	/// SubMenuItems are built before Header and Ways take them, and detailItem and playstyleItem
	/// are kept in locals so the later button callbacks can open them.
	/// </summary>
	static void LayoutCard()
	{
		// Slot counts per list field: four active card details, one pool entry, 27 playstyle
		// objects, five level-up materials and three evolve materials.
		Engine.SetSlots(typeof(SkillCardMainMenu), "activeCardDetails", 4);
		Engine.SetSlots(typeof(SkillCardInventory), "pool", 1);
		Engine.SetSlots(typeof(SkillCardPlaystyleMenu), "pospatotbObject", 27);
		Engine.SetSlots(typeof(SkillCardMenuLevelup), "materialDetails", 5);
		Engine.SetSlots(typeof(SkillCardMenuEvolveSummary), "materialDetails", 3);
		Engine.LayoutScene(ConstScene.CARD, () =>
		{
			SkillCardScreen screen = Find<SkillCardScreen>();
			SkillCardMainMenu main = screen.mainMenu;
			SkillCardMainMenuDetail detail = screen.detailMenu;
			// Detail offers the same Activate action name as main but calls
			// useSkillCardFromDetail; detail, playstyle, level-up and evolve each name main as the
			// sub-menu they open from.
			SubMenuItem mainItem = Menu(main, "0801 Main - Title", null, "0801 Main - Action Name Activate", "useSkillCard");
			SubMenuItem detailItem = Menu(detail, "0801 Detail - Title", mainItem, "0801 Main - Action Name Activate", "useSkillCardFromDetail");
			SubMenuItem playstyleItem = Menu(screen.playstyleMenu, "0801 Playstyle - Title", mainItem);
			Header(mainItem, detailItem, playstyleItem,
				Menu(screen.menuLevelUpCard, "0801 Levelup - Title", mainItem, "0801 Levelup - Action Name", "levelupCard"),
				Menu(screen.menuEvolveCardSummary, "0801 Evolve - Title", mainItem, "0801 Evolve - Action Name", "evolveCard"));
			// Ways takes the header through Find rather than Header's return value; with a header,
			// the footer's back steps one sub-menu level back and goes home only at level one or
			// below.
			Ways(screen.footer, Find<SubMenuMain>());
			// The progression popup, the result popup and the result's three inner popups start
			// hidden; a tap on the progression popup finishes it, and a tap on the result popup
			// hides it.
			screen.popupProgression.gameObject.SetActive(false);
			screen.popupResult.gameObject.SetActive(false);
			screen.popupResult.popupLevelup.gameObject.SetActive(false);
			screen.popupResult.popupEvolve.gameObject.SetActive(false);
			screen.popupResult.popupEvolveFail.gameObject.SetActive(false);
			EventDelegate.Set(screen.popupProgression.gameObject.AddComponent<UIButton>().onClick, screen.popupProgression.finish);
			EventDelegate.Set(screen.popupResult.gameObject.AddComponent<UIButton>().onClick, screen.popupResult.hide);

			// Set clears the detail button's handlers and Add appends the sub-menu change, so
			// setDetailCard runs before the detail sub-menu opens; two Set calls would drop
			// setDetailCard.
			EventDelegate.Set(main.detailButton.onClick, main.setDetailCard);
			EventDelegate.Add(main.detailButton.onClick, () => ChangeSubMenu.Go(detailItem));
			// No field names a playstyle button, so one is made under the active card's object.
			UIButton playstyleButton = new GameObject("Button Playstyle").AddComponent<UIButton>();
			playstyleButton.transform.parent = main.activeCardObject.transform;
			EventDelegate.Set(playstyleButton.onClick, () => ChangeSubMenu.Go(playstyleItem));
			EventDelegate.Set(main.levelupButton.onClick, main.showLevelupCard);
			EventDelegate.Set(main.evolveButton.onClick, main.showEvolveSummary);
			EventDelegate.Set(detail.levelupButton.onClick, detail.showLevelupCard);
			EventDelegate.Set(detail.evolveButton.onClick, detail.showEvolveSummary);
			// Each lock disables the level-up or evolve button it is given while that feature is
			// locked, on the main and the detail sub-menu alike.
			Lock(main.levelupLock, ConstFeature.FeatureID.CARD_LEVELUP, main.levelupButton);
			Lock(main.evolveLock, ConstFeature.FeatureID.CARD_EVOLVE, main.evolveButton);
			Lock(detail.levelupLock, ConstFeature.FeatureID.CARD_LEVELUP, detail.levelupButton);
			Lock(detail.evolveLock, ConstFeature.FeatureID.CARD_EVOLVE, detail.evolveButton);
			EventDelegate.Set(detail.sellButton.onClick, screen.sellCardFromDetail);
			EventDelegate.Set(main.sellToggle.onChange, main.onToggleSell);
			Button(main.cardInventory, "Sort", main.cardInventory.toggleSort);
			// the confirmation's popups each close it; the sell popup's sell closes it after the sale
			SkillCardPopupConfirmation popups = screen.popupConfirmation;
			// Sell makes the sale first and then closes the confirmation; the other popups only
			// close it.
			Button(popups.popupSell, "Sell", () => { popups.popupSell.sellCards(); popups.hide(); });
			foreach (Component popup in new Component[] { popups.popupSell, popups.popupInvalidCapacity, popups.popupConfirmExpand, popups.popupExpandSuccess })
				Button(popup, "Close", popups.hide);
		});
	}
}
