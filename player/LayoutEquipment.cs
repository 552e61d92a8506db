// The equipment scene's layout: its sub-menu header, each sub-menu's title, the sub-menu it opens from and its
// footer action, which sub-menus and popups start hidden and the buttons' targets. Scene data, as the scene file
// holds it.
using UnityEngine;

public static partial class Program
{
	/// <summary>
	/// Declares the equipment lists' entry counts, then registers the equipment scene's layout. In
	/// that layout, every sub-menu gets its title, the sub-menu it opens from and its footer
	/// action. Main starts shown and the others are hidden. The category toggles become one group,
	/// and the buttons are bound to their screen or menu methods and fuse locks. The fuse path runs
	/// as a chain, main to fuse to summary to material, and detail opens from main.
	/// </summary>
	static void LayoutEquipment()
	{
		Engine.SetSlots(typeof(EquipmentMenuMain), "pool", 1);
		// The category toggles and element sprites get one slot per entry of EquipmentAction's
		// lists, so the list indexes line up with those lists.
		Engine.SetSlots(typeof(EquipmentMenuMain), "categoryToggles", EquipmentAction.CategoryList.Length);
		Engine.SetSlots(typeof(EquipmentMenuFuse), "elementSprites", EquipmentAction.ElementList.Length);
		Engine.SetSlots(typeof(EquipmentMenuMaterial), "selectedMaterialDetails", 5);
		Engine.LayoutScene(ConstScene.EQUIPMENT, () =>
		{
			EquipmentScreen screen = Find<EquipmentScreen>();
			EquipmentPopupFuseConfirmation fuseConfirmation = screen.popupConfirmation.popupFuseConfirmation;
			SubMenuItem main = Menu(screen.menuMain, "0701 Main - Title", null, "0701 Main - Action Name Equip", "useEquipment");
			SubMenuItem fuse = Menu(screen.menuFuse, "0701 Fuse - Title", main, "0701 Fuse - Action Name Select", "selectFuseCard");
			// Summary names fuse as the sub-menu it opens from, not main, and the material
			// sub-menu below names summary, keeping the fuse path a chain.
			SubMenuItem summary = Menu(screen.menuFuseSummary, "0701 Fuse Summary - Title", fuse, "0701 Fuse Summary - Action Name Fuse", "fuseEquipment");
			SubMenuItem detail = Menu(screen.menuDetail, "0701 Detail - Title", main, "0701 Main - Action Name Equip", "useEquipmentFromDetail");
			Header(main, detail, fuse, summary,
				Menu(screen.menuMaterial, "0701 Material - Title", summary, "0701 Material - Action Name Select", "selectMaterials"));
			Ways(screen.footer, Find<SubMenuMain>());
			screen.popupResult.gameObject.SetActive(false);
			// The category toggles share group 14, so only one is on at a time, and each change
			// calls toggleCategory; the first category starts on.
			Group(14, screen.menuMain.toggleCategory, screen.menuMain.categoryToggles);
			screen.menuMain.categoryToggles[0].value = true;
			EventDelegate.Set(screen.menuMain.sellToggle.onChange, screen.menuMain.onToggleSell);

			// Set then Add: setDetailEquipment runs before the detail sub-menu opens; a second Set
			// would drop it.
			EventDelegate.Set(screen.menuMain.detailButton.onClick, screen.menuMain.setDetailEquipment);
			EventDelegate.Add(screen.menuMain.detailButton.onClick, () => ChangeSubMenu.Go(detail));
			EventDelegate.Set(screen.menuMain.repairButton.onClick, screen.repairEquipment);
			EventDelegate.Set(screen.menuMain.fuseButton.onClick, screen.menuMain.showMenuFuse);
			EventDelegate.Set(screen.menuDetail.repairButton.onClick, screen.repairEquipmentFromDetail);
			EventDelegate.Set(screen.menuDetail.fuseButton.onClick, screen.menuDetail.showMenuFuse);
			// The same EQUIPMENTS_FUSE feature locks the fuse button on both main and detail.
			Lock(screen.menuMain.fuseLock, ConstFeature.FeatureID.EQUIPMENTS_FUSE, screen.menuMain.fuseButton);
			Lock(screen.menuDetail.fuseLock, ConstFeature.FeatureID.EQUIPMENTS_FUSE, screen.menuDetail.fuseButton);
			EventDelegate.Set(screen.menuDetail.sellButton.onClick, screen.sellEquipmentFromDetail);
			EventDelegate.Set(screen.menuFuseSummary.materialAddButton.onClick, screen.menuFuseSummary.showMenuFuseAddMaterials);
			EventDelegate.Set(screen.popupConfirmation.popupRepair.repairButton.onClick, screen.popupConfirmation.popupRepair.repairEquipment);
			EventDelegate.Set(fuseConfirmation.repairButton.onClick, screen.repairFuseEquipment);
			// The fuse confirmation has no fuse button field, so one is made under it; it calls
			// the summary menu's fuseEquipment, while the confirmation's repairButton calls the
			// screen's repairFuseEquipment.
			UIButton fuseButton = new GameObject("Button Fuse").AddComponent<UIButton>();
			fuseButton.transform.parent = fuseConfirmation.transform;
			EventDelegate.Set(fuseButton.onClick, screen.menuFuseSummary.fuseEquipment);
			EventDelegate.Set(screen.popupResult.gameObject.AddComponent<UIButton>().onClick, screen.popupResult.hide);
			// Unlike the card scene's sell, this Sell does not close the confirmation itself; the
			// Close buttons below do.
			Button(screen.popupConfirmation.popupSell, "Sell", screen.popupConfirmation.popupSell.sellEquipments);
			// the confirmation's popups each close it
			foreach (Component popup in new Component[] { screen.popupConfirmation.popupSell, screen.popupConfirmation.popupRepair,
				screen.popupConfirmation.popupRepairResult, fuseConfirmation })
				Button(popup, "Close", screen.popupConfirmation.hide);
		});
	}
}
