/*
 * Static helpers that spawn the loading popup prefab and turn it into an error message with one
 * confirmation button. The Localize overloads treat their strings as localization keys and pass
 * the translated text on to ShowErrorPopup. ShowErrorPopup walks the prefab's child names to fill
 * the title, the info text and the button label.
 */
using UnityEngine;

public class GeneralPopup {

	// Show Popup when error
	public static void ShowErrorLocalize(string title, string errorInfo, string errorButtonInfo){
		ShowErrorLocalize(title, errorInfo, errorButtonInfo, null);
	}

	public static void ShowErrorLocalize(string title, string errorInfo, string errorButtonInfo, EventDelegate.Callback callback){
		ShowErrorPopup(Localization.Get(title), Localization.Get(errorInfo), Localization.Get(errorButtonInfo), callback);
	}

	public static void ShowErrorPopup(string title, string errorInfo, string errorButtonInfo){
		ShowErrorPopup(title, errorInfo, errorButtonInfo, null);
	}

	public static void ShowErrorPopup(string title, string errorInfo, string errorButtonInfo, EventDelegate.Callback callback){
		GameObject retryPopup = UtilGeneral.ShowPrefab("00 Prefab/Popups/General - PopUp Loading");
		// These lookups rely on the exact child names in the prefab; a renamed child leaves the
		// Find result null.
		Transform popUpRetry = retryPopup.transform.Find("Retry Box");
		Transform popUpContainer =  popUpRetry.Find("Container Popup");
		UILabel errorTitle = popUpContainer.Find("Label Title").GetComponent<UILabel>();
		UILabel errorLog = popUpContainer.Find("Label Info").GetComponent<UILabel>();
		GameObject retryButton = popUpContainer.Find("Button Confirmation").gameObject;
		UILabel retryLabel = retryButton.transform.Find("Label Title").GetComponent<UILabel>();
		UIButton retryBtn = retryButton.GetComponent<UIButton>();
		
		retryPopup.SetActive(true);
		popUpRetry.gameObject.SetActive(true);
		
		errorTitle.text = title;
		errorLog.text = errorInfo;
		
		retryButton.SetActive(true);
		retryLabel.text = errorButtonInfo;
		// Set replaces the button's existing handlers; with no callback, the prefab's own onClick
		// stays as it was.
		if(callback != null) EventDelegate.Set(retryBtn.onClick, callback);
	}

}
