/*
 * Pre-match preview of the club's next fixture, chosen with SetMatch before the scene loads. On
 * start it asks MatchPreviewGetter for the preview and shows the match (clubs, competition, kick-off
 * time), the win bonus, the probable formation and the top players of both clubs, and the
 * opponent's member count. A preview the server no longer has (the match started) shows the failed
 * popup and goes back.
 */
using System.Collections.Generic;
using UnityEngine;

public class PreviewScreen : MonoBehaviour
{
	/// <summary>
	/// Set by SetMatch before the scene loads and kept across the scene change because it is
	/// static; Reset clears it.
	/// </summary>
	private static BaseCompetitionData.ClubFixturesData NextMatch;

	public UILabel labelMatchName;
	public UILabel labelCompetition;
	public UILabel labelTime;
	public UtilUITextureSwitcher logoCompetition;
	public UtilUITextureSwitcher logoClubHome;
	public UtilUITextureSwitcher logoClubAway;

	public Transform containerReward;

	public UILabel labelFormationSelf;
	public UILabel labelFormationOpponent;
	public UILabel labelMembersOpponent;
	public UILabel[] labelTopSelf;
	public UILabel[] labelTopOpponent;

	public static void SetMatch(BaseCompetitionData.ClubFixturesData match)
	{
		NextMatch = match;
	}

	public static void Reset()
	{
		NextMatch = null;
	}

	void Start()
	{
		// With no match chosen, the screen leaves at once without asking for a preview.
		if (NextMatch == null)
		{
			goBack();
			return;
		}
		MatchPreviewGetter.GetInstance().getMatchPreview(NextMatch.matchID, onPreviewLoaded);
	}

	private void onPreviewLoaded()
	{
		MatchPreviewGetter getter = MatchPreviewGetter.GetInstance();
		// Both the valid flag and the data are required. The popup's OK calls goBack.
		if (!getter.dataValid || getter.previewData == null)
		{
			GeneralPopup.ShowErrorLocalize(ConstLocalization.PREVIEW_FAILED_TITLE, ConstLocalization.PREVIEW_FAILED_INFO,
				ConstLocalization.CONFIRM_OK, goBack);
			return;
		}
		showPreview(getter.previewData);
	}

	private void showPreview(MatchPreview preview)
	{
		ClubFixtureGetter fixtureGetter = ClubFixtureGetter.GetInstance();
		BaseUser.UserClubDetail selfClub = UserSelf.GetInstance().clubDetails;
		MatchPreview.PreviewCompData comp = preview.compdata;

		// The own club's name comes from the user's club details, and the other club's name from
		// ClubFixtureGetter.
		string nameHome = comp.clubHome == selfClub.clubID ? selfClub.name : fixtureGetter.getClubName(comp.clubHome);
		string nameAway = comp.clubAway == selfClub.clubID ? selfClub.name : fixtureGetter.getClubName(comp.clubAway);

		labelMatchName.text = string.Format(Localization.Get(ConstLocalization.PREVIEW_MATCHNAME), nameHome, nameAway);
		labelCompetition.text = comp.compName;
		labelTime.text = UtilTime.GetFormattedLocalTime(comp.matchTime, UtilTime.TimeFormat.FULL);
		logoCompetition.loadTexture(UtilMatch.GetCompLogo(comp.compID));
		logoClubHome.loadTexture("logo_" + comp.clubHome);
		logoClubAway.loadTexture("logo_" + comp.clubAway);

		// With no win bonus, the reward container is left empty.
		if (preview.winbonus != null)
		{
			UtilReward.SetMultiReward(preview.winbonus, containerReward);
		}

		labelFormationSelf.text = getFormation(preview.probable);
		labelFormationOpponent.text = getFormation(preview.vsprobable);

		if (preview.vsclubdata != null)
		{
			labelMembersOpponent.text = string.Format(Localization.Get(ConstLocalization.PREVIEW_MEMBERS), preview.vsclubdata.numMembers);
		}
		else
		{
			labelMembersOpponent.text = Localization.Get(ConstLocalization.PREVIEW_NONE);
		}

		showTopPlayers(preview.topplayer, labelTopSelf);
		showTopPlayers(preview.vstopplayer, labelTopOpponent);
	}

	private string getFormation(BaseFormationProbable probable)
	{
		// A missing probable lineup or an empty formation reads as "none".
		if (probable == null || string.IsNullOrEmpty(probable.formation))
		{
			return Localization.Get(ConstLocalization.PREVIEW_NONE);
		}
		return probable.formation;
	}

	// one label per category, in category order; labels without a player read "none"
	private void showTopPlayers(Dictionary<string, MatchPreview.BaseTopData> topPlayers, UILabel[] labels)
	{
		List<string> categories = new List<string>();
		if (topPlayers != null)
		{
			// Dictionary order is not fixed, so the keys are sorted to keep each category on the
			// same label.
			categories.AddRange(topPlayers.Keys);
			categories.Sort();
		}

		for (int i = 0; i < labels.Length; i++)
		{
			// For example, with three labels and two categories the third label gets null and
			// reads "none"; categories beyond the number of labels are not shown.
			MatchPreview.BaseTopData top = i < categories.Count ? topPlayers[categories[i]] : null;
			if (top == null || string.IsNullOrEmpty(top.userID))
			{
				labels[i].text = Localization.Get(ConstLocalization.PREVIEW_NONE);
			}
			else
			{
				// The short name is built from the first character of the first name and the full
				// last name.
				labels[i].text = string.Format(Localization.Get("0000 General - Short Name"), top.nameFirst[0], top.nameLast);
			}
		}
	}

	public void goBack()
	{
		// When there is no previous scene to return to, the screen goes home instead.
		if (!SceneManager.GetInstance().gotoPreviousScene())
		{
			ChangeScene.Go(ConstScene.HOME);
		}
	}
}
