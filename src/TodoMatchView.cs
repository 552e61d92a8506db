/*
 * A to-do entry for one of today's club fixtures. initialize picks the status text, colour and
 * icon from the match hour and whether the match is delayed, and records whether the entry may
 * open the match viewer. go then opens either the match or the club screen. The entry counts as
 * completed once the fixture's hash is marked watched in persisted data.
 */
using UnityEngine;

public class TodoMatchView : TodoType
{
	private string hashID;
	private int live;

	private bool showMatch;
	private bool matchWatched;

	public void initialize(BaseCompetitionData.ClubFixturesData fixtureData, int liveHour, System.DateTime timeData, System.DateTime current)
	{
		hashID = fixtureData.hashID;
		live = fixtureData.live;

		int time = UtilTime.GetCurrentTimestamp();
		int matchStartsAt = liveHour;
		int matchEndsAt = liveHour + 1;

		matchWatched = UserPersistence.GetInstance().matches.isMatchWatched(hashID);

		showMatch = false;

		// Construct todo content
		string timeString = string.Format("{0:00}:00 - {1:00}:00", matchStartsAt, matchEndsAt);
		string statusString = string.Empty;
		string iconName = "todolist_icon_watchmatch_01";
		int colorIndex = 0;
		enableHotLink = true;
		// Cases are tried in order. Before the match hour the match is upcoming with a countdown.
		// Next, a negative live value marks it delayed, even after its hour has passed. One hour
		// or more later it has ended and can be replayed. Otherwise it is live now.
		if (current.Hour < timeData.Hour)
		{
			colorIndex = TodoContent.COLOR_WHITE;
			statusString = string.Format(Localization.Get("0000 ToDo - Match Live Next"), UtilTime.GetFormattedTimeLeft(fixtureData.timestamp - time, UtilTime.TimeFormat.HOURMINUTE));
		}
		else if (fixtureData.live < 0)
		{
			colorIndex = TodoContent.COLOR_GRAY;
			statusString = Localization.Get("0000 ToDo - Match Live Delayed");
			//Hack for displaying the delayed text
			enableHotLink = false;		
		}
		else if (current.Hour >= timeData.Hour + 1)
		{
			colorIndex = TodoContent.COLOR_GRAY;
			statusString = Localization.Get("0000 ToDo - Match Live End");
			showMatch = true;
			iconName = "todolist_icon_spesialquest_01";
		}
		else
		{
			colorIndex = TodoContent.COLOR_GREEN;
			statusString = Localization.Get("0000 ToDo - Match Live Start");
			showMatch = true;
		}
		string locationString = ClubFixtureGetter.GetInstance().getCompFullname()[fixtureData.compID];
		string opponentID = string.Empty;
		// The opponent is whichever side isn't the player's club.
		if (fixtureData.clubHome.Equals(UserSelf.GetInstance().clubDetails.clubID))
		{
			opponentID = fixtureData.clubAway;
		}
		else
		{
			opponentID = fixtureData.clubHome;
		}
		string opponentClubName = ClubFixtureGetter.GetInstance().getClubName()[opponentID];
		string title = string.Format(Localization.Get("0000 ToDo - Match Live Title"), opponentClubName);

		// set content
		content = GetComponent<TodoContent>();
		TodoContent.State contentState = (!matchWatched) ? TodoContent.State.Ongoing : TodoContent.State.Success;
		content.setContent(iconName, locationString, title, timeString, statusString, colorIndex, contentState);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public override bool go()
	{
		if (showMatch)
		{
			MatchController.SetUpMatch(UserSelf.GetInstance().userID, hashID, live == 1);
			ChangeScene.Go("1012 Match Screen");
		}
		else
		{
			ClubScreen.SubmenuNext = 0;
			ChangeScene.Go("1101 Club Screen");
		}
		return true;
	}

	public override bool isCompleted()
	{
		return matchWatched;
	}
}
