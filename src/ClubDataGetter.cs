/*
 * Keeps club records keyed by clubID, plus the time each one was last synced. getClubDataPro
 * serves a cached record while it is fresh and has members. Otherwise it asks the server, and
 * getDataClubCallback merges every club in the reply and returns the one that was asked for. Every
 * sync path ends with user.syncSelfClubData, so the player's own club view follows each merge.
 */
using System.Collections.Generic;

using Newtonsoft.Json.Linq;

public class ClubDataGetter
{
    /// <summary>
    /// Seconds that a club record counts as fresh after it is synced.
    /// </summary>
    private const int DELAY = 300;
    private static ClubDataGetter Instance;
    private string mClubID;
    public delegate void GetterCallback(BaseClubData clubData);
    private GetterCallback onGetterCallback;
    private Dictionary<string, int> clubLastUpdate;
    private UserSelf user;
    private List<BaseClubData> listClubData;

    public ClubDataGetter()
    {
        mClubID = string.Empty;
        onGetterCallback = null;
        clubLastUpdate = new Dictionary<string, int>();
        user = UserSelf.GetInstance();
        listClubData = new List<BaseClubData>();
    }

    public static ClubDataGetter GetInstance()
    {
        if (Instance == null)
        {
            Instance = new ClubDataGetter();
        }
        return Instance;
    }
    public static void Destroy()
    {
        Instance = null;
    }

    public void updateDelay(string clubID, int currTime)
    {
        clubLastUpdate[clubID] = currTime;
    }

    public void getClubDataPro(string clubID, GetterCallback callback)
    {
        int now = UtilTime.GetCurrentTimestamp();
        BaseClubData cda = getClubDataById(clubID);
        // A record is stale when it is missing, has no member list, has no timestamp, or its
        // timestamp plus 300 is earlier than now. For example, a sync at 1000 is reused through
        // now = 1300 and fetched again at 1301.
        bool updateValid = cda == null || cda.members == null ||
                    !clubLastUpdate.ContainsKey(clubID) || clubLastUpdate[clubID] + DELAY < now;

        if (!updateValid)
        {
            //Data is still fresh, just use current version
            if (callback != null) callback(cda);
            return;
        }

        if (ActionRequest.GetInstance().isRequestDataReady())
        {
            // mClubID and onGetterCallback hold a single pending request, so a second call before
            // the reply replaces both.
            mClubID = clubID;
            onGetterCallback = callback;
            ClubRequestHandler.GetDataClub(clubID, getDataClubCallback);
        } else {
            if(callback != null) callback(cda);
        }
    }

    private void getDataClubCallback(string type, JObject content)
    {
        syncMultipleClubsDataWithJSON(content["arrclubsdata"]);

        //Trigger the callback
        if (!string.IsNullOrEmpty(mClubID) && onGetterCallback != null)
        {
            onGetterCallback(getClubDataById(mClubID));
        }
        mClubID = string.Empty;
        onGetterCallback = null;
    }

    public void syncMultipleClubsDataWithJSON(JToken jsondata)
    {
        List<BaseClubData> dataClubs = jsondata.ToObject<List<BaseClubData>>();
        foreach (var data in dataClubs)
        {
            syncOneClubData(data);
        }
        user.syncSelfClubData();
    }

    public void syncOneClubDataWithJSON(JToken jsondata)
    {
        BaseClubData data = jsondata.ToObject<BaseClubData>();
        syncOneClubData(data);
        user.syncSelfClubData();
    }

    /// <summary>
    /// Records with an empty clubID are dropped. A record with the same ID is replaced whole, not
    /// merged field by field, and its timestamp is refreshed either way.
    /// </summary>
    private void syncOneClubData(BaseClubData data)
    {
        if (string.IsNullOrEmpty(data.clubID))
        {
            return;
        }
        bool clubFound = false;
        for (int i = 0, count = listClubData.Count; i < count; i++)
        {
            if (listClubData[i].clubID == data.clubID)
            {
                clubFound = true;
                listClubData[i] = data;
                break;
            }
        }
        if (!clubFound)
        {
            listClubData.Add(data);
        }
        // The timestamp is written through GetInstance, so it lands on the shared instance.
        GetInstance().updateDelay(data.clubID, UtilTime.GetCurrentTimestamp());
    }

    /// <summary>
    /// Searches the list in order and returns null when no record has this ID.
    /// </summary>
    public BaseClubData getClubDataById(string id)
    {
        foreach (BaseClubData data in listClubData)
        {
            if (data.clubID == id)
            {
                return data;
            }
        }
        return null;
    }
}
