/*
 * Calls the client's request handlers and action singletons against the test host's server and
 * checks the results in up to three places: the answer's error field, client singletons such as
 * UserSelf, and the server's stored JSON. Many checks run twice through HeldBeforeAndAfterReload,
 * once on the state the request left and again after host.LoadUserData, so a change held only in
 * the client fails the second pass. Several tests destroy singletons so that the next GetInstance
 * call cannot reuse the old instance's data. Error codes are compared as strings with a leading
 * "#".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class ServerHandlerTests : IDisposable
{
	readonly GameTestHost host = new GameTestHost();
	UserSelf User { get { return UserSelf.GetInstance(); } }

	public void Dispose() { host.Dispose(); }

	void HeldBeforeAndAfterReload(Action check)
	{
		check();
		host.LoadUserData();
		check();
	}

	/// <summary>
	/// Passes a callback that records only the error string, then waits for it. A callback with a
	/// null error does not count as an answer, so the wait goes on.
	/// </summary>
	string Login(Action<LoginRequest.RequestCallback> send)
	{
		string error = null;
		send((type, data, err) => error = err);
		host.Wait(() => error != null);
		return error;
	}

	[Fact]
	public void Login_StandardWithTheSavedIdReturnsTheSameUser()
	{
		string id = User.userID;
		// Both singletons are destroyed so that LoginStandard starts from new instances rather
		// than from the objects already in memory.
		UserAccount.Destroy();
		UserPersistence.Destroy();

		Assert.Equal("#0", Login(LoginRequestHandler.LoginStandard));
		Assert.Equal(id, UserAccount.GetInstance().userID);
		// UserSelf is also destroyed, so the last check reads a user that LoadUserData rebuilt.
		UserSelf.Destroy();
		host.LoadUserData();
		Assert.Equal(id, User.userID);
	}

	[Fact]
	public void Login_CreateWithARegisteredGuidGets5001AndANewGuid()
	{
		string guid = UserAccount.GetInstance().guid;

		// Creating a user with a guid the server already holds must answer #5001. It must also
		// leave a different guid in both UserAccount and UserPersistence.
		Assert.Equal("#5001", Login(LoginRequestHandler.LoginCreateNewUser));
		Assert.NotEqual(guid, UserAccount.GetInstance().guid);
		Assert.Equal(UserAccount.GetInstance().guid, UserPersistence.GetGUID());
	}

	[Fact]
	public void Profile_LoadingFillsUserSelfWithTheServersUser()
	{
		// Reads the same user straight from the server store, so each field below is compared with
		// the source data rather than with constants.
		JObject stored = host.Server.Store.UserById(UserAccount.GetInstance().userID);

		Assert.Equal((string)stored["account"]["user_id"], User.userID);
		Assert.Equal((int)stored["chardata"]["cash"], User.cash);
		Assert.Equal(((JArray)stored["cards"]["cards"]).Count, User.cards.Count);
		Assert.Equal((string)stored["chardata"]["equipments"]["shirt"]["uidx"], User.equipEquipments["shirt"].uidx);
	}

	[Fact]
	public void Club_SavedLineupComesBackWithTheClubData()
	{
		string clubID = User.clubDetails.clubID;
		// Enumerable.Reverse makes a reversed copy and leaves User.clubData.lineup unchanged until
		// the save.
		List<string> lineup = Enumerable.Reverse(User.clubData.lineup).ToList();
		ClubRequestHandler.DoSaveLineup(clubID, User.clubData.formation, lineup);
		// Destroying the getter means the club data below comes from a new getter instance.
		ClubDataGetter.Destroy();

		BaseClubData club = null;
		ClubDataGetter.GetInstance().getClubDataPro(clubID, data => club = data);
		host.Wait(() => club != null);

		Assert.Equal(lineup, club.lineup);
		// The user's own club data must hold the saved order as well.
		Assert.Equal(lineup, User.clubData.lineup);
	}

	[Fact]
	public void Club_ShirtNumberSetByClubActionIsKeptByTheServer()
	{
		// Takes the entry at index 1 of the club's shirt numbers, so that list needs at least two
		// entries.
		int number = UtilClub.GetConfClub(User.clubDetails.clubID).shirtNumbers[1];
		Assert.Equal("#0", (string)ClubAction.GetInstance().setShirtNumberSelf(number, "TESTER")["error"]);

		HeldBeforeAndAfterReload(() =>
		{
			Assert.Equal(number, User.clubDetails.number);
			Assert.Equal("TESTER", User.nameShirt);
		});
	}

	[Fact]
	public void Competition_SubmittedAnswerShowsInThePressConference()
	{
		PressConferenceGetter getter = PressConferenceGetter.GetInstance();
		// The match id is copied from the press-conference data already loaded, and it is checked
		// to be non-empty before the answer is sent.
		getter.matchID = getter.dataPressConf.match_id;
		Assert.False(string.IsNullOrEmpty(getter.matchID));

		JObject data = host.Call(cb => CompetitionRequestHandler.SubmitInterviewAnswer(getter.matchID, "Q1", "We play to win", cb));
		Assert.Null(data["error"]);
		bool done = false;
		getter.updatePressConferenceData(() => done = true);
		host.Wait(() => done);

		Assert.Contains(getter.dataPressConf.answers, a => a.user_id == User.userID && a.answer == "We play to win");
	}

	[Fact]
	public void Card_SoldCardIsGoneAndItsPriceAddedToCash()
	{
		BaseUserSelf.UserCard card = User.cards[0];
		// The expected cash is computed before the sale: current cash plus the configured sell
		// price for the card's rank. For example, 1000 cash and a price of 50 for that rank gives
		// 1050.
		int cash = User.cash + SystemConfig.GetInstance().config.confSkillCards.sellPrice[card.rank];

		Assert.Equal("#0", (string)SkillCardAction.GetInstance().sellCards(new List<BaseUserSelf.UserCard> { card })["error"]);

		HeldBeforeAndAfterReload(() =>
		{
			Assert.Null(User.getCard(card.uidx));
			Assert.Equal(cash, User.cash);
		});
	}

	[Fact]
	public void Equipment_UsedAndRemovedItemsAreKeptAfterReload()
	{
		BaseUserSelf.UserEquipment head = User.equipments["head"][0];
		// Precondition: the user has at least one head item and nothing equipped on the head, so
		// the equip below is a real change.
		Assert.Null(User.equipEquipments["head"]);

		Assert.Equal("#0", (string)EquipmentAction.GetInstance().useEquipment(head.itemID, head.uidx)["error"]);
		Assert.Equal("#0", (string)EquipmentAction.GetInstance().removeEquipment("shirt")["error"]);

		HeldBeforeAndAfterReload(() =>
		{
			Assert.Equal(head.uidx, User.equipEquipments["head"].uidx);
			Assert.Null(User.equipEquipments["shirt"]);
		});
	}

	[Fact]
	public void Quest_ClaimOfAnUnfinishedQuestReachesTheCallbackAs7010()
	{
		int energy = User.energy;
		JObject fight = host.Call(cb => QuestRequestHandler.DoQuestChallenge("QST0001", new List<BaseChallengeSimulator.ActionData>(), cb));
		// The fight's answer must carry the energy from before the fight minus the quest's
		// configured energy cost.
		Assert.Equal(energy - SystemQuest.GetInstance().getSystemQuestDataById("QST0001").costEnergy, (int)fight["energy"]);

		JObject claim = host.Call(cb => QuestRequestHandler.ClaimRewards("QST0001", cb));

		// The #7010 error reaches the callback. The next two checks show that no system popup came
		// up and that ActionRequest is ready for another request.
		Assert.Equal("#7010", (string)claim["error"]);
		Assert.False(host.Loader.systemPopup.activeSelf);
		Assert.True(ActionRequest.GetInstance().isRequestDataReady());
	}

	[Fact]
	public void SideJob_StartedJobIsHeldAfterReload()
	{
		// The expected energy is computed before the job starts, from the SJB01 entry of the
		// side-job config. First throws if no entry has that code.
		int energy = User.energy - SystemConfig.GetInstance().config.confActivity.sidejobs.sideJobList.First(j => j.code == "SJB01").cost["energy"];
		JObject data = host.Call(cb => SideJobsRequestHandler.StartDoJob("SJB01", cb));
		host.LoadUserData();

		BaseUserSelf.QuestActiveJob job = Assert.Single(User.activejobs);
		Assert.Equal("SJB01", job.code);
		Assert.Equal((int)data["newJobData"]["complete"], job.complete);
		Assert.Equal(energy, User.energy);
	}

	[Fact]
	public void Mail_DeletedMailStaysGoneAndTheReadMarkIsKept()
	{
		List<BaseMail> mails = null;
		MailGetter.GetInstance().getUserMail(m => mails = m, true);
		string[] ids = mails.Select(m => m.mailID).ToArray();
		// The user starts with exactly two mails. The first is deleted, the second is marked read.
		Assert.Equal(2, ids.Length);
		MailGetter.GetInstance().deleteSpecificMail(ids[0]);
		MailGetter.GetInstance().readMail(ids[1]);
		MailGetter.Destroy();
		UserPersistence.Destroy();

		List<BaseMail> again = null;
		// The first getUserMail filled the list before returning. After both singletons are
		// destroyed, this call must return false, and the list arrives later through the callback,
		// which the wait picks up.
		Assert.False(MailGetter.GetInstance().getUserMail(m => again = m, true));
		host.Wait(() => again != null);

		BaseMail left = Assert.Single(again);
		Assert.Equal(ids[1], left.mailID);
		Assert.True(left.read);
	}

	[Fact]
	public void Challenge_FoughtChallengeIsCountedAndLogged()
	{
		BaseChallengeData list = null;
		ChallengeDataGetter.GetInstance().getChallengeData(d => list = d);
		host.Wait(() => list != null);
		string opponent = list.opponentList[0].userID;

		JObject fight = host.Call(cb => ChallengeRequestHandler.DoChallenge(opponent, new List<BaseChallengeSimulator.ActionData>(), cb));
		JObject logs = host.Call(cb => ChallengeRequestHandler.GetChallengeLogs(cb));
		host.LoadUserData();

		// Only the first log entry is checked, so the new fight's log is expected at index 0.
		BaseChallengeLog log = logs["challengelogs"].ToObject<List<BaseChallengeLog>>()[0];
		Assert.Contains(opponent, log.userIDs);
		Assert.Equal((bool)fight["winresult"], log.winresult);
		// The fight's winresult selects which counter must equal 1. For example, winresult false
		// means numLose must be 1.
		Assert.Equal(1, (bool)fight["winresult"] ? User.challenge.numWin : User.challenge.numLose);
	}

	[Fact]
	public void ActionRequest_WrongSessionKeyShowsTheReloginPopup()
	{
		// Gives the current user a wrong session key so that the next request is refused.
		ActionRequest.GetInstance().setUserSession(User.userID, "wrong");
		bool answered = false;
		ProfileRequestHandler.GetUserSelfAllData((type, data) => answered = true);
		host.Wait(() => host.Loader.systemPopup.activeSelf);

		Assert.Equal(Localization.Get("0000 Confirmation - Relogin"), host.Loader.buttonLabel.text);
		Assert.Equal(Localization.Get("0000 Error - Title"), host.Loader.titleLabel.text);
		// The request's callback must never run, and ActionRequest must report that it is not
		// ready.
		Assert.False(answered);
		Assert.False(ActionRequest.GetInstance().isRequestDataReady());
	}
}
