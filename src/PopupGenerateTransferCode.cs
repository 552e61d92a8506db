/*
 * Runs a two-step popup for creating a transfer code. Awake fills the labels and opens the
 * confirmation menu. The generate button asks ProfileRequestHandler for a code, and the callback
 * switches to the result menu and writes the code into labelCode. One close button serves both
 * steps; only its caption changes between them.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

public class PopupGenerateTransferCode : BaseMultiPopupControl
{
	public GameObject menuConfirmation;
	public GameObject menuResultCode;

	public UIButton btnClose;
	public UIButton btnGenerateCode;

	public UILabel labelNameTitle;
	public UILabel labelNameContent;
	public UILabel labelInfoConfirmGenerate;
	public UILabel labelInfoGeneratedResult;
	public UILabel labelInfoEnterCode;
	public UILabel labelInfoDisclaimer;
	public UILabel labelCode;

	private void Awake()
	{
		// Both menus are registered before the first show call at the end of Awake.
		registerPopup(menuConfirmation);
		registerPopup(menuResultCode);

		EventDelegate.Set(btnClose.onClick, close);
		EventDelegate.Set(btnGenerateCode.onClick, generateTransferCode);

		UserSelf userSelf = UserSelf.GetInstance();

		labelNameTitle.text = Localization.Get("0102 Generate Code - Name Title");
		labelNameContent.text = userSelf.getFullName();
		labelInfoConfirmGenerate.text = Localization.Get("0102 Generate Code - Info Confirm Generate");
		labelInfoGeneratedResult.text = Localization.Get("0102 Generate Code - Info Generated Result");
		labelInfoEnterCode.text = Localization.Get("0102 Generate Code - Info Enter Code");
		labelInfoDisclaimer.text = Localization.Get("0102 Generate Code - Info Disclaimer");

		showMenuConfirmation();
	}

	/// <summary>
	/// Destroying the whole popup object is how both cancelling and finishing end the flow.
	/// </summary>
	private void close()
	{
		Destroy(gameObject);
	}

	private void showMenuConfirmation()
	{
		show(menuConfirmation);

		btnClose.GetComponentInChildren<UILabel>().text = Localization.Get("0000 Confirmation - Close");
	}

	private void showMenuResultCode()
	{
		show(menuResultCode);

		btnClose.GetComponentInChildren<UILabel>().text = Localization.Get("0000 Confirmation - Done");
	}

	private void generateTransferCode()
	{
		// The code arrives later through onGenerateTransferCodeComplete, not as a return value.
		ProfileRequestHandler.GenerateTransferCode(onGenerateTransferCodeComplete);
	}

	/// <summary>
	/// The type argument is not read, and the code is taken from the transfer_code field of the
	/// response.
	/// </summary>
	private void onGenerateTransferCodeComplete(string type, JObject data)
	{
		showMenuResultCode();

		labelCode.text = (string)data["transfer_code"];
	}
}
