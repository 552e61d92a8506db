/*
 * Loads the club hub in one server call and splits up the reply. Club records go to ClubDataGetter
 * and fixtures go to ClubFixtureGetter. The probable lineup and the player's own formation
 * suggestion are kept here. updateClubData fetches when forced or when isUpdateTime says so, and
 * otherwise calls onComplete at once.
 */
using Newtonsoft.Json.Linq;

public class ClubHubGetter
{
	private const int UPDATE_DELAY = 300;
	private static ClubHubGetter Instance;
	private UserSelf user;
	private ClubDataGetter clubDataGetter;
	private ClubFixtureGetter clubFixtureGetter;

	private int lastUpdate;
	/// <summary>
	/// Set by syncDetailsData to the start countdown of the next match, or to 0 when no such time
	/// applies.
	/// </summary>
	private int forceUpdateTime;

	private BaseFormationProbable clubProbable;
	private BaseFormationSuggest selfSuggestion;

	private EventDelegate.Callback onSyncComplete;

	public ClubHubGetter()
	{
		user = UserSelf.GetInstance();
		clubDataGetter = ClubDataGetter.GetInstance();
		clubFixtureGetter = ClubFixtureGetter.GetInstance();

		lastUpdate = 0;
		forceUpdateTime = 0;
		clubProbable = null;
		selfSuggestion = null;
		onSyncComplete = null;
	}

	public static ClubHubGetter GetInstance()
	{
		if(Instance == null){
			Instance = new ClubHubGetter();
		}
		return Instance;
	}
	public static void Destroy()
	{
		Instance = null;
	}

	public BaseFormationProbable getClubProbable()
	{
		return clubProbable;
	}

	public BaseFormationSuggest getSelfSuggest()
	{
		return selfSuggestion;
	}

	/*---------------------------------------*/
	public bool isUpdateTime(int currTime)
	{
		// Either condition on its own is enough to trigger a refresh.
		return (forceUpdateTime > 0 && forceUpdateTime < currTime) ||
				(lastUpdate + UPDATE_DELAY < currTime);
	}

	public void updateClubData(EventDelegate.Callback onComplete)
	{
		updateClubData(onComplete, false);
	}

	public void updateClubData(EventDelegate.Callback onComplete, bool force)
	{
		int currTime = UtilTime.GetCurrentTimestamp();
		bool needUpdate = force || isUpdateTime(currTime);
		if(needUpdate){
			onSyncComplete = onComplete;
			ClubRequestHandler.GetUserClubHubData(onGetClubData);
		} else if(onComplete != null) {
			onComplete();
		}
	}

	private void onGetClubData(string type, JObject content)
	{
        clubDataGetter.syncMultipleClubsDataWithJSON(content["arrClubsData"]);
		clubFixtureGetter.syncClubFixtures(content["clubfixture"]);
        syncDetailsData(content);
		lastUpdate = UtilTime.GetCurrentTimestamp();

		if(onSyncComplete != null){
			onSyncComplete();
			onSyncComplete = null;
		}
	}

	public void syncDetailsData(JObject content)
	{
		clubProbable = content["clubprobable"].ToObject<BaseFormationProbable>();
		selfSuggestion = content["selfsuggestion"].ToObject<BaseFormationSuggest>();
		// A suggestion with no matchID is replaced by the default for the player's club type.
		if(selfSuggestion.matchID == null){
			selfSuggestion = BaseFormationSuggest.GetDefault(UtilClub.GetClubType(user.clubDetails.clubID));
		}
		// In onGetClubData the club records are synced just before this call. Both formations are
		// then trimmed against user.clubData.members.
		clubProbable.cleanMembers(user.clubData.members);
		selfSuggestion.cleanMembers(user.clubData.members);

		forceUpdateTime = 0;
		if(!string.IsNullOrEmpty(clubProbable.matchID)){
			int prematchEnd = SystemConfig.GetInstance().config.confPreMatch.end;
			// For example, matchTime 10000 and confPreMatch.end 600 give startCountdown 9400. If
			// the lineup was cached at or before 9400, forceUpdateTime becomes 9400.
			int startCountdown = clubProbable.matchTime - prematchEnd;
			if(clubProbable.cacheTime <= startCountdown){
				forceUpdateTime = startCountdown;
			}
		}
	}
}
