/*
 * Hosts the equipment screen's six popups on one BaseMultiPopupControl. Each is registered in
 * Awake, and each show method opens one through show, sets the backdrop and passes in the item or
 * callback it needs. Every show method except showProgressionFuse switches to the transparent
 * backdrop. The sell and repair popups also focus the first footer currency, and hideImmediate
 * clears that focus again.
 */
using UnityEngine;

public class EquipmentPopupConfirmation : BaseMultiPopupControl {

	public GameObject bgTransparant;
	public GameObject bgColor;
	
	public EquipmentScreen 			screen;
	public GeneralPopupSideProgress popupProgressionFuse;
	public EquipmentPopupProgressionRepair popupProgressionRepair;
	public EquipmentPopupSell popupSell;
	public EquipmentPopupRepair popupRepair;
	public EquipmentPopupRepairResult popupRepairResult;
	public EquipmentPopupFuseConfirmation popupFuseConfirmation;
	
	// Use this for initialization
	void Awake () {
		// Each popup must be registered here before show can open it.
		registerPopup (popupProgressionFuse.gameObject);
		registerPopup (popupProgressionRepair.gameObject);
		registerPopup (popupSell.gameObject);
		registerPopup (popupRepair.gameObject);
		registerPopup (popupRepairResult.gameObject);
		registerPopup (popupFuseConfirmation.gameObject);
	}

	/// <summary>
	/// Returns the popup's onComplete as a request callback for the caller to use when the fuse
	/// request finishes.
	/// </summary>
	public ActionRequest.RequestCallback showProgressionFuse(ActionRequest.RequestCallback onFinish){
		show (popupProgressionFuse.gameObject);
		popupProgressionFuse.showSidePopup (onFinish);

		return popupProgressionFuse.onComplete;
	}

	public void showProgressionRepair(BaseUserSelf.UserEquipment equipment, EventDelegate.Callback callback){
		show (popupProgressionRepair.gameObject);
		bgTransparant.SetActive (true);
		bgColor.SetActive (false);
		popupProgressionRepair.show (equipment, callback);
	}
	
	public void showSell(BaseUserSelf.UserEquipment equipment){
		// Wraps the single item in a list and reuses the list overload.
		System.Collections.Generic.List<BaseUserSelf.UserEquipment> equipments = new System.Collections.Generic.List<BaseUserSelf.UserEquipment>();
		equipments.Add (equipment);
		showSell (equipments);
	}

	public void showSell(System.Collections.Generic.List<BaseUserSelf.UserEquipment> equipments){
		// Highlights the first footer currency while the sale is shown.
		screen.footer.getFooterCurrency (0).setFocus (true);
		show (popupSell.gameObject);
		bgTransparant.SetActive (true);
		bgColor.SetActive (false);
		popupSell.setEquipments (equipments);
	}
	
	public void showRepair(BaseUserSelf.UserEquipment equipment){
		screen.footer.getFooterCurrency (0).setFocus (true);
		show (popupRepair.gameObject);
		bgTransparant.SetActive (true);
		bgColor.SetActive (false);
		popupRepair.setEquip (equipment);
	}
	
	public void showFuseConfirmation(BaseUserSelf.UserEquipment equipment){
		show (popupFuseConfirmation.gameObject);
		bgTransparant.SetActive (true);
		bgColor.SetActive (false);
		popupFuseConfirmation.setEquip (equipment);
	}

	public void showRepairResult(BaseUserSelf.UserEquipment equipment){
		show (popupRepairResult.gameObject);
		bgTransparant.SetActive (true);
		bgColor.SetActive (false);
		popupRepairResult.show (equipment);
	}

	/// <summary>
	/// Clears the currency focus, runs the base hide, then restores the transparent backdrop for
	/// the next popup.
	/// </summary>
	protected override void hideImmediate ()
	{
		screen.footer.getFooterCurrency (0).setFocus (false);
		base.hideImmediate ();
		bgTransparant.SetActive (true);
		bgColor.SetActive (false);
	}
}
