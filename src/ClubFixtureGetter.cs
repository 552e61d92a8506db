/*
 * Caches one club's fixture list together with season information and tables that map club and
 * competition IDs to names. getClubFixtures skips the server until nextUpdate, which
 * syncClubFixtures sets from the fixtures through UtilMatch.GetNextUpdateTime. Callers get only
 * the time of the last sync and read the data through the getters. ClubHubGetter and HomeHubGetter
 * also call syncClubFixtures, so their replies refresh this cache as well.
 */
using System.Linq;
using System.Collections.Generic;

using Newtonsoft.Json.Linq;

public class ClubFixtureGetter
{
	private static ClubFixtureGetter Instance;
	private string seasonID;
    private int mEndSeason;
	private Dictionary<string, string> clubNameList;
	private Dictionary<string, string> compNameList;
	private List<BaseCompetitionData.ClubFixturesData> fixturesList;

	public delegate void GetterCallback(int lastUpdate);
	private GetterCallback onGetterCallback;

	private int lastUpdate;
	private int nextUpdate;

	public ClubFixtureGetter()
	{
		seasonID = string.Empty;
		mEndSeason = 0;
        // The name tables stay null until the first sync, so getClubName() and getCompFullname
        // return null before then.
        clubNameList = null;
        compNameList = null;
        fixturesList = new List<BaseCompetitionData.ClubFixturesData>();
		onGetterCallback = null;

		lastUpdate = 0;
		nextUpdate = 0;
	}

	public static ClubFixtureGetter GetInstance()
	{
		if(Instance == null){
			Instance = new ClubFixtureGetter();
		}
		return Instance;
	}
	public static void Destroy()
	{
		Instance = null;
	}

	public void getClubFixtures(string clubID, GetterCallback callback)
	{
		int currTime = UtilTime.GetCurrentTimestamp();
		// nextUpdate starts at 0, so the first call always goes to the server.
		if(currTime < nextUpdate){
			if(callback != null) callback(lastUpdate);
			return;
		}

		if(ActionRequest.GetInstance().isRequestDataReady()){
			onGetterCallback = callback;
            ClubRequestHandler.GetClubFixtures(clubID, getClubFixturesCallback);
		} else if(callback != null) {
			// When no request can be sent, the caller gets 0 here instead of lastUpdate.
			callback(0);
		}
	}

	private void getClubFixturesCallback(string type, JObject result)
	{
		syncClubFixtures(result);

		if(onGetterCallback != null){
			onGetterCallback(lastUpdate);
		}
		onGetterCallback = null;
	}

	public void syncClubFixtures(JToken result)
	{
		// Every field is replaced on each sync, not merged with the previous data.
		seasonID = (string)result["season_id"];
        mEndSeason = (int)result["end_season"];
        clubNameList = result["club_name"].ToObject<Dictionary<string, string>>();
		compNameList = result["comp_fullname"].ToObject<Dictionary<string, string>>();
		fixturesList = result["fixtures_data"].ToObject<List<BaseCompetitionData.ClubFixturesData>>();

		int timeNow = UtilTime.GetCurrentTimestamp();
		lastUpdate = timeNow;
		nextUpdate = UtilMatch.GetNextUpdateTime(timeNow, fixturesList.ToArray());
	}

	public string getSeasonID()
	{
		return seasonID;
	}

	public Dictionary<string, string> getClubName()
	{
		return clubNameList;
	}

    /// <summary>
    /// Returns an empty string both before the first sync and for an unknown ID.
    /// </summary>
    public string getClubName(string clubID)
    {
        if(clubNameList != null && clubNameList.ContainsKey(clubID)) {
            return clubNameList[clubID];
        }
        return string.Empty;
    }

	public Dictionary<string, string> getCompFullname()
	{
		return compNameList;
	}

	public List<BaseCompetitionData.ClubFixturesData> getFixtures()
	{
		return fixturesList;
	}

    public int getSeasonEnd()
    {
        return mEndSeason;
    }
}
