using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using System;
using System.Collections.Generic;

public class ProfileRequestHandler {
    private static ActionRequest.RequestCallback OnComplete;

    private class RegisterNameRequest : ActionRequest.ActData {
        public string namefirst;
        public string namelast;
    }

    private class RegisterAvatarAndPosRequest : ActionRequest.ActData {
        public int head;
        public int skincolor;
        public int hair;
        public int haircolor;
        public string startpos;
    }

    public static void Reset() {
        OnComplete = null;
    }

    [Obsolete ("Please do this differently.")]
    public static void RegisterName(string nameFirst, string nameLast, ActionRequest.RequestCallback cback) {
        RegisterNameRequest data = new RegisterNameRequest();
        data.namefirst = nameFirst;
        data.namelast = nameLast;
        ActionRequest.GetInstance().requestData("profile.registername", data, cback);
    }

    [Obsolete]
    public static void CreateInitialAvatarAndPos(int head, int skinColor, int hair, int hairColor,
                                                 string startPos, ActionRequest.RequestCallback cback) {
        RegisterAvatarAndPosRequest data = new RegisterAvatarAndPosRequest();
        data.head = head;
        data.skincolor = skinColor;
        data.hair = hair;
        data.haircolor = hairColor;
        data.startpos = startPos;
        ActionRequest.GetInstance().requestData("profile.createinitialavatarandpos", data, cback);
    }

    private class TrainingRequest : ActionRequest.QuestActData {
        public string trainingtype;
        public string workload;
        public int[] randresults;
    }

    public static void DoTrainStats(string trainingType, string workLoad, int[] randResult, string trainedStat, bool isPremium) {
        TrainingRequest data = new TrainingRequest();
        data.trainingtype = trainingType;
        data.workload = workLoad;
        data.randresults = randResult;

        // *** TRACKQUEST ***
        QuestChecker.Track("profile.dotrainstats");
        QuestChecker.Filter("name", trainingType);
        QuestChecker.Filter("load", workLoad);
        QuestChecker.Filter("inc_stat", trainedStat);
        QuestChecker.Filter("premium", (isPremium == false) ? "no" : "yes");

        data.trackquest = QuestBase.GetTrackedQuests();
        QuestChecker.Apply();

        ActionRequest.GetInstance().addAction("profile.dotrainstats", data);
    }

    private class UpdateIntroPhaseActData : ActionRequest.ActData {
        public string phase;
    }

    public static void GetUserSelfAllData(ActionRequest.RequestCallback cback) {
        GetUserSelfAllData(cback, false);
    }

    public static void GetUserSelfAllData(ActionRequest.RequestCallback cback, bool sideLoading) {
        OnComplete = cback;
        GetDataUserSelf data = new GetDataUserSelf();
        data.arrexcludemail = UserPersistence.GetInstance().mail.getDeletedMailIds();
        if (sideLoading) {
            ActionRequest.GetInstance().requestSideData("profile.getuserselfalldata", data, ProfileRequestComplete);
        } else {
            ActionRequest.GetInstance().requestData("profile.getuserselfalldata", data, ProfileRequestComplete);
        }
    }

    private class GetDataUserRequest : ActionRequest.ActData {
        public int reqtype;
        public List<string> userids;
    }

    private class GetDataUserSelf : ActionRequest.ActData {
        public List<string> arrexcludemail;
    }
    private class GetHomeHubData : GetDataUserSelf {
        public bool checksidejob;
        public bool checkroutine;
        public List<string> sidejobtrackquest;
    }

    public static void GetUserHomeHubData(bool checkSidejob, bool checkRoutine, ActionRequest.RequestCallback cback) {
        OnComplete = cback;
        GetHomeHubData data = new GetHomeHubData();
        data.arrexcludemail = UserPersistence.GetInstance().mail.getDeletedMailIds();
        data.checksidejob = checkSidejob;
        data.checkroutine = checkRoutine;

        // *** TRACKQUEST ***
        QuestChecker.Track("sidejobs.checkcompletedsidejobs");
        data.sidejobtrackquest = QuestBase.GetTrackedQuests();

        ActionRequest.GetInstance().requestData("profile.getuserhomehubdata", data, ProfileRequestComplete);
    }

    public static void GetUserGifts(ActionRequest.RequestCallback cback) {
        ActionRequest.GetInstance().requestSideData("profile.getusergifts", null, cback);
    }

    public static void GetDataUsers(string userID, ActionRequest.RequestCallback callback) {
        GetDataUserRequest data = new GetDataUserRequest();
        data.reqtype = 0;
        data.userids = new List<string>();
        data.userids.Add(userID);

        ActionRequest.GetInstance().requestData("profile.getdatausers", data, callback);
    }

