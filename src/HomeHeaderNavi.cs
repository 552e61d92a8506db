using UnityEngine;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class HomeHeaderNavi : MonoBehaviour {
    public UILabel timeLabel;
    public UtilUITextureSwitcher timeTexture;
    public UITweener tweener;
    public PlaySoundToggle playSound;
    public GameObject boxCollider;
    public UIButton btnHelp;
    public UIButton btnAchievement;
    public UIButton btnOption;
    public UISprite iconAchievement;

    private bool isShown;
    private int lastUpdate;

	private void Start(){
        EventDelegate.Set(playSound.GetComponent<UIButton>().onClick, toggle);
        EventDelegate.Set(boxCollider.GetComponent<UIEventTrigger>().onClick, hide);
        EventDelegate.Set(btnHelp.onClick, showPopupHelp);
        EventDelegate.Set(btnAchievement.onClick, showAchievements);
        EventDelegate.Set(btnOption.onClick, showPopupOption);
        iconAchievement.spriteName = UtilGeneral.GetStoreIconSpriteName();

        if(tweener != null && Debug.isDebugBuild){
            createDebugMode();
        }
    }
    private void Update(){
        if(tweener != null){
            int thisTime = UtilTime.GetCurrentTimestamp();

            if(lastUpdate != thisTime){
                lastUpdate = thisTime;
                adjustTime();
            }
        }
    }

    private void adjustTime(){
        timeLabel.text = UtilTime.GetFormattedLocalTime("dd MMM'\n'HH:mm    ") + UtilTime.GetStrTimezone();

        UtilTime.DayTime dayTime = UtilTime.GetDayTime();
        switch(dayTime){
            case UtilTime.DayTime.MORNING:
                timeTexture.loadTexture("general_time_day_01");
                break;
            case UtilTime.DayTime.EVENING:
                timeTexture.loadTexture("general_time_evening_01");
                break;
            default:
                timeTexture.loadTexture("general_time_night_01");
                break;
        }
    }

    private void toggle(){
        if(isShown){
            hide();
        }
        else{
            show();
        }
    }
    private void show(){
        isShown = true;
        boxCollider.SetActive(true);
        tweener.PlayForward();
        playSound.playForward();
    }
    private void hide(){
        isShown = false;
        boxCollider.SetActive(false);
        tweener.PlayReverse();
        playSound.playReverse();
    }

    private void showPopupHelp(){
        HelpPopup.ShowHelp();
    }

    private void showAchievements(){
#if UNITY_ANDROID
        android_connectPlayServices();
#elif UNITY_IPHONE
        ios_connectGameCenter();
#endif
    }

    private void showPopupOption(){
        UtilGeneral.ShowPrefab("00 Prefab/Popups/Popup Options");
    }

    private void createDebugMode(){
        //copy Option button, and create for Debug Mode
        Vector3 position  = btnOption.transform.localPosition + new Vector3(0, -82, 0);
        GameObject instance = UtilGeneral.ShowPrefab(btnOption.gameObject, btnOption.transform.parent, position);

        UIButton instanceButton = instance.GetComponent<UIButton>();
        DebugMode instanceDebug = instance.AddComponent<DebugMode>();

        instance.name = "Button Nav - Debug";
        instance.GetComponentInChildren<UILabel>().text = "Debug Mode";

        EventDelegate.Set(instanceButton.onClick, instanceDebug.showDebugMenu);
    }

    private void android_connectPlayServices()
    {
        if (GooglePlayConnection.CheckState())
        {
            android_showAchievementsUI();
        }
        else
        {
            MainLoader.ShowLoading(true);
            GooglePlayConnection.ActionConnectionResultReceived += android_onAuthConnect;
            GooglePlayConnection.Instance.Connect();
        }
    }
    private void ios_connectGameCenter()
    {
        if (GameCenterManager.IsPlayerAuthenticated)
        {
            ios_showAchievementsUI();
        }
        else
        {
            MainLoader.ShowLoading(true);
            GameCenterManager.OnAuthFinished += ios_onAuthConnect;
            GameCenterManager.Init();
        }
    }

    private void android_loadAchievements()
    {
        GooglePlayManager.ActionAchievementsLoaded += android_onAchievementsLoaded;
        GooglePlayManager.Instance.LoadAchievements();
    }
    private void ios_loadAchievements()
    {
        GameCenterManager.OnAchievementsLoaded += ios_onAchievementsLoaded;
        GameCenterManager.LoadAchievements();
    }

    private void android_showAchievementsUI()
    {
        GooglePlayManager.Instance.ShowAchievementsUI();
    }
    private void ios_showAchievementsUI()
    {
        GameCenterManager.ShowAchievements();
    }

    private void android_onAuthConnect(GooglePlayConnectionResult result)
    {
        GooglePlayConnection.ActionConnectionResultReceived -= android_onAuthConnect;

        if (result.IsSuccess)
        {
            android_loadAchievements();
        }
        else
        {
            MainLoader.ShowLoading(true, false);
            Debug.LogWarning("android_onAuthConnect Failed With Code : " + result.code.ToString());
        }
    }
    private void ios_onAuthConnect(ISN_Result result)
    {
        GameCenterManager.OnAuthFinished -= ios_onAuthConnect;

        if (result.IsSucceeded)
        {
            ios_loadAchievements();
        }
        else
        {
            MainLoader.ShowLoading(true, false);
            Debug.LogWarning("ios_onAuthConnect Failed");
        }
    }

    private void android_onAchievementsLoaded(GooglePlayResult result)
    {
        MainLoader.ShowLoading(true, false);
        GooglePlayManager.ActionAchievementsLoaded -= android_onAchievementsLoaded;

        if (result.IsSucceeded)
        {
            UtilAchievement.Android_AdjustAchievements();

            //play with binding
            UserPersistence.GetInstance().deviceBind.setAuthId(GooglePlayManager.Instance.player.playerId);
            ProfileRequestHandler.BindAccountFromOptions(GooglePlayManager.Instance.player.playerId, onBindAccountComplete);
        }
        else
        {
            Debug.LogWarning("android_onAchievementsLoadedWithBinding Failed");
        }
    }
    private void ios_onAchievementsLoaded(ISN_Result result)
    {
        MainLoader.ShowLoading(true, false);
        GameCenterManager.OnAchievementsLoaded -= ios_onAchievementsLoaded;

        if (result.IsSucceeded)
        {
            UtilAchievement.IOS_AdjustAchievements();

            //play with binding
            UserPersistence.GetInstance().deviceBind.setAuthId(GameCenterManager.Player.Id);
            ProfileRequestHandler.BindAccountFromOptions(GameCenterManager.Player.Id, onBindAccountComplete);
        }
        else
        {
            Debug.LogWarning("ios_onAchievementsLoadedWithBinding Failed");
        }
    }

    private void onBindAccountComplete(string type, JObject data)
    {
        bool isNewBind      = (bool)data["newbind"];
        string authID       = (string)data["authid"];

        if (isNewBind)
        {
            UserAccount.GetInstance().device.auth_id = authID;
            showAchievements();
        }
        else
        {
            GameObject popup            = UtilGeneral.ShowPrefab("00 Prefab/Popups/PopUp Load Existing Bind Account");
            PopupConfirmLoadExistingAccount conf     = popup.GetComponent<PopupConfirmLoadExistingAccount>();
            BaseUser userData           = data["existchardata"].ToObject<BaseUser>();

            conf.setCharacterDataFromOptions(userData, authID);
        }
    }
}
