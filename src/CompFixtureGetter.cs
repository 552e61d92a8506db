/*
 * Caches competitions keyed by groupID and merges each reply into that map, so groups missing from
 * a reply keep their older data. The next update time is the earliest one across all cached
 * competitions. Until then, getCompFixtures returns the last sync time without sending a request.
 * Callers get only that timestamp and read the data through getCompData, getCompDataByCompID or
 * getClubComp.
 */
using System.Collections.Generic;

using Newtonsoft.Json.Linq;

public class CompFixtureGetter
{
	private const int SCORE_UPDATE = 3600;
	private static CompFixtureGetter Instance;
	private Dictionary<string, BaseCompetitionData> clubCompetition;

	public delegate void GetterCallback(int lastUpdate);
	private GetterCallback onGetterCallback;

	private int lastUpdate;
	private int nextUpdate;

	public CompFixtureGetter()
	{
		clubCompetition = new Dictionary<string, BaseCompetitionData>();
		onGetterCallback = null;
		lastUpdate = 0;
		nextUpdate = 0;
	}

	public static CompFixtureGetter GetInstance()
	{
		if(Instance == null){
			Instance = new CompFixtureGetter();
		}
		return Instance;
	}
	public static void Destroy()
	{
		Instance = null;
	}

	/*---------------------------------------*/
	public void getCompFixtures(List<string> groupIds, GetterCallback callback)
	{
		int currTime = UtilTime.GetCurrentTimestamp();
		if(currTime < nextUpdate){
			if(callback != null) callback(lastUpdate);
			return;
		}

		if(ActionRequest.GetInstance().isRequestDataReady()){
			onGetterCallback = callback;
			// A null group list is sent as an empty list with flag 0. Any list that is passed in,
			// even an empty one, is sent with flag 1.
			int isPartialID = 0;
			if(groupIds == null){
				groupIds = new List<string>();
			} else {
				isPartialID = 1;
			}
			CompetitionRequestHandler.GetDataCompetition(isPartialID, groupIds, getCompFixturesCallback);
		} else if(callback != null) {
			callback(0);
		}
	}

	private void getCompFixturesCallback(string type, JObject result)
	{
		syncCompFixtures(result);
		if(onGetterCallback != null){
			onGetterCallback(lastUpdate);
		}
		onGetterCallback = null;
	}

	public void syncCompFixtures(JToken result)
	{
		var compData = result["complist"].ToObject<List<BaseCompetitionData>>();
		foreach(var comp in compData){
			// A reply entry overwrites the cached competition with the same groupID.
			clubCompetition[comp.groupID] = comp;
		}

		int timeNow = UtilTime.GetCurrentTimestamp();
		lastUpdate = timeNow;
		// Starts at int.MaxValue so the loop keeps the smallest value. For example, competitions
		// due at 5000 and 4200 give 4200. If no time is found, it falls back to SCORE_UPDATE from now.
		nextUpdate = int.MaxValue;
		foreach(var comp in clubCompetition){
			int tempUpdate = UtilMatch.GetNextUpdateTime(timeNow, comp.Value.fixtures);
			if(tempUpdate < nextUpdate){
				nextUpdate = tempUpdate;
			}
		}
		if(nextUpdate == int.MaxValue){
			nextUpdate = timeNow + SCORE_UPDATE;
		}
	}

	public BaseCompetitionData getCompData(string groupID)
	{
		if(clubCompetition.ContainsKey(groupID)){
			return clubCompetition[groupID];
		}
		return null;
	}

	/// <summary>
	/// Scans the map and returns the first competition with this compID, or null.
	/// </summary>
	public BaseCompetitionData getCompDataByCompID(string compID)
	{
		foreach(var comp in clubCompetition) {
			if(comp.Value.compID.Equals(compID)) {
				return comp.Value;
			}
		}
		return null;
	}

	public Dictionary<string, BaseCompetitionData> getClubComp()
	{
		return clubCompetition;
	}
}