    public static void DoRegeneration(ActionRequest.RequestCallback callback) {
        ActionRequest.QuestActData data = new ActionRequest.QuestActData();

        // *** TRACKQUEST ***
        QuestChecker.Track("profile.doregeneration");
        data.trackquest = QuestBase.GetTrackedQuests();
        QuestChecker.Apply();

        ActionRequest.GetInstance().requestData("profile.doregeneration", data, callback);
    }
    class BindAccountReqData : ActionRequest.ActData {
        public string authid;
        public UserAccount.DeviceData device;
    }

    public static void BindAccountFromOptions(string authId, ActionRequest.RequestCallback callback) {
        BindAccountReqData data = new BindAccountReqData();
        data.authid = authId;
        data.device = UtilGeneral.HelperGetDeviceData ();

        ActionRequest.GetInstance().requestData("profile.bindaccountfromoptions", data, callback);
    }

    class LoadExistingBindAccountReqData : ActionRequest.ActData {
        public string authid;
        public string newguid;
        public UserAccount.DeviceData device;
    }

    public static void LoadExistingBindAccountFromOptions(string authId, string newGuid, ActionRequest.RequestCallback callback) {
        LoadExistingBindAccountReqData data = new LoadExistingBindAccountReqData();
        data.authid = authId;
        data.newguid = newGuid;
        data.device = UtilGeneral.HelperGetDeviceData ();
        ActionRequest.GetInstance().requestData("profile.loadexistingbindaccountfromoptions", data, callback);
    }

    public static void GenerateTransferCode(ActionRequest.RequestCallback callback)
    {
        ActionRequest.GetInstance().requestData("profile.generatetransfercode",new ActionRequest.ActData(), callback);
    }

    public static void UpdateIntroPhase(string phase) {
        UpdateIntroPhaseActData data = new UpdateIntroPhaseActData();
        data.phase = phase;
        ActionRequest.GetInstance().addAction("profile.updateintrophase", data);
    }

    class GetLeaderboardRankReqData : ActionRequest.ActData {
        public int categorytype;
        public int startindex;
        public int endindex;
    }

    public static void GetLeaderboardRank(int categoryType, int startIdx, int endIdx, ActionRequest.RequestCallback callback) {
        GetLeaderboardRankReqData data = new GetLeaderboardRankReqData();
        data.categorytype = categoryType;
        data.startindex = startIdx;
        data.endindex = endIdx;
        ActionRequest.GetInstance().requestSideData("profile.getleaderboardrank", data, callback);
    }

    private static void ProfileRequestComplete(string retType, JObject data) {
        switch (retType) {
            case "profile.getuserselfalldata":
                UserSelf.GetInstance().syncAllData(data);
                if (!UnityEngine.Application.isEditor)
                    if (!UtilAchievement.IsAchievementsLoaded)
#if UNITY_IPHONE
                        IOS_LoadAchievements();
#else
                        Android_LoadAchievements();
#endif
                break;
            case "profile.getuserhomehubdata":
                JToken jResult = data["sidejob"];
                SideJobsRequestHandler.HandleCompletedJobs(jResult);
                break;
        }

        OnComplete(retType, data);
    }

	static void Android_LoadAchievements(){
		if (GooglePlayConnection.CheckState ()) {
			GooglePlayManager.ActionAchievementsLoaded += Android_OnAchievementsLoaded;
			SA.Common.Models.SA_Singleton<GooglePlayManager>.Instance.LoadAchievements ();
		}
	}

	static void IOS_LoadAchievements(){
		if (GameCenterManager.IsPlayerAuthenticated){
			GameCenterManager.OnAchievementsLoaded += IOS_OnAchievementsLoaded;
			GameCenterManager.LoadAchievements();
		}
	}

	static void Android_OnAchievementsLoaded(GooglePlayResult result) {
		GooglePlayManager.ActionAchievementsLoaded -= Android_OnAchievementsLoaded;
		if (result.IsSucceeded) {
			UtilAchievement.Android_AdjustAchievements ();
		}else {
			Debug.LogWarning("Android_OnAchievementsLoaded Failed");
		}
	}

	static void IOS_OnAchievementsLoaded(ISN_Result result) {
		GameCenterManager.OnAchievementsLoaded -= IOS_OnAchievementsLoaded;

		if (result.IsSucceeded) {
			UtilAchievement.IOS_AdjustAchievements ();
		}else {
			Debug.LogWarning("IOS_OnAchievementsLoaded Failed");
		}
	}
}
