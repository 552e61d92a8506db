/*
 * Shows up to three competition slots for the user's club under a season label. refresh shows a
 * loading view and asks CompFixtureGetter for data; its callback swaps back to the content and
 * fills the slots from getClubComp. Each filled slot keeps its key in groupIds so viewFixtures can
 * open the fixtures behind the pressed button.
 */
using UnityEngine;
using System.Collections.Generic;

public class CompMenuMain : MonoBehaviour {

	public CompetitionScreen screen;

	public UILabel labelSeason;
	public UISprite[] spriteBG;
	public UISprite[] spriteFG;
	public UILabel[] labelName;
	public UILabel[] labelStanding;
	public UtilUITextureSwitcher[] textureLogo;
	public List<UIButton> buttonBlock;

	public GameObject baseContent;
	public GameObject loadingContent;

	private string[] groupIds;

	CompFixtureGetter compFixtureGetter;

	void Awake()
	{
		// One key per slot, matched to buttonBlock by position.
		groupIds = new string[3];
		compFixtureGetter = CompFixtureGetter.GetInstance ();
	}

	void OnEnable()
	{
		refresh ();
	}

	private void refresh()
	{
		baseContent.SetActive (false);
		loadingContent.SetActive (true);
		compFixtureGetter.getCompFixtures (null, syncCompFixtures);
	}

	private void syncCompFixtures(int lastUpdate)
	{
		baseContent.SetActive (true);
		loadingContent.SetActive (false);
		updateView ();
	}

	private string getSeasonString(string seasonID)
	{
		return string.Format (Localization.Get("1201 Competition - Season"), UtilTextFormat.GetSeasonString (seasonID));
	}

	private void updateView()
	{
		//season label
		UserSelf userSelf = UserSelf.GetInstance ();
		UtilColor uColor = UtilColor.GetInstance ();
		string labelSeasonStr;
		// Without a club ID the label shows the no-competition text instead of a season.
		if (string.IsNullOrEmpty (userSelf.clubDetails.clubID)) {
			labelSeasonStr = Localization.Get("1201 Competition - None");
		} else {
			labelSeasonStr = getSeasonString(userSelf.clubData.seasonID);
		}
		labelSeason.text = labelSeasonStr;

		string compWinner = Localization.Get ("CompRound Winner");

		Dictionary<string, BaseCompetitionData> clubComp = compFixtureGetter.getClubComp();
		int loop = 0;
		foreach (KeyValuePair<string, BaseCompetitionData> comp in clubComp) {
			groupIds [loop] = comp.Key;
			labelName [loop].text = comp.Value.name;
			textureLogo [loop].loadTexture (UtilMatch.GetCompLogo (comp.Value.compID));
			labelStanding [loop].color = UtilColor.GetInstance ().colorParticipate;
			// Leagues and amateur competitions show the club's place; cups show the winner text
			// when the state equals it, otherwise the localized state, using the out format and
			// colour when eliminated.
			switch (comp.Value.compType) {
			case "LEAGUE":
			case "AMATEUR":
				labelStanding[loop].text = getPosition (comp.Value.rank);
				break;
			case "CUP":
				if (comp.Value.clubState.state.Equals (compWinner)) {
					labelStanding [loop].text = Localization.Get ("CompRound Winner");
				} else {
					string state = Localization.Get (comp.Value.clubState.state);
					if (comp.Value.clubState.eliminated) {
						labelStanding[loop].text = string.Format (Localization.Get ("1201 Position - Out"), state);
						labelStanding[loop].color = UtilColor.GetInstance().colorOut;
					} else {
						labelStanding[loop].text = state;
					}
				}
				break;
			}
			spriteBG [loop].color = uColor.compBGRegular;
			spriteFG [loop].color = uColor.compFGRegular;
			buttonBlock [loop].isEnabled = true;
			loop++;
		}
		// Slots left over up to three are cleared and their buttons disabled.
		for(; loop < 3; loop++) {
			labelStanding [loop].text = Localization.Get ("1201 Position - None");
			labelName [loop].text = string.Empty;
			textureLogo [loop].loadTexture ("logo_comp_empty");
			spriteBG [loop].color = uColor.compBGEmpty;
			spriteFG [loop].color = uColor.compFGEmpty;
			buttonBlock [loop].isEnabled = false;
		}
	}

	//Convert
	private string getPosition(int rank)
	{
		// rank is zero-based, so rank 0 gives 1 with its suffix.
		return UtilTextFormat.GetNumberWithSuffix (rank+1);
	}

	//action
	//----------------
	public void viewFixtures()
	{
		// The pressed button's index in buttonBlock selects the key stored for that slot.
		int index = buttonBlock.IndexOf (UIButton.current);
		if (index != -1) {
			UIButton.current = null;
			string groupId = groupIds [index];
			Debug.Log ("Open Competition Fixtures: " + groupId);
			screen.viewFixture (groupId);
		}
	}
}
