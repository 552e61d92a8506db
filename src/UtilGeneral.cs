using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;

public class UtilGeneral {
	public static string PublicKeyRSA;
	public static bool IsSystemNoticeShown;

	static bool SleepEnabled;
	static int SleepTimeoutValue;
	static int MinFame;

	public static void DestroyInstance () {
		SystemConfig.Destroy();
		SystemConsumable.Destroy();
		SystemEquipment.Destroy();
		SystemCard.Destroy();
		SystemToken.Destroy();
		SystemQuest.Destroy();
		SystemNPCData.Destroy();
		SystemCutsceneData.Destroy();
		SystemLottery.Destroy();
		SystemShopEquipments.Destroy();

		UserAccount.Destroy();
		UserPersistence.Destroy();
		UserSelf.Destroy();

		SceneManager.Destroy();
		SubMenuManager.Destroy();

		ChatServer.Destroy();

		ChallengeDataGetter.Destroy();
		ClubDataGetter.Destroy();
		ClubFixtureGetter.Destroy();
		ClubHubGetter.Destroy();
		CompFixtureGetter.Destroy();
		GiftGetter.Destroy();
		HomeHubGetter.Destroy();
		MailGetter.Destroy();
		MatchPreviewGetter.Destroy();
		PressConferenceGetter.Destroy();
		UserDataGetter.Destroy();

		FameLeaderboardGetter.Destroy();
		ChallengeAction.Destroy();
		ClubAction.Destroy();
		ContractAction.Destroy();
		EquipmentAction.Destroy();
		GoodsAction.Destroy();
		LotteryAction.Destroy();
		QuestAction.Destroy();
		SkillCardAction.Destroy();
		TrainingAction.Destroy();

		UtilColor.Destroy();
		UtilRandomizer.Destroy();

		Debug.Log("DESTROY INSTANCE");
	}

	public static void  ResetInstance () {
		BackSubMenu.Reset();
		CompactMenuChat.Reset();
		DiskAssetsManager.Reset();
		QuestBase.Reset();
		QuestRoutine.Reset();

		LoginRequestHandler.Reset();
		CardRequestHandler.Reset();
		ChallengeRequestHandler.Reset();
		EquipmentRequestHandler.Reset();
		ProfileRequestHandler.Reset();
		QuestRequestHandler.Reset();
		SideJobsRequestHandler.Reset();
		ClubRequestHandler.Reset();

		Reset();

		UtilAchievement.Reset();
		UtilAnalytics.Reset();
		UtilClub.Reset();
		UtilTime.Reset();

		LevelUpPopup.Reset();
		UnlockPopup.Reset();
		PopupFameLevelUp.Reset();
		PopupContractInvite.Reset();
		PopupRoutineQuest.Reset();
		PopupShopRestock.Reset();
		PopupSidejob.Reset();
		PopupSpiritInfo.Reset();

		HomeScreen.Reset();
		ClubScreen.Reset();
		DiskAssetsDownloadScreen.Reset();
		IntroCutsceneControl.Reset();
		MatchController.Reset();
		MatchControlSwitcher.Reset();
		HelpData.Reset();
		HelpPopup.Reset();
		PressConferenceScreen.Reset();
		PreviewScreen.Reset();
		QuestMenuDetails.Reset();

		Debug.Log("RESET INSTANCE");
	}

	public static void  Reset () {
		PublicKeyRSA = string.Empty;
		IsSystemNoticeShown = false;

		SleepEnabled = true;
		SleepTimeoutValue = 0;
		MinFame = 0;
	}

	public static void SetEnableSleep (bool enabled) {

		if (SleepEnabled != enabled) {
			if (enabled) {
				Screen.sleepTimeout = SleepTimeoutValue;
				Debug.Log("Enable Sleep");
			}
			else {
				SleepTimeoutValue = Screen.sleepTimeout;
				Screen.sleepTimeout = SleepTimeout.NeverSleep;
				Debug.Log("Disable Sleep");
			}

			SleepEnabled = enabled;
		}
	}

	public static void SetContractFame (int fame) {
		MinFame = fame;
	}
	
	public static int GetContractFame () {
		return MinFame;
	}

	public static string GetEquipmentCategory (string itemID) {
		string category = itemID.Substring(3, 1);
		Dictionary <string, string> equipCat = SystemConfig.GetInstance().config.equipCategories;
		return (equipCat.ContainsKey(category)) ? equipCat[category] : string.Empty;
	}

	public static string GetStoreIconSpriteName () {
#if SAMMOBILE //SAMSUNG GALAXY
		return "Samsung_Galaxy_Apps_icon";
#else //GOOGLE PLAY & DEVELOPMENT
		return "Google_Play_Games_icon";
#endif
	}

	public static string GetIconEquipment (int index) {
		string[] spriteNames = new string [] {
			"equipment_icon_head_01",
			"equipment_icon_shirt_01",
			"equipment_icon_short_01",
			"equipment_icon_socks_01",
			"equipment_icon_shoes_01",
			"equipment_icon_acc_01"
		};
		return spriteNames[index];
	}

	public static string GetIconEquipment (string category) {
		int index = -1;
		switch (category) {
		case "head"		: index = 0; break;
		case "shirt"	: index = 1; break;
		case "shorts"	: index = 2; break;
		case "socks"	: index = 3; break;
		case "shoes"	: index = 4; break;
		case "acc"		: index = 5; break;
		}

		return GetIconEquipment(index);
	}

	public static void SetLayer (Transform obj, int layer) {
		obj.gameObject.layer = layer;

		//SET LAYER TO ALL CHILDREN.
		foreach (Transform child in obj) {
			SetLayer(child, layer);
		}
	}

