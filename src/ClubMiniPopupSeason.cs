/*
 * Shows a club's current-season record and one stats row per member, and lets the player cycle
 * through twelve sort orders. refresh rebuilds the rows with adjustInfo and then binds each row to
 * a member with adjustSeasonStats. sortItem advances the sort index, sorts the club's members
 * through UtilClub and rebinds the existing rows without rebuilding them. Rows are bound by
 * position, so row i shows clubData.members[i] in the order that list has at binding time.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClubMiniPopupSeason : MonoBehaviour {

	/// <summary>
	/// Vertical spacing between stat rows; row i sits at y = -50 * i, so the fourth row (i = 3) is
	/// at -150.
	/// </summary>
	private const int ITEM_HEIGHT = 50;

	public ClubMiniPopup popup;
	public UILabel sortLabel;
	public UILabel seasonLabel;
	public UILabel recMatchLabel;
	public UILabel recWinLabel;
	public UILabel recDrawLabel;
	public UILabel recLoseLabel;
	public UILabel recGoalLabel;
	public UILabel recConcdLabel;
	public UILabel recGdiffLabel;
	public Transform playerStatsContainer;

	private List<ClubItemPlayerStats> playerStats;
	/// <summary>
	/// Sort mode from 0 to 11, matching the cases in adjustSort; sortItem wraps it.
	/// </summary>
	private int currSortIndex;
	/// <summary>
	/// Set in Awake; before that, every adjust method returns without touching the rows.
	/// </summary>
	private bool isInit;

	void Awake() {
		playerStats = new List<ClubItemPlayerStats>();
		isInit = true;
	}

	void OnEnable() {
		refresh();
	}

	private void adjustSort() {
		if (!isInit) {
			return;
		}
		BaseClubData clubData = popup.getClub();
		if (clubData == null) {
			return;
		}

		// Each case sets the label and sorts the club's member data; an index outside 0 to 11
		// changes nothing.
		switch (currSortIndex) {
		case 0:
			sortLabel.text = Localization.Get("1101 Sort - Player Name");
			UtilClub.SortClubMember(clubData, UtilClub.TYPE_SORT.PLAYER_NAME);
			break;
		case 1:
			sortLabel.text = Localization.Get("1101 Sort - Rec Pos");
			UtilClub.SortClubMember(clubData, UtilClub.TYPE_SORT.REC_POS);
			break;
		case 2:
			sortLabel.text = Localization.Get("1101 Sort - Appearances");
			UtilClub.SortClubMember(clubData, UtilClub.TYPE_SORT.STAT_APPS);
			break;
		case 3:
			sortLabel.text = Localization.Get("1101 Sort - Yellow Cards");
			UtilClub.SortClubMember(clubData, UtilClub.TYPE_SORT.STAT_YCARD);
			break;
		case 4:
			sortLabel.text = Localization.Get("1101 Sort - Red Cards");
			UtilClub.SortClubMember(clubData, UtilClub.TYPE_SORT.STAT_RCARD);
			break;
		case 5:
			sortLabel.text = Localization.Get("1101 Sort - Goals");
			UtilClub.SortClubMember(clubData, UtilClub.TYPE_SORT.STAT_GOAL);
			break;
		case 6:
			sortLabel.text = Localization.Get("1101 Sort - Assists");
			UtilClub.SortClubMember(clubData, UtilClub.TYPE_SORT.STAT_ASSIST);
			break;
		case 7:
			sortLabel.text = Localization.Get("1101 Sort - Tackle");
			UtilClub.SortClubMember(clubData, UtilClub.TYPE_SORT.STAT_TACKLE);
			break;
		case 8:
			sortLabel.text = Localization.Get("1101 Sort - Save");
			UtilClub.SortClubMember(clubData, UtilClub.TYPE_SORT.STAT_SAVE);
			break;
		case 9:
			sortLabel.text = Localization.Get("1101 Sort - Clean Sheet");
			UtilClub.SortClubMember(clubData, UtilClub.TYPE_SORT.STAT_CLEANSHEET);
			break;
		case 10:
			sortLabel.text = Localization.Get("1101 Sort - MoM");
			UtilClub.SortClubMember(clubData, UtilClub.TYPE_SORT.STAT_MOM);
			break;
		case 11:
			sortLabel.text = Localization.Get("1101 Sort - Avg Ratings");
			UtilClub.SortClubMember(clubData, UtilClub.TYPE_SORT.STAT_AVGRATING);
			break;
		}
	}

	private void adjustInfo() {
		if (!isInit) {
			return;
		}
		BaseClubData clubData = popup.getClub();
		if (clubData == null) {
			return;
		}

		seasonLabel.text = UtilTextFormat.GetSeasonString(clubData.seasonID);
		recMatchLabel.text = UtilTextFormat.FormatNumber(clubData.historySeason.play);
		recWinLabel.text = UtilTextFormat.FormatNumber(clubData.historySeason.win);
		recDrawLabel.text = UtilTextFormat.FormatNumber(clubData.historySeason.draw);
		recLoseLabel.text = UtilTextFormat.FormatNumber(clubData.historySeason.lose);
		recGoalLabel.text = UtilTextFormat.FormatNumber(clubData.historySeason.goal);
		recConcdLabel.text = UtilTextFormat.FormatNumber(clubData.historySeason.conceded);
		recGdiffLabel.text = UtilTextFormat.FormatNumber(clubData.historySeason.goal - clubData.historySeason.conceded);

		// adjust player stats
		playerStats.Clear();

		// Old rows are destroyed and the list is cleared so the row count follows numMembers, even
		// if the club changed since the last refresh.
		for (int j = playerStatsContainer.childCount - 1; j >= 0; j--) {
			Destroy(playerStatsContainer.GetChild(j).gameObject);
		}
		for (int i = 0; i < clubData.numMembers; i++) {
			Vector3 newPos = new Vector3(0, i * -ITEM_HEIGHT);
			playerStats.Add(UtilGeneral.ShowPrefab("00 Prefab/Club - Block Player Stats", playerStatsContainer, newPos).GetComponent<ClubItemPlayerStats>());
			UIButton btn = playerStats[i].GetComponent<UIButton>();
			// The rows are display only here, so their buttons are turned off.
			btn.enabled = false;
		}
	}

	private void adjustSeasonStats() {
		if (!isInit) {
			return;
		}

		BaseClubData clubData = popup.getClub();
		if (clubData == null) {
			return;
		}

		// Needs adjustInfo to have built numMembers rows first. members gives the order, and
		// memberData maps each ID to that member's data.
		string uniqueId;
		for (int i = 0; i < clubData.numMembers; i++) {
			uniqueId = clubData.members[i];
			playerStats[i].setPlayerData(clubData.memberData[uniqueId]);
			playerStats[i].refresh();
		}
	}

	public void refresh() {
		adjustInfo();
		adjustSeasonStats();
	}

	/// <summary>
	/// Cycles from 0 to 11 and back to 0, so the first press from the initial 0 selects case 1. The
	/// rows are rebound, not rebuilt.
	/// </summary>
	public void sortItem() {
		currSortIndex++;
		if (currSortIndex > 11) {
			currSortIndex = 0;
		}

		adjustSort();
		adjustSeasonStats();
	}
}
