/*
 * Builds payloads for two analytics events and queues them with ActionRequest.addAction under a
 * fixed action name. The watch-match event also runs one full quest check (track, filter, collect
 * IDs, apply) before it queues.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class AnalyticsRequestHandler
{
	private class TrackCutsceneReadTimeRequest : ActionRequest.ActData
	{
		public string	cutsceneid;
		public float	readtime;
		public bool		skipped;
	}
	public static void	TrackCutsceneReadTime( string cutsceneID, float timeRead, bool isSkipped )
	{
		TrackCutsceneReadTimeRequest cReq = new TrackCutsceneReadTimeRequest ();
		cReq.cutsceneid = cutsceneID;
		cReq.readtime = timeRead;
		cReq.skipped = isSkipped;
		ActionRequest.GetInstance().addAction( "analytics.trackcutscenereadtime", cReq);
	}

	private class TrackWatchMatchStandardRequest : ActionRequest.QuestActData
	{
		public bool firstwatch;
		public bool firstclubwatch;
		public bool toggleanimationoff;
		public bool togglespeed;
		public bool skipwatch;
	}
	public static void TrackWatchMatchStandard( bool isFirstWatch, bool isFirstClubWatch, bool toggleAnimationOff, bool toggleSpeed, bool skipWatch )
	{
		TrackWatchMatchStandardRequest watchReq		=	new TrackWatchMatchStandardRequest ();
		watchReq.firstwatch		=	isFirstWatch;
		watchReq.firstclubwatch	=	isFirstClubWatch;
		watchReq.toggleanimationoff = toggleAnimationOff;
		watchReq.togglespeed = toggleSpeed;
		watchReq.skipwatch = skipWatch;
		
		// check quest
		QuestChecker.Track("analytics.trackwatchmatchstandard");
		// Track must run before Filter. A false firstclubwatch makes QuestRoutine drop
		// WATCHCLUBMATCH, so only first club watches advance that routine.
		QuestChecker.Filter("firstclubwatch", isFirstClubWatch);
		// The quest IDs are read before Apply because Apply clears QuestBase's tracking list. Read
		// afterwards, GetTrackedQuests would return an empty list.
		watchReq.trackquest = QuestBase.GetTrackedQuests();
		QuestChecker.Apply();
		
		// add action
		ActionRequest.GetInstance().addAction("analytics.trackwatchmatchstandard", watchReq);
	}

}
