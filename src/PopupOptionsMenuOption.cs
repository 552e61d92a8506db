using UnityEngine;
using System.Collections;
using Newtonsoft.Json.Linq;

public class PopupOptionsMenuOption : MonoBehaviour {
	public UIToggle bgmToggle;
	public UISlider bgmSlider;
	public UIToggle sfxToggle;
	public UISlider sfxSlider;
	public UIButton btnTransfer;
    public GameObject connected;
	public GameObject btnConnect;
	public UISprite[]	storeIcons;

	private UserPersistence.UserSound soundSetting;

	private string tempAuthId;
	
	public void initConnectAuth(){
#if UNITY_IPHONE
        ios_connectGameCenter();
#else
        android_connectPlayServices();
#endif
    }

	void Awake () {
		soundSetting = UserPersistence.GetInstance().soundSetting;
		
		EventDelegate.Set(bgmToggle.onChange,new EventDelegate.Callback(onBgmToggle));
		EventDelegate.Set(sfxToggle.onChange,new EventDelegate.Callback(onSfxToggle));
		EventDelegate.Set(bgmSlider.onChange,new EventDelegate.Callback(onBgmSlider));
		EventDelegate.Set(sfxSlider.onChange,new EventDelegate.Callback(onSfxSlider));

		EventDelegate.Set(btnTransfer.onClick,new EventDelegate.Callback(openTransferCodePopup));

		foreach(UISprite storeIcon in storeIcons){
			storeIcon.spriteName = UtilGeneral.GetStoreIconSpriteName();
		}
	}

	void OnEnable(){
		refresh();
	}

	void refresh(){
		bgmSlider.value = soundSetting.getBgmVolume();
		bgmToggle.value = soundSetting.isBgmMuted();

		sfxSlider.value = soundSetting.getSfxVolume();
		sfxToggle.value = soundSetting.isSfxMuted();

		bool isConnected = !string.IsNullOrEmpty(UserAccount.GetInstance().device.auth_id);

		connected.SetActive(isConnected);
		btnConnect.SetActive(!isConnected);
	}
	
	void onBgmToggle(){
		bool value = UIToggle.current.value;
		soundSetting.setBgmMute(value);
		EventDelegate.Remove(bgmSlider.onChange,new EventDelegate.Callback(onBgmSlider));
		bgmSlider.value = soundSetting.getBgmVolume();
		EventDelegate.Set(bgmSlider.onChange,new EventDelegate.Callback(onBgmSlider));		

		BGMControl.SetVolume(soundSetting.getBgmVolume());
	}
	
	void onBgmSlider(){
		float value = UIProgressBar.current.value;
		EventDelegate.Remove(bgmToggle.onChange,new EventDelegate.Callback(onBgmToggle));
		bool isMuted = value < 0.01f;
		bgmToggle.value = isMuted;
		EventDelegate.Set(bgmToggle.onChange,new EventDelegate.Callback(onBgmToggle));

		soundSetting.setBgm(value,isMuted);

		BGMControl.SetVolume(soundSetting.getBgmVolume());
	}
	
	void onSfxToggle(){
		bool value = UIToggle.current.value;
		soundSetting.setSfxMute(value);
		EventDelegate.Remove(sfxSlider.onChange,new EventDelegate.Callback(onSfxSlider));
		sfxSlider.value = soundSetting.getSfxVolume();
		EventDelegate.Set(sfxSlider.onChange,new EventDelegate.Callback(onSfxSlider));
		NGUITools.soundVolume = soundSetting.getSfxVolume();
	}
	
	void onSfxSlider(){
		float value = UIProgressBar.current.value;
		EventDelegate.Remove(sfxToggle.onChange,new EventDelegate.Callback(onSfxToggle));
		bool isMuted = value < 0.01f;
		sfxToggle.value = isMuted;
		EventDelegate.Set(sfxToggle.onChange,new EventDelegate.Callback(onSfxToggle));

		soundSetting.setSfx(value,isMuted);
		NGUITools.soundVolume = soundSetting.getSfxVolume();
	}

