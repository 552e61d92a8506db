/*
 * Shows the player's equipment one item at a time in a horizontally centered strip, and sets the
 * buttons, labels and submenu action for the item in the middle. setUserEquipment and
 * setIndexEquipment must run before refresh, which keeps the centered block (selectedObject at
 * local position selectedPos) and rebuilds only its two neighbours. When the centering component
 * reports a different block, onCenter moves currIndex one step toward it and rebuilds around it.
 * Equip and remove go through EquipmentAction, and the strip is refreshed only when the result's
 * error code is "#0".
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EquipmentMenuDetail : MonoBehaviour {

	#region Variables

	public UICenterOnChild scrollCentering;
	private GameObject selectedObject;
	private Vector3 selectedPos;
	public EquipmentScreen screen;

	public UIButton sellButton;
	public UILabel slotNumberLabel;
	public UILabel descriptionLabel;
	public UILabel sellValueLabel;
	public UIButton fuseButton;
	public UIButton repairButton;
	public FeatureLock fuseLock;

	private EquipmentAction action;
	private UserSelf user;
	private SystemEquipment systemEquipment;

	private List<BaseUserSelf.UserEquipment> equipList;
	private int currIndex;
	private bool isInit;

	#endregion

	#region MonoBehaviour

	private void Awake() {
		action = EquipmentAction.GetInstance();
		user = UserSelf.GetInstance();
		systemEquipment = SystemEquipment.GetInstance();
		scrollCentering.onCenter = onCenter;
		isInit = true;
	}

	/// <summary>
	/// Clearing the selection makes the next adjustEquip build a fresh centered block at x = 0.
	/// </summary>
	private void OnEnable() {
		selectedObject = null;
		selectedPos = Vector3.zero;
		screen.content3D.SetActive(false);
		refresh();
	}

	private void OnDisable() {
		var children = new List<GameObject>();
		foreach (Transform t in scrollCentering.transform) {
			children.Add(t.gameObject);
		}
		children.ForEach(child => Destroy(child));
		children.Clear();

		// The strip was scrolled to center a block away from x = 0, so the view is shifted back by
		// that block's x. For example, after two steps right that is 814, so content rebuilt at x
		// = 0 lines up again. Drag momentum and spring are switched off only for this move.
		if (selectedPos != Vector3.zero) {
			var scrollView = scrollCentering.GetComponent<UIScrollView>();
			scrollView.dragEffect = UIScrollView.DragEffect.None;
			scrollView.MoveRelative(new Vector3(selectedPos.x, 0, 0));
			scrollView.dragEffect = UIScrollView.DragEffect.MomentumAndSpring;
		}
	}

	#endregion

	#region Callback

	public void onPressed() {
		disableAll();
	}

	/// <summary>
	/// Instantiates the large equipment prefab under the centering container at the given local
	/// position and fills it with the item's data.
	/// </summary>
	private GameObject generateBlockEquipment(BaseUserSelf.UserEquipment equipData, Vector3 position) {
		var block = UtilGeneral.ShowPrefab("00 Prefab/Item/Block Item Equip Large", scrollCentering.transform, position);
		var script = block.GetComponent<EquipmentDetailLarge>();
		script.setEquipment(equipData);
		script.adjustEquipmentUser();
		return block;
	}

	#endregion

	#region Private

	private void adjustEquip() {
		// Isn't run before Awake has cached the singletons, or before an equipment list is set.
		if (!isInit || equipList == null) {
			return;
		}

		var count = equipList.Count;
		// With no items left, the screen falls back to submenu level 1 instead of showing an empty
		// strip.
		if (count == 0) {
			screen.submenuManager.gotoSubMenuLevel(1);
			screen.submenuMain.adjustSubMenuIndicator();
			return;
		}

		// Every block except the centered one is destroyed, so the block the user just swiped to
		// stays in place.
		var children = new List<GameObject>();
		foreach (Transform t in scrollCentering.transform) {
			if (t.gameObject != selectedObject) {
				children.Add(t.gameObject);
			}
		}
		children.ForEach(child => Destroy(child));
		children.Clear();

		//creates previous item
		if (currIndex > 0) {
			// The centered block is detached while the previous block is created. It is then
			// reparented, and its scale and local position are set again because reparenting keeps
			// the world transform.
			if(selectedObject != null) {
				selectedObject.transform.parent = null;
			}
			// Blocks sit 407 units apart. With selectedPos.x = 407, the previous block goes to 0
			// and the next to 814.
			generateBlockEquipment(equipList[currIndex - 1], new Vector3(selectedPos.x - 407, 0, 0));
			if(selectedObject != null) {
				selectedObject.transform.parent = scrollCentering.transform;
				selectedObject.transform.localScale = Vector3.one;
				selectedObject.transform.localPosition = selectedPos;
			}
		}

		//creates current item
		if (selectedObject == null) {
			// This only happens after OnEnable cleared the selection. Otherwise the kept block is
			// reused.
			selectedObject = generateBlockEquipment(equipList[currIndex], new Vector3(selectedPos.x, 0, 0));
		}

		//creates next item
		if (currIndex < equipList.Count - 1) {
			generateBlockEquipment(equipList[currIndex + 1], new Vector3(selectedPos.x + 407, 0, 0));
		}

		checkCurrentEquip();
	}

	private void onCenter(GameObject centeredObject) {
		if (centeredObject == selectedObject) {
			return;
		}

		selectedPos = centeredObject.transform.localPosition;
		// The direction comes from comparing x positions. If the new block is at 0 and the old one
		// at 407, it is going left, so currIndex drops by one.
		var isGoingLeft = selectedPos.x < selectedObject.transform.localPosition.x;
		selectedObject = centeredObject;
		if (isGoingLeft) {
			currIndex--;
		}
		else {
			currIndex++;
		}
		refresh();
	}

	private void disableAll() {
		// When the fuse feature is locked, its button is left as it is.
		if (!fuseLock.isLocked) {
			fuseButton.isEnabled = false;
			fuseButton.GetComponent<UIButtonMulti>().UpdateColor(false);
		}
		sellButton.isEnabled = false;
		repairButton.isEnabled = false;
		repairButton.GetComponent<UIButtonMulti>().UpdateColor(false);
		screen.footer.disableAction();
	}

	private void checkCurrentEquip() {
		disableAll();

		// The 0-based index is shown 1-based: index 2 of 5 items is passed as 3 and 5.
		slotNumberLabel.text = string.Format(Localization.Get("0000 General - Value Limit"), currIndex + 1, equipList.Count);

		var currEquip = equipList[currIndex];
		var currEquipData = systemEquipment.getEquipmentById(currEquip.itemID);
		var submenu = GetComponent<SubMenuItem>();

		var isEquipped = action.isEquipmentEquipped(currEquip.itemID, currEquip.uidx);
		var sellPrice = action.getSellPrice(currEquip);
		descriptionLabel.text = currEquipData.description;
		sellValueLabel.text = UtilTextFormat.FormatNumber(sellPrice);
		// Repair is offered only for damaged items, and fuse only while the item has free slots.
		if (currEquip.durability < currEquip.maxDurr) {
			repairButton.isEnabled = true;
			repairButton.GetComponent<UIButtonMulti>().UpdateColor(true);
		}
		if (!fuseLock.isLocked && currEquip.numUsedSlot < currEquip.numSlots) {
			fuseButton.isEnabled = true;
			fuseButton.GetComponent<UIButtonMulti>().UpdateColor(true);
		}

		// Equipped items can't be sold and get a remove action. Unequipped items can be sold and
		// get an equip action.
		if (isEquipped) {
			submenu.actionCallback = "removeEquipmentFromDetail";
			submenu.actionName = "0701 Main - Action Name Remove";
		}
		else {
			sellButton.isEnabled = true;
			submenu.actionCallback = "useEquipmentFromDetail";
			submenu.actionName = "0701 Main - Action Name Equip";
		}
		screen.onSubmenuChange(submenu);
		// This runs after onSubmenuChange, so the level check has the last word on the footer
		// action.
		if (currEquip.equipLvl <= user.level) {
			screen.footer.enableAction(); //overriding submenu
		}

		screen.menuMain.setSelectedUidx(currEquip.uidx);
	}

	#endregion

	#region Public

	public void setUserEquipment(List<BaseUserSelf.UserEquipment> equipments) {
		equipList = equipments;
	}

	public void setIndexEquipment(int idx) {
		// With an empty list the clamp gives -1, but adjustEquip returns before that index is
		// used.
		currIndex = Mathf.Clamp(idx, 0, (equipList.Count - 1));
	}

	public void refresh() {
		adjustEquip();
	}

	public void showMenuFuse() {
		var currEquip = getSelectedEquipment();
		screen.showMenuFuse(currEquip);
	}

	public BaseUserSelf.UserEquipment getSelectedEquipment() {
		return equipList[currIndex];
	}

	public void useEquipment() {
		var selectedEquip = getSelectedEquipment();
		var itemId = selectedEquip.itemID;
		var uidx = selectedEquip.uidx;
		var result = action.useEquipment(itemId, uidx);
		// Any code other than "#0" is only logged, and the view is left unchanged.
		if ((string)result["error"] == "#0") {
			refresh();
		}
		else {
			Debug.LogWarning(result["error"]);
		}
	}

	public void removeEquipment() {
		var selectedEquip = getSelectedEquipment();
		var itemId = selectedEquip.itemID;
		// Removal works by the item's category, not by its uidx.
		var category = action.getEquipmentCategory(itemId);
		var result = action.removeEquipment(category);
		if ((string)result["error"] == "#0") {
			refresh();
		}
		else {
			Debug.LogWarning(result["error"]);
		}
	}

	#endregion

}
