/*
 * Repair confirmation for one equipment. setEquip, or enabling the popup, redraws durability and
 * cost, and the button is enabled only when gold covers the cost. On "#0", repairEquipment starts
 * the progress popup. When that finishes, the result is shown, the open equipment view is
 * refreshed and the footer is updated.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

public class EquipmentPopupRepair : MonoBehaviour {

	public EquipmentScreen screen;
	public EquipmentDetailMedium detailEquip;
	public UILabel nameLabel;
	public UILabel durrLabel;
	public UILabel costLabel;
	public UIButton repairButton;

	private EquipmentAction action;
	private UserSelf user;
	private BaseUserSelf.UserEquipment mEquip;
	private bool isInit;

	void Awake(){
		action = EquipmentAction.GetInstance ();
		user = UserSelf.GetInstance ();
		isInit = true;
	}

	void OnEnable(){
		refresh ();
	}

	public void setEquip(BaseUserSelf.UserEquipment equip){
		mEquip = equip;
		refresh ();
	}

	public void refresh(){
		// setEquip can be called before the popup has ever been active, when Awake has not yet set
		// action and user. In that case refresh waits until OnEnable.
		if (!isInit || mEquip == null)
			return;

		UtilColor utilColor = UtilColor.GetInstance ();
		int cost = action.getRepairCost (mEquip);
		// Durability below maxDurr takes the value colour, while full durability takes the full
		// colour. colorDurrMax is appended right after the number.
		string color = mEquip.durability < mEquip.maxDurr ? utilColor.colorDurrValue : utilColor.colorDurrFull;

		detailEquip.setEquipment (mEquip);
		detailEquip.refresh ();
		nameLabel.text = mEquip.name;
		durrLabel.text = string.Format (Localization.Get ("0000 General - Value Limit"),
			color + UtilTextFormat.FormatNumber (mEquip.durability) + utilColor.colorDurrMax,
			UtilTextFormat.FormatNumber (mEquip.maxDurr));
		costLabel.text = UtilTextFormat.FormatNumber (cost);
		costLabel.color = user.gold < cost ? Color.red : Color.white;
		repairButton.isEnabled = user.gold >= cost;
	}

	public void repairEquipment(){
		JObject resultObj = action.repairEquipment (mEquip.itemID, mEquip.uidx);

		if ((string)resultObj ["error"] == "#0") {
			screen.popupConfirmation.showProgressionRepair (mEquip, onRepairFinished);
		} else {
			Debug.LogWarning (resultObj ["error"]);
		}
	}

	private void onRepairFinished(){
		screen.popupConfirmation.showRepairResult (mEquip);

		// Only one view is refreshed, in this order of preference: the detail submenu, then the
		// fuse summary, then the main list's selection.
		if (screen.menuDetail.gameObject.activeInHierarchy) {
			screen.menuDetail.refresh ();
		} else if (screen.menuFuseSummary.gameObject.activeInHierarchy) {
			screen.menuFuseSummary.refresh ();
		} else {
			screen.menuMain.refreshSeleted ();
		}
		screen.footer.updateFooter ();
	}
}
