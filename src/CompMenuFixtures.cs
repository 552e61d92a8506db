/*
 * Lists the selected competition's fixtures in time order as pooled toggle rows showing status,
 * score, club names, logos and kick-off time. OnEnable clears the selection and redraws; toggle
 * then enables the footer action only for a selected fixture whose live value is 0 or above, and
 * watchMatch opens the match of the selected row. Row i maps to fixtures[i], which holds because
 * refresh sorts the shared list before laying rows out.
 */
using UnityEngine;
using System.Collections.Generic;

public class CompMenuFixtures : MonoBehaviour
{
	public CompetitionScreen screen;

	public Transform		fixtureContainer;
	public List<GameObject>	fixturesBlock;

	[HideInInspector]
	public bool holdRefresh = false;
	/// <summary>
	/// Suppresses toggle while rows are changed from code.
	/// </summary>
	private bool holdToggle = false;

	private void OnEnable()
	{
		GetComponent<SubMenuItem>().subMenuName = screen.compName;
		holdRefresh = false;
		holdToggle = false;
		// Clearing the selection ends by running toggle, which disables the footer action.
		releaseToggle ();
		refresh ();
	}

	//main toggle event
	public void toggle()
	{
		// With no row selected, or a fixture whose live value is -1, the footer action is
		// disabled.
		if (!holdToggle) {
			for (int i = 0; i < fixturesBlock.Count; i++) {
				if (fixturesBlock [i].GetComponent<UIToggle> ().value) {
					if (screen.getSelectedCompData ().fixtures [i].live >= 0) {
						screen.footer.enableAction ();
					} else {
						screen.footer.disableAction ();
					}
					return;
				}
			}
			screen.footer.disableAction ();
		}
	}

	//watch match action start
	public void watchMatch()
	{
		int index = getIndex ();
		BaseCompetitionData.FixturesData fixture = screen.getSelectedCompData ().fixtures [index];
		// The last argument is true only when live equals 1.
		MatchController.SetUpMatch (UserSelf.GetInstance ().userID, fixture.hashID, fixture.live == 1);
		ChangeScene.Go ("1012 Match Screen");
	}

	private int getIndex()
	{
		for (int i = 0; i < fixturesBlock.Count; i++) {
			if (fixturesBlock [i].GetComponent<UIToggle> ().value) {
				return i;
			}
		}
		return -1;
	}

	public string getCompType()
	{
		BaseCompetitionData compData = screen.getSelectedCompData ();
		return compData.compType;
	}

	private void releaseToggle()
	{
		holdToggle = true;
		for (int i = 0; i < fixturesBlock.Count; i++) {
			// optionCanBeNone is lifted per toggle so it can be switched off, then restored so the
			// user cannot clear it.
			fixturesBlock [i].GetComponent<UIToggle> ().optionCanBeNone = true;
			fixturesBlock [i].GetComponent<UIToggle> ().value = false;
			fixturesBlock [i].GetComponent<UIToggle> ().optionCanBeNone = false;
		}
		holdToggle = false;
		toggle ();
	}

