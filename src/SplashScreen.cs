using UnityEngine;
using Newtonsoft.Json.Linq;

/*
 * First scene of the game (with MainLoader). Resets the game's shared state (after a relogin it
 * drops the old singletons first), then logs the device in: a device with no saved user goes to the
 * login screen (a new user or a transfer code), otherwise it logs in with the saved user id. On
 * "#5001" the handler has made a new guid and the login is tried again; a refused saved user goes
 * to the login screen. Then the loading screen follows.
 */
public class SplashScreen : MonoBehaviour {

	public static bool FlagRelogin = false;

	public UILabel infoLabel;

	void Start() {
		if (FlagRelogin) {
			FlagRelogin = false;
			UtilGeneral.DestroyInstance();
		}
		UtilGeneral.ResetInstance();

		UtilAnalytics.TrackFunnelActionIntro("SPLASH");
		login();
	}

	void login() {
		infoLabel.text = Localization.Get("0101 Info - Login");

		if (string.IsNullOrEmpty(UserAccount.GetInstance().userID)) {
			SceneManager.GetInstance().gotoScene(ConstScene.LOGIN, false);
		} else {
			LoginRequestHandler.LoginStandard(onLoginComplete);
		}
	}

	void onLoginComplete(string retType, JObject data, string error) {
		switch (error) {
		case "#0":
			UtilAnalytics.TrackFunnelActionIntro("LOGIN");
			SceneManager.GetInstance().gotoScene("0103 Loading Screen", false);
			break;
		case "#5001":
			if (retType == LoginRequestHandler.LOGIN_STANDARD) {
				UserAccount.GetInstance().userID = string.Empty;
			}
			login();
			break;
		default:
			MainLoader.ShowReloginPopup(Localization.Get("0000 Error - Title"), string.Format(Localization.Get("0000 Error - Info"), error));
			break;
		}
	}
}
