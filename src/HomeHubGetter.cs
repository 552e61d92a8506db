/*
 * Drives the periodic home screen refresh. updateHomeData first shows any held sidejob or routine
 * completion. Otherwise it fetches home data when club fixtures are due, an hour has passed, or a
 * sidejob or routine is complete. When nothing is due, it works through pending popups and finally
 * the spirit animation. syncHomeBaseData spreads the reply across the other getters, so one
 * response refreshes fixtures, competitions, club, mail, gifts and leaderboards.
 */
using Newtonsoft.Json.Linq;

public class HomeHubGetter
{
	private const int UPDATE_DELAY = 3600;
	private static HomeHubGetter Instance;
	private int lastUpdate;

	private UserSelf user;
	private ActionRequest act;

	/// <summary>
	/// Completion data from a reply is held here and shown on a later updateHomeData call.
	/// </summary>
	private JToken holdedSidejobToken = null;
	private JToken holdedRoutineToken = null;

	/// <summary>
	/// Spirit gained since the last reset, passed to the spirit animation check.
	/// </summary>
	private int counterSpiritIncr = 0;

	public HomeHubGetter()
	{
		lastUpdate = 0;
		user = UserSelf.GetInstance();
		act = ActionRequest.GetInstance();
		holdedSidejobToken = null;
		holdedRoutineToken = null;
		counterSpiritIncr = 0;
	}

	public static HomeHubGetter GetInstance()
	{
		if(Instance == null){
			Instance = new HomeHubGetter();
		}
		return Instance;
	}
	public static void Destroy()
	{
		Instance = null;
	}


	/* spirit animation related */
	public void resetSpiritIncrCounter()
	{
		counterSpiritIncr = 0;
	}

	public void addSpiritCounter(int amount)
	{
		counterSpiritIncr += amount;
	}
	
	/*---------------------------------------*/

	public void reset()
	{
		// Setting lastUpdate to 0 makes the next updateHomeData call fetch.
		lastUpdate = 0;
	}

	public bool isUpdateTime(int currTime)
	{
		return lastUpdate + UPDATE_DELAY < currTime;
	}

	public void updateHomeData(int fixtureUpdateTime)
	{
		if(!isActionValid()){
			return;
		}

		// A held sidejob wins over a held routine. Each call shows at most one of them and returns
		// without fetching.
		if(holdedSidejobToken != null){
			PopupSidejob.ShowComplete(string.Empty, holdedSidejobToken);
			holdedSidejobToken = null;
			return;
		} else if(holdedRoutineToken != null){
			PopupRoutineQuest.ShowComplete(string.Empty, holdedRoutineToken);
			holdedRoutineToken = null;
			return;
		}

		int currTime = UtilTime.GetCurrentTimestamp();
		bool sidejobCompleted = user.isAnySidejobCompleted();
		bool routineCompleted = user.isAnyRoutineCompleted();
		// fixtureUpdateTime counts only when the player has a club.
		bool updateValid = (!string.IsNullOrEmpty(user.clubDetails.clubID) && fixtureUpdateTime < currTime) ||
						isUpdateTime(currTime) || sidejobCompleted || routineCompleted;
		if(updateValid)
		{
			ProfileRequestHandler.GetUserHomeHubData(
				sidejobCompleted,
				routineCompleted,
				onGetHomeData
			);
		} else {
			// Each handler that returns true ends the call, so at most one popup runs per call.
			// The spirit check waits until none is pending.
			if(PopupFameLevelUp.HandleUnshownLevelup()){
				return;
			}
			if(PopupShopRestock.HandleCompletedRequirement()){
				return;
			}
			if(PopupContractInvite.HandleCompletedRequirement()) {
				return;
			}
			HomeScreen.CheckSpiritDiffAnimation(counterSpiritIncr, user.spiritReduce);
		}
	}

	private bool isActionValid()
	{
		// No update starts while any of the listed popups holds its check.
		return act.isRequestDataReady() && !PopupSidejob.HoldCheck &&
				!PopupRoutineQuest.HoldCheck && !PopupContractInvite.HoldCheck &&
				!PopupShopRestock.HoldCheck && !PopupSpiritInfo.HoldCheck &&
				!PopupFameLevelUp.HoldCheck;
	}

	private void onGetHomeData(string type, JObject content)
	{
		syncHomeBaseData(content);
		user.spiritReduce = content["spiritreduce"].ToObject<BaseUserSelf.UserSpiritReduce>();

		HomeScreen.CheckContentNotification();
		HomeScreen.CheckFooterNotification();
		if(!string.IsNullOrEmpty(user.clubDetails.clubID)){
			HomeScreen.CheckFixtures();
		}
		HomeScreen.CheckFame();

		// Stored instead of shown at once; the next updateHomeData call picks it up.
		if(content["sidejob"] != null){
			holdedSidejobToken = content["sidejob"];
		}

		if(content["routine"] != null){
			holdedRoutineToken = content["routine"];
		}
	}

	public void syncHomeBaseData(JToken data)
	{
		// The club sections are read only when the player has a club, while mail, gifts and
		// leaderboard are always read. This runs before spiritreduce is assigned in onGetHomeData.
		lastUpdate = UtilTime.GetCurrentTimestamp();
		if(!string.IsNullOrEmpty(user.clubDetails.clubID))
		{
			ClubFixtureGetter.GetInstance()
				.syncClubFixtures(data["clubfixture"]);

			CompFixtureGetter.GetInstance()
				.syncCompFixtures(data["compfixture"]);

			PressConferenceGetter.GetInstance()
				.syncDataPressConference(data["interviewdata"]);

			ClubDataGetter.GetInstance()
				.syncOneClubDataWithJSON(data["clubdata"]);
		}

		MailGetter.GetInstance()
			.syncUserMail(data["mails"]);

		GiftGetter.GetInstance()
			.syncUserGift(data["gifts"]);

		FameLeaderboardGetter.GetInstance()
			.syncLeaderboardData(data["leaderboard"]);
	}
}
