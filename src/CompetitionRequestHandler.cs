/*
 * Sends competition data and post-match interview requests through the shared ActionRequest
 * instance, each wrapping its arguments in a private payload class and passing the caller's
 * callback on. Submitting an interview answer also tracks the action with QuestChecker, attaches
 * the tracked quests to the payload and applies the quest check before the request is sent.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

/*
 * Competition Request Handler
 */

public class CompetitionRequestHandler {
	
	/// <summary>
	/// reqtype and groupids are passed through as given; nothing here checks the list for null or
	/// emptiness.
	/// </summary>
	private class CompDataRequest : ActionRequest.ActData {
		public int reqtype;
		public List<string> groupids;
	}

	private class GetInterviewRequestData : ActionRequest.ActData {
		public string match_id;
	}

	/// <summary>
	/// The QuestActData base gives this payload the trackquest list filled in
	/// SubmitInterviewAnswer.
	/// </summary>
	private class SubmitAnswerData : ActionRequest.QuestActData {
		public string match_id;
		public string question;
		public string answer;
	}
	
	public CompetitionRequestHandler() {}
	
	public static void GetDataCompetition(int reqType, List<string> groupIds, ActionRequest.RequestCallback callback) {
		ActionRequest reqInstance = ActionRequest.GetInstance();

		CompDataRequest reqData = new CompDataRequest();
		reqData.reqtype = reqType;
		reqData.groupids = groupIds;
		reqInstance.requestSideData("competition.getdatacomp", reqData, callback);
	}

	public static void GetInterviewData(string matchID, ActionRequest.RequestCallback cback) {
		ActionRequest reqInstance = ActionRequest.GetInstance();
		GetInterviewRequestData reqData = new GetInterviewRequestData();
		reqData.match_id = matchID;
		reqInstance.requestData("competition.getinterviewdata", reqData, cback);
	}

	public static void SubmitInterviewAnswer(string matchID, string question, string answer, ActionRequest.RequestCallback cback) {
		ActionRequest reqInstance = ActionRequest.GetInstance();
		SubmitAnswerData reqData = new SubmitAnswerData();
		reqData.match_id = matchID;
		reqData.question = question;
		reqData.answer = answer;

		// do quest track for request
		QuestChecker.Track("competition.submitinterviewanswer");
		reqData.trackquest = QuestBase.GetTrackedQuests();

		// trigger quest to passing signal when request success
		QuestChecker.Apply();

		// request finalization
		reqInstance.requestData("competition.submitinterviewanswer", reqData, cback);
	}
}