	public static bool ArrayContain <T> (T[] array, T target) {
		for (int i=0; i<array.Length; ++i) {
			if (array[i].Equals(target)) {
				return true;
			}
		}
		
		return false;
	}

	public static int GetArrayIndex <T> (T[] haystack, T needle) {
		for (int i=0; i<haystack.Length; ++i) {
			if (haystack[i].Equals(needle)) {
				return i;
			}
		}

		return -1;
	}

	public static int GetMaxIndex (double[] array) {

		double max = double.MinValue;
		int index = -1;
		
		for (int i = array.Length - 1; i >= 0; i--) {
			if (array[i] > max) {
				index = i;
				max = array[i];
			}
		}
		
		return index;
	}

	public static string GetGUID () {
		return Guid.NewGuid().ToString("N");
	}

	//USED TO PARSE RAW TEXT THAT CONTAINS SPECIFIC FORMATTING {#key} to GET CURRENT INFO
	public static string GetParsedValue (string rawText, Dictionary <string, string> data) {

		Regex tempRegex = new Regex("{#[^}]*}");
		return tempRegex.Replace(rawText, delegate(Match tempMatch) {
			string value = tempMatch.ToString();
			value = value.Substring(2, value.Length-3);
			if (!data.ContainsKey(value)) {
				Debug.LogWarning("Key Not Found | "+rawText);
				return string.Empty;
			}

			return data[value];
		});
	}

	public static void ClearExtractedAssets () {
		foreach (string tempDir in Directory.GetDirectories(Application.persistentDataPath)) {
			Directory.Delete(tempDir, true);
		}
	}

	public static List <string> GetAllowedFuseElement (BaseStats equipmentStats) {
		List <string> res = new List<string>();

		foreach (KeyValuePair <string, List<string>> temp in SystemConfig.GetInstance().config.confEquipments.fuseElements) {
			int recepCount = temp.Value.Count;
			for (int i=recepCount-1; i>=0; --i) {
				if (equipmentStats[temp.Value[i]] <= 0) {
					recepCount--;
				}
			}

			if (recepCount > 0) {
				res.Add(temp.Key);
			}
		}

		return res;
	}

	public static int GetDiscountedPrice (int totalPrice, int discVal) {
		return (int) Mathf.Ceil((100 - discVal) * (float) totalPrice / 100.0f);
	}
	
	public static GameObject ShowPrefabParticle3D (string prefabName) {
		GameObject prefabObject = Resources.Load<GameObject>(prefabName);
		if (prefabObject == null) {
			return null;
		}

		GameObject newObject = (GameObject) MonoBehaviour.Instantiate(prefabObject);
		return newObject;
	}
	
	public static GameObject ShowPrefabParticle3D (string prefabName, Transform parent) {
		GameObject newObject = ShowPrefabParticle3D(prefabName);
		if (newObject == null) {
			return null;
		}
		Vector3 scale = newObject.transform.localScale;
		newObject.transform.parent = parent;
		newObject.transform.localScale = scale;
		return newObject;
	}

	public static GameObject ShowPrefab (string prefabName) {
		GameObject prefabObject = Resources.Load<GameObject>(prefabName);
		if (prefabObject == null) {
			return null;
		}

		return ShowPrefab(prefabObject); 
	}
	
	public static GameObject ShowPrefab (string prefabName, Transform parent, Vector3 position) {
		GameObject prefabObject = Resources.Load<GameObject>(prefabName);
		if (prefabObject == null) {
			return null;
		}

		return ShowPrefab(prefabObject, parent, position); 
	}
	
	public static GameObject ShowPrefab (string prefabName, Transform parent) {
		return ShowPrefab(prefabName, parent, Vector3.zero); 
	}

	public static GameObject ShowPrefab (GameObject prefabObject) {
		GameObject newObject = (GameObject) MonoBehaviour.Instantiate(prefabObject, Vector3.zero, Quaternion.identity);
		newObject.transform.localScale = Vector3.one;
		return newObject;
	}
	
	public static GameObject ShowPrefab (GameObject prefabObject, Transform parent, Vector3 position) {
		GameObject newObject = ShowPrefab(prefabObject);

		if (newObject.layer != parent.gameObject.layer) {
			SetLayer(newObject.transform, parent.gameObject.layer);
		}

		newObject.transform.parent = parent;
		newObject.transform.localPosition = position;
		newObject.transform.localRotation = Quaternion.identity;
		newObject.transform.localScale = Vector3.one;
		return newObject;
	}
	
	public static GameObject ShowPrefab (GameObject prefabObject, Transform parent) {
		return ShowPrefab(prefabObject, parent, Vector3.zero); 
	}

	public static UserAccount.DeviceData HelperGetDeviceData () {

		UserPersistence user = UserPersistence.GetInstance();
		return new UserAccount.DeviceData(UtilTextFormat.GetPlatformString(), user.deviceBind.authId, user.deviceBind.pushToken);
	}

	public static void SetFameTexture (UtilUITextureSwitcher texture, int fameLevel) {
		
		int temp = Mathf.FloorToInt((fameLevel-1) / 5.0f) * 5 + 1;
		texture.loadTexture(string.Format("fame_rank_{0}", temp));
		texture.GetComponent<UITexture>().color = UtilColor.GetFameIconColor(fameLevel);
	}

	public static string GetDiffValue (int amount) {

		//DETERMINED THE FULL WORDS ( + increase or - decrease ) BY COMPARING VALUE
		string temp = (amount < 0) ? "0000 General - Decrease" : "0000 General - Increase";
		string value = UtilTextFormat.FormatNumber(Mathf.Abs(amount));
		return string.Format(Localization.Get(temp), value);
	}
}
