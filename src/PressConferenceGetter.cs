/*
 * Holds press-conference data for the match in matchID and refreshes it through the request layer.
 * updatePressConferenceData sends only when a match is set and ActionRequest accepts requests; the
 * reply is stored with the time it arrived, and the caller's callback fires once. nextUpdateTime
 * adds UPDATE_DELAY to that time.
 */
using UnityEngine;

using Newtonsoft.Json.Linq;

public class PressConferenceGetter
{
    public const int UPDATE_DELAY = 900;

    private static PressConferenceGetter Instance;

    public string matchID;

    public BaseCompetitionData.PressConference dataPressConf;

    private int lastUpdate;

    private EventDelegate.Callback		onGetterCallback;

    public PressConferenceGetter ()
    {
        matchID = string.Empty;

		this.dataPressConf = new BaseCompetitionData.PressConference ();

        this.lastUpdate = 0;

        this.onGetterCallback = null;
    }

    public static PressConferenceGetter GetInstance()
    {
        if (Instance == null)		{ Instance = new PressConferenceGetter (); }
        return Instance;
    }

    public static void Destroy()
    {
        Instance = null;
    }

    public int nextUpdateTime()
    {
        return this.lastUpdate + UPDATE_DELAY;
    }
	
	public void updatePressConferenceData (EventDelegate.Callback callback)
	{
        // With no match, or while the request layer is busy, nothing is sent and the callback is
        // never called.
        if (string.IsNullOrEmpty(this.matchID)) { return; }

        if (ActionRequest.GetInstance().isRequestDataReady())
        {
            this.onGetterCallback = callback;

            CompetitionRequestHandler.GetInterviewData(this.matchID, this.onGetDataComplete);
        }
	}

    private void onGetDataComplete(string type, JObject content)
    {
        this.syncDataPressConference(content["interviewdata"]);

        if (this.onGetterCallback != null)
        {
            this.onGetterCallback();

            // Cleared after one call, so the callback runs once per update.
            this.onGetterCallback = null;
        }
    }

    public void syncDataPressConference (JToken interviewData)
	{
		// Stamps the sync time that nextUpdateTime counts from.
		this.lastUpdate = UtilTime.GetCurrentTimestamp ();

		this.dataPressConf = interviewData.ToObject<BaseCompetitionData.PressConference> ();
	}
}
