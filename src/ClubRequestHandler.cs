/*
 * Builds and sends club-related server actions. Each request method fills a small private payload
 * class with its arguments and hands it to the shared ActionRequest instance in one of two ways:
 * through addAction with no callback, or through requestData or requestSideData with the caller's
 * callback. Most quest-related methods call QuestChecker.Track and optional Filter calls, attach
 * QuestBase.GetTrackedQuests to the payload, then call QuestChecker.Apply before sending. The
 * raise-salary path works differently: it keeps the caller's callback in the static OnComplete and
 * routes the reply through OnDoRaiseSalaryCompleted, so the quest filter can use the server's
 * answer before the reply is forwarded. Reset clears that stored callback.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

/*
 * Club Request Handler
 */

public class ClubRequestHandler {

	/// <summary>
	/// Payload for club.donegotiatesalary, carrying the club id and the caller's list of integer
	/// results.
	/// </summary>
	private class NegotiateSalaryRequest : ActionRequest.ActData {
		public string clubid;
		public List<int> randresults;
	}

	private class SignContractNewClubRequest : ActionRequest.ActData {
		public string contracttype;
		public string clubid;
	}

	/// <summary>
	/// Derives from QuestActData rather than ActData so it can carry the trackquest list set in
	/// DoSignContractRaiseSalary; SetShirtNumberRequest and SuggestRequest use the same base for
	/// the same reason.
	/// </summary>
	private class SignContractRaiseSalaryRequest : ActionRequest.QuestActData {
		public string clubid;
	}

	private class GetClubFixturesRequest : ActionRequest.ActData {
		public string clubid;
	}

	private class VoteCandidateRequest : ActionRequest.ActData {
		public string votedid;
	}

	private class SaveLineupRequest : ActionRequest.ActData {
		public string clubid;
		public string formation;
		public List<string> lineup;
	}

	private class SetShirtNumberRequest : ActionRequest.QuestActData {
		public int shirtnumber;
		public string shirtname;
	}

	private class PreMatchData : ActionRequest.ActData {
		public string matchid;
	}

	/// <summary>
	/// clubids is a list, but GetDataClub fills it with exactly one id.
	/// </summary>
	private class GetDataClubRequest : ActionRequest.ActData {
		public List<string> clubids;
		public bool reqmemberdata;
	}

	private class SuggestRequest : ActionRequest.QuestActData {
		public string matchid;
		public string formation;
		public List<string> lineup;
	}

	/// <summary>
	/// Holds only the callback of the latest DoSignContractRaiseSalary call until
	/// OnDoRaiseSalaryCompleted invokes it; Reset sets it back to null.
	/// </summary>
	private static ActionRequest.RequestCallback OnComplete = null;
	
	public ClubRequestHandler() {}

	public static void Reset() {
		OnComplete = null;
	}
	
	/// <summary>
	/// Sends an empty ActData because the action takes no arguments; the reply goes to the caller's
	/// callback through requestSideData.
	/// </summary>
	public static void GetContractOffers(ActionRequest.RequestCallback callback) {
		ActionRequest reqInstance = ActionRequest.GetInstance();

		ActionRequest.ActData reqData = new ActionRequest.ActData();
		reqInstance.requestSideData("club.getcontractoffers", reqData, callback);
	}

	/// <summary>
	/// Queued with addAction, which takes no callback, so the caller receives no reply from this
	/// method.
	/// </summary>
	public static void DoNegotiateSalary(string clubID, List<int> randResults) {
		ActionRequest reqInstance = ActionRequest.GetInstance();

		NegotiateSalaryRequest reqData = new NegotiateSalaryRequest();
		reqData.clubid = clubID;
		reqData.randresults = randResults;
		reqInstance.addAction("club.donegotiatesalary", reqData);
	}

	public static void DoSignContractNewClub(string contractType, string clubID, ActionRequest.RequestCallback callback) {
		ActionRequest reqInstance = ActionRequest.GetInstance();

		SignContractNewClubRequest reqData = new SignContractNewClubRequest();
		reqData.contracttype = contractType;
		reqData.clubid = clubID;
		reqInstance.requestData("club.dosigncontractnewclub", reqData, callback);
	}

	public static void DoSignContractRandomProClub(ActionRequest.RequestCallback callback) {
		ActionRequest reqInstance = ActionRequest.GetInstance();

		ActionRequest.ActData reqData = new ActionRequest.ActData();
		reqInstance.requestData("club.dosigncontractrandomproclub", reqData, callback);
	}

	/// <summary>
	/// QuestChecker.Apply is not called here; it runs in OnDoRaiseSalaryCompleted once the reply
	/// says whether the salary was raised.
	/// </summary>
	public static void DoSignContractRaiseSalary(string clubID, ActionRequest.RequestCallback callback) {
		ActionRequest reqInstance = ActionRequest.GetInstance();

		SignContractRaiseSalaryRequest reqData = new SignContractRaiseSalaryRequest();
		reqData.clubid = clubID;

		// do quest track for request
		QuestChecker.Track("club.dosigncontractraisesalary");
		// Read after the Track call, so the list attached to the payload is taken once this action
		// has been tracked.
		reqData.trackquest = QuestBase.GetTrackedQuests();

		// set event to receive event to determine trigger feedback signal
		OnComplete = callback;
		reqInstance.requestData("club.dosigncontractraisesalary", reqData, OnDoRaiseSalaryCompleted);
	}

