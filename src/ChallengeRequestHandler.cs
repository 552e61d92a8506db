/*
 * Sends challenge requests. List and log fetches pass the caller's callback straight through,
 * setting the type queues an action, and the refresh goes through requestData. DoChallenge instead
 * routes its reply through OnDoChallengeCompleted, which finishes the quest check with the win
 * result and updates an achievement before calling the stored callback.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class ChallengeRequestHandler
{
	#region Get Challenge List
	public static void	GetChallengeList(ActionRequest.RequestCallback callback)
	{
		ActionRequest.GetInstance().requestSideData("challenge.getchallengelist", new ActionRequest.ActData(), callback);
	}
	#endregion

	#region Get Challenge Logs
	public static void	GetChallengeLogs(ActionRequest.RequestCallback callback)
	{
		ActionRequest.GetInstance().requestSideData("challenge.getchallengelogs", new ActionRequest.ActData(), callback);
	}
	#endregion

	#region Do Challenge
	private class DoChallengeRequest : ActionRequest.QuestActData
	{
		public string						opponent_id;
		public List<BaseChallengeSimulator.ActionData>		turn_actions;
	}
	
	/// <summary>
	/// One slot for DoChallenge's callback; the latest call's callback is the one invoked on reply.
	/// </summary>
	private static ActionRequest.RequestCallback OnComplete;
	public static void DoChallenge(string oppID, List<BaseChallengeSimulator.ActionData> turnActions, ActionRequest.RequestCallback callback)
	{
		DoChallengeRequest req = new DoChallengeRequest();
		req.opponent_id = oppID;
		req.turn_actions = turnActions;

		//check quest
		QuestChecker.Track("challenge.dochallenge");
		// Tracked quest IDs travel with the request. Filter and Apply wait for the server's
		// winresult in OnDoChallengeCompleted.
		req.trackquest = QuestBase.GetTrackedQuests();

		OnComplete = callback;
		ActionRequest.GetInstance().requestSideData("challenge.dochallenge", req, OnDoChallengeCompleted);
	}
	#endregion

	#region Set Challenge
	private class SetChallengeRequest: ActionRequest.ActData
	{
		public string settype;
	}

	public static void SetChallengeType(string setType)
	{
		SetChallengeRequest req = new SetChallengeRequest();
		req.settype = setType;
		ActionRequest.GetInstance().addAction("challenge.setchallengetype", req);
	}
	#endregion
    #region Refresh Challenge List
	public static void DoRefreshChallengersData(ActionRequest.RequestCallback callback)
    {
        ActionRequest.GetInstance().requestData("challenge.dorefreshchallengersdata", new ActionRequest.ActData(), callback);
    }
    #endregion
	public static void Reset()
	{
		OnComplete = null;
	}

	private static void OnDoChallengeCompleted(string type, JObject result)
	{
		bool winResult = (bool)result["winresult"];	
		//Quest Stuff
		QuestChecker.Filter("win_result", winResult);
		QuestChecker.Apply();

		//Achievement Stuff
		if(winResult)
			UtilAchievement.UpdateAchievement(ConfigAchievement.Achievements.NEW_KID_ON_THE_BLOCK);
		OnComplete(type, result);
	}
}