	void openTransferCodePopup(){
		UtilGeneral.ShowPrefab("00 Prefab/Popups/Popup Generate Transfer Code");
	}

	IEnumerator editor_dummyConnect(){
		MainLoader.ShowLoading(true,true);
		yield return new WaitForSeconds(2);
		editor_onDummyConnected();
	}

	void android_connectPlayServices(){
		MainLoader.ShowLoading(true,true);
		GooglePlayConnection.ActionConnectionResultReceived += android_onAuthConnect;
        SA_Singleton<GooglePlayConnection>.Instance.Connect();
    }

    void ios_connectGameCenter(){
		MainLoader.ShowLoading(true,true);
		GameCenterManager.OnAuthFinished += ios_onAuthConnect;
		GameCenterManager.Init();
	}

	void android_loadAchievements(){
		GooglePlayManager.ActionAchievementsLoaded += android_onAchievementsLoaded;
		GooglePlayManager.Instance.LoadAchievements();
	}

	void ios_loadAchievements(){
		GameCenterManager.OnAchievementsLoaded += ios_onAchievementsLoaded;
		GameCenterManager.LoadAchievements();
	}

	void editor_onDummyConnected(){
		MainLoader.ShowLoading(true,false);
		string fallbackAuthId = "editor-test";
		UserPersistence.GetInstance().deviceBind.setAuthId(fallbackAuthId);
		ProfileRequestHandler.BindAccountFromOptions(fallbackAuthId,onBindAccountComplete);
	}

	void android_onAuthConnect(GooglePlayConnectionResult result){
		GooglePlayConnection.ActionConnectionResultReceived -= android_onAuthConnect;
        if (result.IsSuccess){
            android_loadAchievements();
        }else {
			MainLoader.ShowLoading(true,false);
			Debug.LogWarning("android_onAuthConnect Failed With Code : "+result.code);
		}
	}

	void ios_onAuthConnect(ISN_Result result){
		GameCenterManager.OnAuthFinished -= ios_onAuthConnect;
		if(result.IsSucceeded){
			ios_loadAchievements();
		}else{
			MainLoader.ShowLoading(true,false);
			Debug.LogWarning("ios_onAuthConnect Failed");
		}
	}

	void android_onAchievementsLoaded(GooglePlayResult result){
		MainLoader.ShowLoading(true,false);
		GooglePlayManager.ActionAchievementsLoaded -= android_onAchievementsLoaded;
		
		if(result.IsSucceeded){
			UtilAchievement.Android_AdjustAchievements();
			string authId = GooglePlayManager.Instance.player.playerId;
			UserPersistence.GetInstance().deviceBind.setAuthId(authId);
			ProfileRequestHandler.BindAccountFromOptions(authId,onBindAccountComplete);
		}else{
			Debug.LogWarning("android_onAchievementsLoaded Failed");
		}
	}

	void ios_onAchievementsLoaded(ISN_Result result){
		MainLoader.ShowLoading(true,false);
		GameCenterManager.OnAchievementsLoaded -= ios_onAchievementsLoaded;
		
		if(result.IsSucceeded){
			UtilAchievement.IOS_AdjustAchievements();
			string authId = GameCenterManager.Player.Id;
			UserPersistence.GetInstance().deviceBind.setAuthId(authId);
			ProfileRequestHandler.BindAccountFromOptions(authId,onBindAccountComplete);
		}else{
			Debug.LogWarning("ios_onAchievementsLoaded Failed");
		}
	}

	void onBindAccountComplete(string type, JObject data){
		bool isNewBind = (bool)data["newbind"];
		
		string authId = (string)data["authid"];

		if(isNewBind){
			UserAccount.GetInstance().device.auth_id = authId;
			refresh();
		}else{
			PopupConfirmLoadExistingAccount popup;
			popup = UtilGeneral.ShowPrefab("00 Prefab/Popups/PopUp Load Existing Bind Account").GetComponent<PopupConfirmLoadExistingAccount>();
			popup.setCharacterDataFromOptions(data["existchardata"].ToObject<BaseUser>(),authId);
		}
	}
}