	private void refresh()
	{
		screen.setCompPrize ();

		BaseCompetitionData compData = screen.getSelectedCompData ();
		holdToggle = true;
		int loop = fixturesBlock.Count;
		// Grows the row pool by cloning the first row until there is one per fixture; rows are
		// placed 50 units apart.
		for (; loop < compData.fixtures.Count; loop++) {
			GameObject fixture = (GameObject)Instantiate (fixturesBlock [0]);
			fixture.transform.parent = fixtureContainer;
			fixture.transform.localScale = Vector3.one;
			fixturesBlock.Add (fixture);
		}

		UtilColor uColor = UtilColor.GetInstance ();
		string selfId = UserSelf.GetInstance ().clubDetails.clubID;

		loop = 0;
		// Sorts the shared fixtures list in place, which keeps the row index equal to the fixture
		// index used by toggle and watchMatch.
		compData.fixtures.Sort ((a, b) => {
			return a.timestamp.CompareTo(b.timestamp);
		});
		foreach (BaseCompetitionData.FixturesData f in compData.fixtures) {
			fixturesBlock [loop].transform.localPosition = new Vector3 (0, loop * -50, 0);

			string strStatus = string.Empty;
			Color colorStatus = Color.white;
			string strScore = string.Empty;
			switch (f.live) {
			// A fixture not yet played shows no status before kick-off, Prepare for
			// postponePrepare seconds after it, then Delayed. Example with a 600 second window:
			// 300 seconds past kick-off shows Prepare, 900 shows Delayed.
			case -1:
				int curr = UtilTime.GetCurrentTimestamp ();
				if (curr > f.timestamp) {
					int postponePrepareDuration = SystemConfig.GetInstance().config.confPreMatch.postponePrepare;
					if (curr < f.timestamp + postponePrepareDuration) {
						strStatus = Localization.Get ("1101 Fixture - Label Prepare");
						colorStatus = uColor.colorPrepare;
					} else {
						strStatus = Localization.Get ("1101 Fixture - Label Delayed");
						colorStatus = uColor.colorDelayed;
					}
				}
				strScore = Localization.Get ("1101 Fixture - Label VS");
				break;
			case BaseCompetitionData.CODE_LIVE:
				strStatus = Localization.Get ("1101 Fixture - Label Live");
				colorStatus = uColor.colorLive;
				strScore = Localization.Get ("1101 Fixture - Label VS");
				break;
			case 1:
				strStatus = Localization.Get ("1101 Fixture - Label Ended");
				colorStatus = uColor.colorEnded;
				strScore = string.Format (Localization.Get ("0000 General - Score"), f.scoreHome, f.scoreAway);
				break;
			}

			fixturesBlock [loop].transform.Find ("Content").Find ("Label Status").GetComponent<UILabel>().text = strStatus;
			fixturesBlock [loop].transform.Find ("Content").Find ("Label Status").GetComponent<UILabel>().color = colorStatus;

			fixturesBlock [loop].transform.Find ("Content").Find ("Label Skor Club").GetComponent<UILabel>().text = strScore;

			//club home
			fixturesBlock [loop].transform.Find ("Content").Find ("Label Name Club 1").GetComponent<UILabel>().text = compData.clubName [f.clubHome];
			//club away
			fixturesBlock [loop].transform.Find ("Content").Find ("Label Name Club 2").GetComponent<UILabel>().text = compData.clubName [f.clubAway];

			//color player
			if (f.clubHome.Equals (selfId)) {
				fixturesBlock [loop].transform.Find ("Content").Find ("Label Name Club 1").GetComponent<UILabel>().color = uColor.colorClubSelf;
			} else {
				fixturesBlock [loop].transform.Find ("Content").Find ("Label Name Club 1").GetComponent<UILabel> ().color = Color.white;
			}
			if (f.clubAway.Equals (selfId)) {
				fixturesBlock [loop].transform.Find ("Content").Find ("Label Name Club 2").GetComponent<UILabel>().color = uColor.colorClubSelf;
			} else {
				fixturesBlock [loop].transform.Find ("Content").Find ("Label Name Club 2").GetComponent<UILabel> ().color = Color.white;
			}

			//logo club
			fixturesBlock [loop].transform.Find ("Content").Find ("Texture Logo Club 1").GetComponent<UtilUITextureSwitcher>().loadTexture ("logo_" + f.clubHome);
			fixturesBlock [loop].transform.Find ("Content").Find ("Texture Logo Club 2").GetComponent<UtilUITextureSwitcher>().loadTexture ("logo_" + f.clubAway);
			fixturesBlock [loop].transform.Find ("Content").Find ("Label Time").GetComponent<UILabel>().text = UtilTime.GetFormattedLocalTime (f.timestamp, UtilTime.TimeFormat.HOURMINUTE);
			fixturesBlock [loop].SetActive (true);
			loop++;
		}

		//reset pos
		for (; loop < fixturesBlock.Count; loop++) {
			fixturesBlock [loop].SetActive (false);
		}
		fixtureContainer.parent.GetComponent<UIScrollView> ().ResetPosition ();

		holdToggle = false;
	}
}
