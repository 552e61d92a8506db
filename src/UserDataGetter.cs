/*
 * Caches other players' profiles with a per-user fetch time and loads missing or stale ones from
 * the server. getUserOther answers from the cache when an entry is fresh; otherwise it stamps the
 * time, stores a single pending user ID and callback, and requests the data. The reply is merged
 * into the cache, and the callback gets that user's cached entry. Only one pending request is
 * kept, so a second fetch before a reply replaces the first callback.
 */
using UnityEngine;

using System.Collections.Generic;


using Newtonsoft.Json;    
using Newtonsoft.Json.Linq;

public class UserDataGetter  {

	private const int		DELAY = 3600;
	private static UserDataGetter Instance;

    private string mUserID;
    private GetterCallback onGetterCallback;

	private List<BaseUser> listUserOther;
	private Dictionary<string, int> userLastUpdate;

    public delegate void GetterCallback(BaseUser userData);

    public UserDataGetter ()
	{
		this.listUserOther = new List<BaseUser> ();
		this.userLastUpdate = new Dictionary<string, int> ();
        this.mUserID = string.Empty;
        this.onGetterCallback = null;
	}

	public static UserDataGetter GetInstance()	{
		if(Instance == null)		{ Instance = new UserDataGetter (); }
		return Instance;
	}
	public static void Destroy()				{ Instance = null; }



	/// <summary>
	/// Returns the cached user only if it exists, has a stamp and was stamped within DELAY; for
	/// example, stamped at 1000 it stays fresh until current passes 4600, and null is returned
	/// otherwise.
	/// </summary>
	public BaseUser checkUserOther(string userID) {
		int current 	= UtilTime.GetCurrentTimestamp();
		BaseUser user	= this.getUserOtherById(userID);

		bool isFresh = true;
        if(user == null)
        { 
            isFresh = false; 
        }
		else if(this.userLastUpdate.ContainsKey(userID)) {
			if(this.userLastUpdate[userID] + DELAY < current)
            { 
                isFresh = false;
            }
		}
		else {
			isFresh = false;
		}
		
		if(isFresh)		{ return user; }
		
		return null;
	}
	
	
	public void getUserOther(string userID, GetterCallback callback) {
        // CHECK FIRST
        BaseUser user = this.checkUserOther(userID);
        if (user != null)
        {
            callback(user);
        }
        else
        {
            int current = UtilTime.GetCurrentTimestamp();
            // The stamp is taken at request time, so freshness counts from the request, not from
            // the reply.
            this.userLastUpdate[userID] = current;

            this.mUserID = userID;
            this.onGetterCallback = callback;

            ProfileRequestHandler.GetDataUsers(userID, this.getDataUserCallback);
        }
	}

    void getDataUserCallback(string type, JObject content)
    {
        // A reply with no pending user or callback is ignored.
        if (!string.IsNullOrEmpty(this.mUserID) && this.onGetterCallback != null)
        {
            this.syncPartialUserOtherWithJSON(content["arrusersdata"]);

            // The callback gets null if the reply did not include that user.
            this.onGetterCallback( this.getUserOtherById(this.mUserID) );

            this.mUserID = string.Empty;
            this.onGetterCallback = null;
        }
    }

	public void syncUserOtherWithJSON(string jsondata) {
		this.listUserOther = JsonConvert.DeserializeObject<List<BaseUser>> (jsondata);
	}
	/// <summary>
	/// Builds a user from the chardata and achievements of each entry, then replaces the cached
	/// user with the same userID or appends it; the search covers only users that were cached
	/// before this call.
	/// </summary>
	public void syncPartialUserOtherWithJSON(JToken jsondata) {
		List<BaseUser> newUserData = new List<BaseUser> ();

		foreach(JToken data in jsondata)
		{  
			BaseUser baseUser = new BaseUser();
            baseUser.syncDataWithJSON("chardata", data);
			baseUser.syncDataWithJSON ("achievements", data);
			newUserData.Add(baseUser);
		};
		
		int len = this.listUserOther.Count;
		
		foreach(BaseUser data in newUserData) {
			bool found = false;
			
			// SYNC KALAU NEMU
			for(int i=0; i<len; i++) {
				if(this.listUserOther[i].userID == data.userID) {
					found = true;
					this.listUserOther[i] = data;
					break;
				}
			}

			// ADD KALAU GA NEMU
			if(!found) {
				listUserOther.Add(data);
			}
		}

	}

	public void addUserOther(BaseUser baseUserOther)			{ listUserOther.Add(baseUserOther); }
	public void removeUserOther(BaseUser baseUserOther)		{ listUserOther.Remove(baseUserOther); }
	/// <summary>
	/// If the id is not found, Remove receives null and the list is left unchanged.
	/// </summary>
	public void removeUserOtherById(string id)
	{
		BaseUser user = this.getUserOtherById(id);
		this.removeUserOther(user);
	}
	
	/// <summary>
	/// Linear search that returns the first match, or null.
	/// </summary>
	public BaseUser getUserOtherById(string id)
	{
		foreach(BaseUser user in listUserOther) 
		{ 
			if (user.userID == id)		{ return user; }
		}
		return null;
	}
}
