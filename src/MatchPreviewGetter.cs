/*
 * Caches the pre-match preview for one match at a time. getMatchPreview fetches again when the
 * data is invalid, belongs to another match, or is older than UPDATE_DELAY seconds. Otherwise, or
 * when no request can be sent, it calls back at once, and the caller reads previewData directly.
 */
using Newtonsoft.Json.Linq;

public class MatchPreviewGetter
{
	private const int UPDATE_DELAY = 300;
	private static MatchPreviewGetter Instance;

	public bool dataValid;
	public MatchPreview previewData;
	private int lastUpdate;
	private string currMatchID;
	private EventDelegate.Callback onComplete;

	public MatchPreviewGetter()
	{
		dataValid = false;
		lastUpdate = 0;
		currMatchID = string.Empty;
		previewData = null;
		onComplete = null;
	}

	public static MatchPreviewGetter GetInstance()
	{
		if(Instance == null){
			Instance = new MatchPreviewGetter();
		}
		return Instance;
	}
	public static void Destroy()
	{
		Instance = null;
	}

	private bool isUpdateTime(string matchID)
	{
		// For example, a fetch at 2000 for the same match is reused through 2300.
		return !dataValid || !matchID.Equals(currMatchID) ||
				(lastUpdate + UPDATE_DELAY < UtilTime.GetCurrentTimestamp());
	}

	public void getMatchPreview(string matchID, EventDelegate.Callback callback)
	{
		if(isUpdateTime(matchID) && ActionRequest.GetInstance().isRequestDataReady()){
			// currMatchID changes before the reply arrives, so a failed reply still records this
			// match as current.
			currMatchID = matchID;
			onComplete = callback;
            ClubRequestHandler.GetPreMatchData(matchID, getMatchPreviewCallback);
		} else if(callback != null) {
			callback();
		}
	}

    private void getMatchPreviewCallback(string type, JObject data)
    {
        JToken error = null;
		// On this error only dataValid changes. previewData and lastUpdate keep the previous
		// preview, and the next call fetches again.
		if(data.TryGetValue("error", out error) && error != null && error.ToString().Equals("#7015")){
			//Match data just expired
			dataValid = false;
		} else {
			dataValid = true;
			previewData = data.ToObject<MatchPreview>();
			lastUpdate = UtilTime.GetCurrentTimestamp();
		}

		if(onComplete != null){
			onComplete();
			onComplete = null;
		}
    }
}
