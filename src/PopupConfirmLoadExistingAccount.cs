using Newtonsoft.Json.Linq;
using UnityEngine;

// Asks whether to load an existing account onto this device: the one a transfer code points at (from
// the login screen) or the one already bound to the signed-in store account (from the options). On
// confirm the server moves the account to this device's new guid; the device then keeps that user id
// and guid and logs in again.
public class PopupConfirmLoadExistingAccount : MonoBehaviour {

	public AvatarItem avatar;
	public UILabel nameLabel;
	public UILabel levelGenLabel;
	public UIButton btnConfirm;
	public UIButton btnCancel;

	private bool fromLoginScreen;
	private string transferCode;
	private string authId;
	private string newGuid;

	void Awake() {
		EventDelegate.Set(btnConfirm.onClick, confirm);
		EventDelegate.Set(btnCancel.onClick, close);
	}

	public void setCharacterDataFromLoginScreen(BaseUser user, string code, string guid) {
		fromLoginScreen = true;
		transferCode = code;
		newGuid = guid;
		setCharacterData(user);
	}

	public void setCharacterDataFromOptions(BaseUser user, string bindAuthId) {
		fromLoginScreen = false;
		authId = bindAuthId;
		newGuid = UtilGeneral.GetGUID();
		setCharacterData(user);
	}

	private void setCharacterData(BaseUser user) {
		avatar.setAvatar(user.avatar);
		avatar.refresh();
		nameLabel.text = user.getFullName();
		levelGenLabel.text = string.Format(Localization.Get("0000 General - Level Gen"), user.level, user.generation);
	}

	private void confirm() {
		if (fromLoginScreen) {
			LoginRequestHandler.LoginRestoreDataFromAnotherPlatform(transferCode, newGuid, onRestoreComplete);
		} else {
			ProfileRequestHandler.LoadExistingBindAccountFromOptions(authId, newGuid, onLoadBindComplete);
		}
	}

	private void onRestoreComplete(string type, JObject data, string error) {
		if (error == "#0") {
			loadAccount((string)data["useraccount"]["user_id"]);
		} else {
			GeneralPopup.ShowErrorLocalize("0000 Confirmation - Title Warning", "0102 Restore Code - Info Not Valid", "0000 Confirmation - OK");
		}
	}

	private void onLoadBindComplete(string type, JObject data) {
		loadAccount((string)data["user_id"]);
	}

	private void loadAccount(string userId) {
		UserPersistence.SetUserIDAndGUID(userId, newGuid);
		close();

		SplashScreen.FlagRelogin = true;
		Application.LoadLevel("0101 Splash Screen");
	}

	private void close() {
		Destroy(gameObject);
	}
}
