/*
 * Fusing runs through three submenus. showMenuFuse clears the fuse card and materials in all of
 * them and opens the card picker. selectFuseCard and selectMaterials copy the picks into the fuse
 * summary and open it, and fuseEquipment hands the summary's equipment to the confirmation popup.
 * Repair and sell go through popupConfirmation with the equipment chosen in whichever submenu
 * fired.
 */
using UnityEngine;

/*
 * Root of the equipment screen: runs the submenus (list, detail, fuse card, fuse summary,
 * materials), shows the current submenu's footer action and calls the method of this screen that
 * the submenu names for it.
 */
public class EquipmentScreen : SubMenuScreen {

	public MannequinModel charModel;
	public GameObject content3D;

	public EquipmentMenuMain menuMain;
	public EquipmentMenuDetail menuDetail;
	public EquipmentMenuFuse menuFuse;
	public EquipmentMenuFuseSummary menuFuseSummary;
	public EquipmentMenuMaterial menuMaterial;

	public EquipmentPopupConfirmation popupConfirmation;
	public EquipmentPopupResult popupResult;

	[System.NonSerialized]
	public SubMenuManager submenuManager;
	[System.NonSerialized]
	public SubMenuMain submenuMain;


	void Start() {
		submenuManager = SubMenuManager.GetInstance();
		submenuMain = SubMenuMain.GetThis();
		submenuManager.setOnSubmenuChangeCallback(this, onSubmenuChange);
		footer.setActionEvent(doAction);
	}

	private void gotoSubmenu(MonoBehaviour menu) {
		submenuManager.activeSubMenu(menu, submenuMain);
	}

	public void showMenuFuse(BaseUserSelf.UserEquipment equipment) {
		menuFuse.setEquipment(equipment);
		// Clearing before opening keeps the card or materials of an earlier fuse out of the new
		// one.
		menuFuse.clearFuseCard();
		menuFuseSummary.setEquipment(equipment);
		menuFuseSummary.clearFuseCard();
		menuFuseSummary.clearMaterials();
		menuMaterial.clearMaterials();
		gotoSubmenu(menuFuse);
	}

	public void showMenuFuseAddMaterials(BaseUserSelf.UserEquipment equipment, BaseUserSelf.UserCard fuseCard, System.Collections.Generic.List<BaseUserSelf.UserCard> materials) {
		// The materials picker receives the equipment and fuse card along with the materials
		// picked so far.
		menuMaterial.setData(equipment, fuseCard, materials);
		gotoSubmenu(menuMaterial);
	}

	// footer actions named by the submenus
	public void useEquipment() {
		menuMain.useEquipment();
	}

	public void removeEquipment() {
		menuMain.removeEquipment();
	}

	public void sellEquipments() {
		// The main list passes its whole sell list to showSell. sellEquipmentFromDetail passes a
		// single selected equipment instead.
		popupConfirmation.showSell(menuMain.getSellEquipments());
	}

	public void useEquipmentFromDetail() {
		menuDetail.useEquipment();
	}

	public void removeEquipmentFromDetail() {
		menuDetail.removeEquipment();
	}

	public void selectFuseCard() {
		// The summary takes the card picked in the fuse submenu. Materials set earlier stay until
		// the next showMenuFuse.
		menuFuseSummary.setFuseCard(menuFuse.getFuseCard());
		gotoSubmenu(menuFuseSummary);
	}

	public void selectMaterials() {
		menuFuseSummary.setMaterialsCard(menuMaterial.getMaterials());
		gotoSubmenu(menuFuseSummary);
	}

	public void fuseEquipment() {
		popupConfirmation.showFuseConfirmation(menuFuseSummary.getFuseEquipment());
	}

	// buttons of the submenus and popups
	public void repairEquipment() {
		// Each repair entry point picks the equipment from its own submenu, so the popup repairs
		// what that submenu has selected.
		popupConfirmation.showRepair(menuMain.getSelectedEquipment());
	}

	public void repairEquipmentFromDetail() {
		popupConfirmation.showRepair(menuDetail.getSelectedEquipment());
	}

	public void repairFuseEquipment() {
		popupConfirmation.showRepair(menuFuseSummary.getFuseEquipment());
	}

	public void sellEquipmentFromDetail() {
		popupConfirmation.showSell(menuDetail.getSelectedEquipment());
	}
}
