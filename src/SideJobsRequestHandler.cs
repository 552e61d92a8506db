/*
 * Starts side jobs and feeds finished ones into quest tracking. CheckCompletedJobs saves its
 * callback in the static OnComplete and sends the request with OnCheckCompletedJobsCompleted as
 * the handler, which runs HandleCompletedJobs and then the saved callback. ProfileRequestHandler
 * also passes the home hub reply's sidejob token to HandleCompletedJobs.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using System.Collections.Generic;

public class SideJobsRequestHandler {
    private static ActionRequest.RequestCallback OnComplete = null;

    public static void Reset() {
        OnComplete = null;
    }

    private class StartDoJobRequest : ActionRequest.QuestActData {
        public string jobcode;
    }

    /**	Work
	 */
    public static void StartDoJob(string jobCode, ActionRequest.RequestCallback cback) {
        StartDoJobRequest data = new StartDoJobRequest();
        data.jobcode = jobCode;

        // *** TRACKQUEST ***
        QuestChecker.Track("sidejobs.startsidejob");
        QuestChecker.Filter("code", jobCode);
        data.trackquest = QuestBase.GetTrackedQuests();
        QuestChecker.Apply();

        ActionRequest.GetInstance().requestData("sidejobs.startsidejob", data, cback);
    }

    public static void CheckCompletedJobs(ActionRequest.RequestCallback cback) {
        OnComplete = cback;

        ActionRequest.QuestActData data = new ActionRequest.QuestActData();

        // Tracking begins here without Apply, and the per-job filters are applied in
        // HandleCompletedJobs once results arrive.
        QuestChecker.Track("sidejobs.checkcompletedsidejobs");
        data.trackquest = QuestBase.GetTrackedQuests();

        ActionRequest.GetInstance().requestData("sidejobs.checkcompletedsidejobs", data, OnCheckCompletedJobsCompleted);
    }

    public static void HandleCompletedJobs(JToken result) {
        if (result != null) {
            // The token must hold a jobResults array that converts to SidejobResult entries.
            List<PopupSidejob.SidejobResult> arrResult = result["jobResults"].ToObject<List<PopupSidejob.SidejobResult>>();

            // *** TRACKQUEST ***
            QuestBase.Hold();
            // Inside Hold, each job clears the previous job's filters with ResetHold and then
            // applies its own code, score and rewards, so three finished jobs give three separate
            // Apply calls.
            foreach (PopupSidejob.SidejobResult sidejobResult in arrResult) {
                QuestBase.ResetHold();
                QuestBase.Filter("code", sidejobResult.code);
                QuestBase.Filter("score", sidejobResult.currScore);
                QuestBase.Filter("rwd_cash", sidejobResult.rewards.cash);
                QuestBase.Filter("rwd_exp", sidejobResult.rewards.exp);
                QuestBase.Filter("rwd_reputation", sidejobResult.rewards.reputation);
                QuestBase.Apply();
            }
            QuestBase.Release();
        }

        // QuestChecker.Reset runs even when the token is null, whether or not any jobs finished.
        QuestChecker.Reset();
    }

    private static void OnCheckCompletedJobsCompleted(string type, JObject result) {
        HandleCompletedJobs(result);
        OnComplete(type, result);
    }
}
