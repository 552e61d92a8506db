using UnityEngine;
using System.Collections;
using Newtonsoft.Json.Linq;

/*
 * Loading scene of the boot, after the login: reads the system tables (one request, each table to
 * its System* holder), fetches the disk assets when the startup config has new ones, loads the
 * user's data, hands over to a debug scene waiting for the boot (DebugRedirect), or goes on with
 * the intro phase the server keeps for the user: the intro comic for a new user, then the scene
 * UtilTutorial names for the phase (the home screen once the intro is done).
 */
public class LoadingScreen : MonoBehaviour {

	public UILabel infoLabel;

	[HideInInspector]
	public bool isDebugMatchReady = false;

	void Start() {
		StartCoroutine(loadSystemData());
	}

	IEnumerator loadSystemData() {
		infoLabel.text = Localization.Get("0101 Info - Startup Content");

		using (WWW connection = new WWW(ConfigUrl.ServerURL + "code_v12/systemdata.php")) {
			yield return connection;

			if (!string.IsNullOrEmpty(connection.error)) {
				MainLoader.ShowSystemPopup(Localization.Get("0000 Error - Title"), Localization.Get("0000 Error - Loader Retry"), Localization.Get("0000 Confirmation - Retry"), retry);
				yield break;
			}
			syncSystemData(JObject.Parse(connection.text));
		}

		if (DiskAssetsDownloadScreen.IsDownloadNeeded()) {
			StartCoroutine(gotoScene("0106 Downloading Screen"));
			yield break;
		}

		infoLabel.text = Localization.Get("0101 Info - User Data");
		ProfileRequestHandler.GetUserSelfAllData(onLoadUserData);
	}

	void retry() {
		StartCoroutine(loadSystemData());
	}

	void syncSystemData(JObject data) {
		SystemConfig.GetInstance().syncSystemConfigWithJSON(data["configgamepublic"]);
		SystemConfig.GetInstance().syncConfigStartupWithJToken(data["configstartup"]);
		SystemCard.GetInstance().syncSystemCardWithJSON(data["cards"]);
		SystemEquipment.GetInstance().syncSystemEquipmentWithJSON(data["equipments"]);
		SystemQuest.GetInstance().syncSystemQuestDataWithJSON(data["quests"]);
		SystemQuest.GetInstance().syncSystemQuestCityDataWithJSON(data["questcities"]);
		SystemConsumable.GetInstance().syncSystemConsumableWithJSON(data["consumables"]);
		SystemToken.GetInstance().syncSystemKeysWithJSON(data["tokens"]);
		SystemLottery.GetInstance().syncSystemLotteryWithJSON(data["lottery"]);
		SystemCutsceneData.GetInstance().syncSystemCutsceneWithJSON(data["cutscenes"]);
		SystemNPCData.GetInstance().syncSystemNPCDataWithJSON(data["npcs"]);
		SystemAppInfo.GetInstance().syncSystemAppInfoWithJSON(data["appinfo"]);
		SystemShopEquipments.GetInstance().syncSystemShopWithJSON(data["shopequipments"]);
	}

	void onLoadUserData(string type, JObject data) {
		infoLabel.text = Localization.Get("0101 Info - Finished");
		isDebugMatchReady = true;

		if (DebugRedirect.CheckRedirect()) {
			return;
		}

		string nextScene;
		if (string.IsNullOrEmpty(UserAccount.GetInstance().introPhase)) {
			nextScene = "4001 Story Cutscene";
		} else {
			nextScene = UtilTutorial.GetNextIntroScene();
		}
		StartCoroutine(gotoScene(nextScene));
	}

	// waits for the transition into this scene to end: SceneManager takes no new scene before
	IEnumerator gotoScene(string sceneName) {
		GameObject transition = GeneralTransition.GetInstance().gameObject;
		while (transition.activeSelf) {
			yield return null;
		}
		SceneManager.GetInstance().gotoScene(sceneName, false);
	}
}
