/*
 * Shows the club's probable lineup for its next match. adjustContent, which runs on enable,
 * compares the next match with the probable formation from ClubHubGetter. If there is no next
 * match or the formation belongs to another match, it hides the jerseys and clears their press
 * handlers. Otherwise it fills in the competition, opponent, kickoff time and formation text, and
 * places each jersey at its formation position. Pressing a jersey shows a tooltip for the member
 * in that slot; releasing hides it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClubMenuFormation : MonoBehaviour {

	public ClubScreen screen;

	public GameObject blockNoMatch;
	public GameObject blockLineup;

	public UILabel compLabel;
	public UILabel oppClubLabel;
	public UILabel timeLabel;

	public UILabel formationLabel;
	public UILabel formCountLabel;
	public UILabel updateLabel;
	public List<ClubItemJersey> jerseyList;
	public ClubPopupTooltip tooltip;

	private List<UIEventTrigger> jerseyEventList;

	private UserSelf user;
	private ClubHubGetter hubGetter;
	private ClubFixtureGetter fixtureGetter;
	private bool isInit = false;

	void Awake(){
		user = UserSelf.GetInstance ();
		hubGetter = ClubHubGetter.GetInstance ();
		fixtureGetter = ClubFixtureGetter.GetInstance ();

		jerseyEventList = new List<UIEventTrigger> ();
		for (int a = 0; a < jerseyList.Count; a++) {
			// jerseyEventList keeps the same order as jerseyList, so index a refers to the same
			// jersey in both lists.
			jerseyEventList.Add (jerseyList [a].gameObject.AddComponent<UIEventTrigger> ());
		}

		isInit = true;
	}

	void OnEnable(){
		refresh ();
	}

	private void refresh(){
		adjustContent ();
	}

	private void adjustContent(){
		if (!isInit)
			return;

		BaseCompetitionData.ClubFixturesData nextMatch = user.getNextMatch ();
		BaseClubData club = user.clubData;
		BaseFormationProbable formData = hubGetter.getClubProbable ();

		// formData is read whenever a next match with a match id exists, so getClubProbable must
		// return an object in that case.
		if (nextMatch == null || string.IsNullOrEmpty(nextMatch.matchID) || !nextMatch.matchID.Equals (formData.matchID)) {
			blockNoMatch.SetActive (true);
			blockLineup.SetActive (false);
			updateLabel.text = string.Empty;

			for (int a = 0; a < jerseyList.Count; a++) {
				ClubItemJersey jersey = jerseyList [a];
				jersey.enabled = true;
				jersey.hideJersey ();

				UIEventTrigger trigger = jerseyEventList [a];
				trigger.onPress.Clear ();
				trigger.onRelease.Clear ();
			}
			
		} else {
			blockNoMatch.SetActive (false);
			blockLineup.SetActive (true);

			Dictionary<string, string> clubName = fixtureGetter.getClubName ();
			Dictionary<string, string> fullNames = fixtureGetter.getCompFullname ();

			string formation = formData.formation;
			string oppID = club.clubID == nextMatch.clubHome ? nextMatch.clubAway : nextMatch.clubHome;
			// The opponent and competition ids must be present in the getter's maps, because the
			// indexers throw KeyNotFoundException for a missing key.
			string oppName = clubName [oppID];

			compLabel.text = fullNames [nextMatch.compID];
			oppClubLabel.text = oppName;
			timeLabel.text = UtilTime.GetFormattedLocalTime (nextMatch.timestamp, UtilTime.TimeFormat.FULL);
			formationLabel.text = formation;
			formCountLabel.text = string.Format (Localization.Get ("1101 Formation - Suggest Formation"), formData.formationCount);
			updateLabel.text = string.Format (Localization.Get ("1101 Formation - Suggest Update"), UtilTime.GetFormattedLocalTime (formData.cacheTime, UtilTime.TimeFormat.HOURMINUTE));

			Vector3[] formationPosition = UtilMatch.GetFormationPosition (formation);
			string[] formationRoles = UtilMatch.GetRoleStrings (formation);

			for (int a = 0; a < jerseyList.Count; a++) {
				ClubItemJersey jersey = jerseyList [a];
				// lineup and formationRoles need at least as many entries as jerseyList. An empty
				// id leaves shirt number 0.
				string userID = formData.lineup [a];
				int shirtNumber = 0;
				if (!string.IsNullOrEmpty (userID)) {
					shirtNumber = club.shirtNumbers [userID];
				}

				if (a < formationPosition.Length) {
					jersey.transform.localPosition = formationPosition [a];
				}

				BaseClubData.ClubJerseyColor jc;
				// Slots 0 and 11 wear the away colours; every other slot wears the home colours.
				if (a == 0 || a == 11) {
					jc = club.jerseyColors.away;
				} else {
					jc = club.jerseyColors.home;
				}
				jersey.setJerseyData (ClubItemJersey.JERSEY_TYPE.FORMATION, formationRoles [a], 
					jc.shirts, jc.number, shirtNumber, false, false);
				jersey.refresh ();
				
				UIEventTrigger trigger = jerseyEventList [a];
				EventDelegate.Set (trigger.onPress, onJerseyPress);
				EventDelegate.Set (trigger.onRelease, onJerseyRelease);

			}
		}
	}

	private void onJerseyPress(){
		
		ClubItemJersey jersey = UIEventTrigger.current.GetComponent<ClubItemJersey> ();
		// The pressed jersey's position in jerseyList is its lineup slot, so the upgrade count,
		// member and shirt number all come from the same index. An empty slot shows no tooltip.
		int index = jerseyList.IndexOf (jersey);

		BaseFormationProbable formData = hubGetter.getClubProbable ();
		string userID = formData.lineup[index];
		if (!string.IsNullOrEmpty (userID)) {
			int upgrades = formData.lineupCount [index];

			BaseClubData club = user.clubData;
			BaseUser member = club.memberData [userID];
			int num = club.shirtNumbers [userID];
			tooltip.show (member, num, upgrades);
		}
	}

	private void onJerseyRelease(){
		tooltip.hide ();
	}
}
