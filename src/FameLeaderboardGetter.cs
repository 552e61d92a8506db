/*
 * Holds the fame leaderboards, one per category, and fills in missing rank entries on demand.
 * getRankRange checks the requested span and sends a request only if some entry in it is null.
 * syncRankData merges the returned entries into each leaderboard of that category. Once every
 * outstanding request has been answered, it calls the stored completion callback.
 */
using System.Collections.Generic;

using Newtonsoft.Json.Linq;

public class FameLeaderboardGetter
{
	private static FameLeaderboardGetter Instance;

	private List<BaseLeaderboardData> leaderboardData;
	private EventDelegate.Callback onComplete;
	private int getDataCount;

	public FameLeaderboardGetter()
	{
		leaderboardData = new List<BaseLeaderboardData>();
		onComplete = null;
		getDataCount = 0;
	}

	public static FameLeaderboardGetter GetInstance()
	{
		if(Instance == null){
			Instance = new FameLeaderboardGetter();
		}
		return Instance;
	}
	public static void Destroy()
	{
		Instance = null;
	}

	public List<BaseLeaderboardData> getLeaderboardData()
	{
		return leaderboardData;
	}

	public void syncLeaderboardData(JToken data)
	{
		// Replaces the whole list, which drops any rank entries loaded earlier. Each new entry
		// then runs adjustData.
		leaderboardData = data.ToObject<List<BaseLeaderboardData>>();
		foreach(var ld in leaderboardData){
			ld.adjustData();
		}
	}

	public void getRankRange(BaseLeaderboardData leaderboard, int startRank, int endRank, EventDelegate.Callback onGetRankComplete)
	{
		bool dataComplete = true;
		// Both ends are inclusive, so a range of 10 to 19 checks ten entries.
		for(int i = startRank; i <= endRank; i++) {
			if(leaderboard.rankDataList[i] == null) {
				dataComplete = false;
				break;
			}
		}

		if(dataComplete) {
			onGetRankComplete();
			return;
		}

		onComplete = onGetRankComplete;
		// getDataCount counts requests in flight, but only the last callback passed in is kept.
		getDataCount++;
		ProfileRequestHandler.GetLeaderboardRank(leaderboard.categoryType, startRank, endRank, syncRankData);
	}

	public void syncRankData(string type, JObject data)
	{
		var entries = data["ranklist"].ToObject<List<BaseLeaderboardData.FameRank>>();
		int catType = (int)data["categorytype"];

		foreach(var ld in leaderboardData){
            if(ld.categoryType.Equals(catType)){
				ld.registerDataRange(entries);
			}
		}

		getDataCount--;
		if(getDataCount <= 0){
			onComplete();
			onComplete = null;
			// Reset to 0 so that an extra reply cannot leave the counter negative.
			getDataCount = 0;
		}
	}
}
