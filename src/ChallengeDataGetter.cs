/*
 * Caches the challenge list from the server in one shared instance and marks it valid after each
 * sync. getChallengeData answers from the cache when it is valid, and otherwise requests the list
 * and keeps one pending callback. refreshChallengeData always requests again, then returns only
 * the opponent whose ID it stored. Both replies go through syncChallengeData, which replaces the
 * whole cache.
 */
using Newtonsoft.Json.Linq;

public class ChallengeDataGetter
{
	private static ChallengeDataGetter Instance;
	private BaseChallengeData challengeData;
	private bool valid;

	public delegate void GetterCallback(BaseChallengeData challengeData);
	private GetterCallback onGetterCallback;

	private string refreshID;
	public delegate void RefreshCallback(BaseChallengeData.BaseUserChallenge userData);
	private RefreshCallback onRefreshCallback;

	public ChallengeDataGetter()
	{
		// Only the valid flag is cleared, so the old data stays in memory but the next
		// getChallengeData call goes to the server.
		reset();
	}

	public static ChallengeDataGetter GetInstance()
	{
		if(Instance == null){
			Instance = new ChallengeDataGetter();
		}
		return Instance;
	}
	public static void Destroy()
	{
		Instance = null;
	}
	public void reset()
	{
		valid = false;
	}

	/// <summary>
	/// Edits the cached opponents in place, so later cache hits see the new condition and seed.
	/// Every opponent with this ID is changed.
	/// </summary>
	public void adjustOpponentData(string userID, int condChange, int newRandSeed)
	{
		foreach(var dataChallenge in challengeData.opponentList){
			if(dataChallenge.userID.Equals(userID)){
				dataChallenge.modifyCondition(condChange);
				dataChallenge.randseed = newRandSeed;
			}
		}
	}

	public void getChallengeData(GetterCallback callback)
	{
		if(valid){
			callback(challengeData);
		} else {
			// Only one pending callback is kept, so a second call before the reply replaces the
			// first.
			onGetterCallback = callback;
			ChallengeRequestHandler.GetChallengeList(getChallengeListCallback);
		}
	}

	private void getChallengeListCallback(string type, JObject content)
	{
		syncChallengeData(content);

		if(onGetterCallback != null){
			onGetterCallback(challengeData);
		}
		onGetterCallback = null;
	}

	public void syncChallengeData(JToken data)
	{
		challengeData = data["challengelist"].ToObject<BaseChallengeData>();
		valid = true;
	}

	public void refreshChallengeData(string userID, RefreshCallback callback)
	{
		refreshID = userID;
		onRefreshCallback = callback;
		ChallengeRequestHandler.DoRefreshChallengersData(refreshChallengeCallback);
	}

	private void refreshChallengeCallback(string type, JObject content)
	{
		syncChallengeData(content);

		if(onRefreshCallback != null){
			foreach(var userData in challengeData.opponentList){
				// If no opponent has the stored ID, the refresh callback is never called.
				if(userData.userID.Equals(refreshID)){
					onRefreshCallback(userData);
				}
			}
		}
		onRefreshCallback = null;
	}
}
