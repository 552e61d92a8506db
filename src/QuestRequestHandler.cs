/*
 * Builds quest-related server requests and drives quest tracking around them. Some calls only
 * queue an action with addAction, while others send a request with a callback. DoQuestChallenge
 * keeps shared state: it saves the caller's callback in the static OnComplete and routes the reply
 * through OnDoChallengeCompleted, which finishes tracking before passing the result on.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using System.Collections.Generic;

public class QuestRequestHandler {
    private static ActionRequest.RequestCallback OnComplete;

    private class ChangeCityRequest : ActionRequest.ActData {
        public string targetcity;
    }

    public static void Reset() {
        OnComplete = null;
    }

    public static void ChangeCity(string targetCity) {
        ChangeCityRequest data = new ChangeCityRequest();
        data.targetcity = targetCity;
        ActionRequest.GetInstance().addAction("quest.changecity", data);
    }

    private class ClaimRewardRequest : ActionRequest.ActData {
        public string questid;
        public float timestart;
    }

    public static void ClaimRewards(string questId, ActionRequest.RequestCallback callback) {
        ClaimRewardRequest data = new ClaimRewardRequest();
        data.questid = questId;
        // The stored start time is read before DeleteTrackQuestTime removes it, so these two steps
        // must stay in this order.
        data.timestart = UtilAnalytics.GetQuestStartTime(questId);

        UtilAnalytics.DeleteTrackQuestTime(questId);

        ActionRequest.GetInstance().requestData("quest.claimrewards", data, callback);
    }

    private class QuestChallengeRequest : ActionRequest.ActData {
        public string quest_id;
        public List<BaseChallengeSimulator.ActionData> turn_actions;
    }

    public static void DoQuestChallenge(string questID, List<BaseChallengeSimulator.ActionData> turnActions, ActionRequest.RequestCallback callback) {
        UtilAnalytics.TrackFunnelActionNewUser2("CHALLENGE_QUEST");

        QuestChallengeRequest data = new QuestChallengeRequest();
        data.quest_id = questID;
        data.turn_actions = turnActions;

        // *** TRACKQUEST ***
        QuestChecker.Track("quest.doquestchallenge");
        // Tracking is started and filtered here, but Apply waits for the reply so the win or lose
        // filter can be added first.
        QuestBase.FilterID(questID);

        // A second challenge sent before the first reply arrives replaces this callback, so both
        // replies reach the newer caller.
        OnComplete = callback;
        ActionRequest.GetInstance().requestSideData(
            "quest.doquestchallenge", data, OnDoChallengeCompleted);
    }

    class WatchMatchRequest : ActionRequest.QuestActData {
        public bool personal;
    }

    public static void DoWatchMatch(bool isPersonal) {
        WatchMatchRequest data = new WatchMatchRequest();
        data.personal = isPersonal;

        // *** TRACKQUEST ***
        QuestChecker.Track("quest.watchmatch");
        QuestChecker.Filter("personal", (isPersonal == false) ? "no" : "yes");
        data.trackquest = QuestBase.GetTrackedQuests();
        QuestChecker.Apply();

        // The action is queued only when at least one tracked quest came back; otherwise the watch
        // is not reported.
        if (data.trackquest.Count > 0) {
            ActionRequest.GetInstance().addAction("quest.watchmatch", data);
        }
    }

    public static void CheckCompletedRoutineQuests(ActionRequest.RequestCallback callback) {
        ActionRequest.GetInstance().requestData("quest.checkcompletedroutinequests", new ActionRequest.ActData(), callback);
    }

    private static void OnDoChallengeCompleted(string type, JObject result) {
        // The reply must carry winresult; it is cast to bool and becomes a "win" or "lose" filter.
        bool win = (bool)result["winresult"];
        QuestChecker.Filter("win_result", (win == false) ? "lose" : "win");
        QuestChecker.Apply();
        OnComplete(type, result);
    }
}
