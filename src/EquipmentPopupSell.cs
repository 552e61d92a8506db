/*
 * Sell confirmation for a list of equipments. The price label shows EquipmentAction's sell price
 * for that list. A "#0" sale closes the popup and clears the main list's selection and sell marks,
 * then refreshes the main and detail submenus and the footer.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class EquipmentPopupSell : MonoBehaviour {

	public EquipmentScreen screen;
	public UILabel sellPriceLabel;

	private EquipmentAction action;
	private List<BaseUserSelf.UserEquipment> mEquipments;
	private bool isInit;

	void Awake(){
		action = EquipmentAction.GetInstance ();
		isInit = true;
	}

	void OnEnable(){
		adjustPrice ();
	}

	private void adjustPrice(){
		// setEquipments can run before Awake has fetched action. In that case the price is drawn
		// on the next OnEnable.
		if (!isInit || mEquipments == null)
			return;

		sellPriceLabel.text = UtilTextFormat.FormatNumber (action.getSellPrice (mEquipments));
	}

	public void setEquipments(List<BaseUserSelf.UserEquipment> equipments){
		mEquipments = equipments;
		adjustPrice ();
	}

	public void sellEquipments(){
		JObject resultObj = action.sellEquipments (mEquipments);

		if ((string)resultObj ["error"] == "#0") {
			screen.popupConfirmation.hide ();
			screen.menuMain.resetSelected ();
			screen.menuMain.resetSell ();
			screen.menuMain.setDetailEquipment ();
			screen.menuMain.refresh ();
			screen.menuDetail.refresh ();
			screen.footer.updateFooter ();
		} else {
			Debug.LogWarning (resultObj ["error"]);
		}
	}
}
