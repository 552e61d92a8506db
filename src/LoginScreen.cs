using UnityEngine;
using Newtonsoft.Json.Linq;

/*
 * Login scene (0102) of a device with no saved user, after the splash. The start button creates a
 * new user and goes on to the loading screen (on "#5001" the handler has made a new guid and the
 * request is sent again); the transfer code button opens the popup that restores an account from
 * another device (PopupInputTransferCode).
 */
public class LoginScreen : MonoBehaviour {

	public UIButton buttonStart;
	public UIButton buttonTransferCode;

	void Awake() {
		EventDelegate.Set(buttonStart.onClick, startNewUser);
		EventDelegate.Set(buttonTransferCode.onClick, inputTransferCode);
	}

	void Start() {
		UtilAnalytics.TrackFunnelActionIntro(UtilAnalytics.ACTION_INTRO_TITLE);
	}

	void startNewUser() {
		LoginRequestHandler.LoginCreateNewUser(onLoginComplete);
	}

	void inputTransferCode() {
		UtilGeneral.ShowPrefab(ConstPrefab.INPUT_TRANSFER_CODE);
	}

	void onLoginComplete(string retType, JObject data, string error) {
		switch (error) {
		case "#0":
			UtilAnalytics.TrackFunnelActionIntro(UtilAnalytics.ACTION_INTRO_LOGIN);
			SceneManager.GetInstance().gotoScene(ConstScene.LOADING, false);
			break;
		case "#5001":
			startNewUser();
			break;
		default:
			MainLoader.ShowReloginPopup(Localization.Get("0000 Error - Title"), string.Format(Localization.Get("0000 Error - Info"), error));
			break;
		}
	}
}
