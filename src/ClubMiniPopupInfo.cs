/*
 * Fills the club summary panel of the mini popup each time it is enabled. It reads the popup's
 * current club and writes the logo, names, fame, member count against the configured maximum and
 * the all-time record. It then passes the season's competitions to the progression slots. If the
 * popup has no club, the labels keep their previous text.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClubMiniPopupInfo : MonoBehaviour {

	public ClubMiniPopup popup;
	public UtilUITextureSwitcher logoTexture;
	public UILabel nameLabel;
	public UILabel compNameLabel;
	public UILabel fameLabel;
	public UILabel memberLabel;
	public UILabel recMatchLabel;
	public UILabel recWinLabel;
	public UILabel recDrawLabel;
	public UILabel recLoseLabel;
	public UILabel recGoalLabel;
	public UILabel recConcdLabel;
	public UILabel recGDiffLabel;
	public UILabel seasonLabel;
	public List<ClubItemProgression> seasonProgression;

	void OnEnable() {
		refresh();
	}

	public void refresh() {
		BaseClubData clubData = popup.getClub();
		if (clubData == null) {
			return;
		}
		BaseSystemConfig configData = SystemConfig.GetInstance().config;

		BaseClubData.ClubHistory history = clubData.historyAll;

		logoTexture.loadTexture("logo_" + clubData.clubID);
		nameLabel.text = clubData.name;
		compNameLabel.text = clubData.compFullname;
		fameLabel.text = UtilTextFormat.FormatNumber(clubData.totalRep);
		memberLabel.text = string.Format(Localization.Get("0000 General - Value Limit"), clubData.numMembers, configData.confProClubs.maxMembers);
		
		recMatchLabel.text = UtilTextFormat.FormatNumber(history.play);
		recWinLabel.text = UtilTextFormat.FormatNumber(history.win);
		recDrawLabel.text = UtilTextFormat.FormatNumber(history.draw);
		recLoseLabel.text = UtilTextFormat.FormatNumber(history.lose);
		recGoalLabel.text = UtilTextFormat.FormatNumber(history.goal);
		recConcdLabel.text = UtilTextFormat.FormatNumber(history.conceded);
		// Goal difference is derived rather than stored: 12 goals with 15 conceded show -3.
		recGDiffLabel.text = UtilTextFormat.FormatNumber(history.goal - history.conceded);

		seasonLabel.text = UtilTextFormat.GetSeasonString(clubData.seasonID);
		int numCompetitions = clubData.competitions.Count;
		// Slots are filled in competition order and spare slots get null; competitions beyond the
		// slot count are not shown.
		for (int i = 0; i < seasonProgression.Count; i++) {
			if (i < numCompetitions) {
				seasonProgression[i].setProgression(clubData.competitions[i]);
			} else {
				seasonProgression[i].setProgression(null);
			}
			seasonProgression[i].refresh();
		}
	}
}
