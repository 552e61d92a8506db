/*
 * Restores an account from a typed transfer code: Load sends the code with a fresh GUID to
 * LoginRequestHandler, and the reply either opens the load-existing-account popup and closes this
 * one, retries, or shows a localized error.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

public class PopupInputTransferCode : MonoBehaviour {
	public UIInput inputCode;
	public UILabel labelEmail;
	public UIButton btnLoad;
	public UIButton btnClose;

	private string transferCode;
	private string newGuid;

	void Awake(){
		labelEmail.text = "support@studio.example";
		EventDelegate.Set(btnLoad.onClick, new EventDelegate.Callback(restoreAccount));
		EventDelegate.Set(btnClose.onClick, new EventDelegate.Callback(close));
	}

	void close(){
		Destroy(gameObject);
	}

	void restoreAccount(){
		Debug.LogWarning(inputCode.value);
		// With empty input no request is sent, so the button does nothing until a code is typed.
		if(string.IsNullOrEmpty(inputCode.value)){
			return;
		}
		transferCode = inputCode.value;
		newGuid = UtilGeneral.GetGUID();
		LoginRequestHandler.LoginCheckTransferCodeFromAnotherPlatform(transferCode,newGuid,onCheckTransferCodeComplete);
	}

	void onCheckTransferCodeComplete(string type, JObject data, string error){
		switch(error){
			case "#0":{
				PopupConfirmLoadExistingAccount popup;
				popup = UtilGeneral.ShowPrefab("00 Prefab/Popups/PopUp Load Existing Bind Account").GetComponent<PopupConfirmLoadExistingAccount>();
				popup.setCharacterDataFromLoginScreen(data["userchardata"].ToObject<BaseUser>(),transferCode,newGuid);
				close();
				break;
			}
			// This case calls restoreAccount again, which rereads the input and generates a new
			// GUID for the repeated request.
			case "#5001":{
				restoreAccount();
				break;
			}
			default:{
				GeneralPopup.ShowErrorLocalize("0000 Confirmation - Title Warning","0102 Restore Code - Info Not Valid","0000 Confirmation - OK");
				break;
			}
		}
	}
}