	/// <summary>
	/// Wraps the single clubID into the clubids list and always asks for member data by setting
	/// reqmemberdata to true.
	/// </summary>
	public static void GetDataClub(string clubID, ActionRequest.RequestCallback callback) {
		ActionRequest reqInstance = ActionRequest.GetInstance();

		GetDataClubRequest reqData = new GetDataClubRequest();
		reqData.clubids = new List<string>();
		reqData.clubids.Add(clubID);
		reqData.reqmemberdata = true;
		reqInstance.requestData("club.getdataclub", reqData, callback);
	}

	public static void GetClubFixtures(string clubID, ActionRequest.RequestCallback callback) {
		ActionRequest reqInstance = ActionRequest.GetInstance();

		GetClubFixturesRequest reqData = new GetClubFixturesRequest();
		reqData.clubid = clubID;
		reqInstance.requestData("club.getclubfixtures", reqData, callback);
	}

	/// <summary>
	/// The action name sent is club.getclubselfhubdata, with an empty payload.
	/// </summary>
	public static void GetUserClubHubData(ActionRequest.RequestCallback cback) {
		ActionRequest reqInstance = ActionRequest.GetInstance();

		ActionRequest.ActData temp = new ActionRequest.ActData();
		reqInstance.requestData("club.getclubselfhubdata", temp, cback);
	}

	public static void GetPreMatchData(string matchID, ActionRequest.RequestCallback callback) {
		// club.getprematchdata
		ActionRequest reqInstance = ActionRequest.GetInstance();
		PreMatchData reqData = new PreMatchData();
		reqData.matchid = matchID;
		reqInstance.requestData("club.getprematchdata", reqData, callback);
	}

	/// <summary>
	/// The deprecation warning does not stop anything: the action is still queued afterwards, and
	/// the same holds for the two methods below.
	/// </summary>
	public static void ApplyElectionCandidate() {
		// club.applyelectioncandidate
		Debug.LogWarning("club.applyelectioncandidate is deprecated. Adjust this process accordingly.");

		ActionRequest reqInstance = ActionRequest.GetInstance();
		reqInstance.addAction("club.applyelectioncandidate");
	}

	public static void VoteElectionCandidate(string votedID) {
		// club.voteelectioncandidate
		Debug.LogWarning("club.voteelectioncandidate is deprecated. Adjust this process accordingly.");

		ActionRequest reqInstance = ActionRequest.GetInstance();
		VoteCandidateRequest reqData = new VoteCandidateRequest();
		reqData.votedid = votedID;
		reqInstance.addAction("club.voteelectioncandidate", reqData);
	}

	public static void DoSaveLineup(string clubID, string formation, List<string> lineup) {
		// club.dosavelineup
		Debug.LogWarning("club.dosavelineup is deprecated. Remove this process accordingly.");

		ActionRequest reqInstance = ActionRequest.GetInstance();
		SaveLineupRequest reqData = new SaveLineupRequest();
		reqData.clubid = clubID;
		reqData.formation = formation;
		reqData.lineup = lineup;
		reqInstance.addAction("club.dosavelineup", reqData);
	}

	/// <summary>
	/// Filters quests on the chosen number, so shirtnumber 10 gives the filter number = 10 before
	/// the tracked list is read. Apply then runs before the action is queued, not after a reply.
	/// </summary>
	public static void SetShirtNumberSelf(int shirtnumber, string shirtname) {
		// club.setshirtnumberself
		ActionRequest reqInstance = ActionRequest.GetInstance();
		SetShirtNumberRequest reqData = new SetShirtNumberRequest();
		reqData.shirtnumber = shirtnumber;
		reqData.shirtname = shirtname;

		// do quest track for request
		QuestChecker.Track("club.setshirtnumberself");
		QuestChecker.Filter("number", shirtnumber);
		reqData.trackquest = QuestBase.GetTrackedQuests();

		// trigger quest to passing signal when request success
		QuestChecker.Apply();

		reqInstance.addAction("club.setshirtnumberself", reqData);
	}

	public static void ReadJoinClubNews() {
		// club.readjoinclubnews
		ActionRequest reqInstance = ActionRequest.GetInstance();
		// Queues only the action name, with no payload and no callback.
		reqInstance.addAction("club.readjoinclubnews");
	}

	/// <summary>
	/// Copies matchID, formation and lineup out of data, so data must not be null.
	/// </summary>
	public static void SuggestClubFormationLineup(BaseFormationSuggest data, ActionRequest.RequestCallback callback) {
		ActionRequest reqInstance = ActionRequest.GetInstance();

		SuggestRequest reqData = new SuggestRequest();
		reqData.matchid = data.matchID;
		reqData.formation = data.formation;
		reqData.lineup = data.lineup;

		// do quest track for request
		QuestChecker.Track("club.suggestclubformationlineup");
		reqData.trackquest = QuestBase.GetTrackedQuests();

		// trigger quest to passing signal when request success
		QuestChecker.Apply();

		// request finalization
		reqInstance.requestData("club.suggestclubformationlineup", reqData, callback);
	}
	
	/// <summary>
	/// Handles the reply to club.dosigncontractraisesalary. It reads israised as a bool, so true
	/// gives the filter raised = true. It then applies the quest check with that value and forwards
	/// type and result unchanged to the stored OnComplete.
	/// </summary>
	private static void OnDoRaiseSalaryCompleted(string type, JObject result) {
		bool IsRaised = (bool)result["israised"];

		// set event to determine trigger or close signal
		QuestChecker.Filter("raised", IsRaised);
		QuestChecker.Apply();
		
		// callback event
		OnComplete(type, result);
	}
}
