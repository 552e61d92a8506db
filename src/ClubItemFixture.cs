/*
 * Shows one row of a club's fixture list: from a fixture, the opponent's name and whether the club
 * plays at home, it draws the time, logos, venue, score and a coloured status. setFixtureData only
 * stores the data; refresh draws it, and it runs again each time the row is enabled.
 */
using UnityEngine;

public class ClubItemFixture : MonoBehaviour {

	public UILabel timeLabel;
	public UtilUITextureSwitcher compLogoTexture;
	public UtilUITextureSwitcher clubLogoTexture;
	public UILabel clubNameLabel;
	public UILabel venueLabel;
	public UILabel scoreLabel;
	public UILabel statusLabel;

	private BaseCompetitionData.ClubFixturesData mFixture;
	private string mOppName;
	private bool mIsHome;

	void OnEnable(){
		refresh ();
	}

	public void setFixtureData(BaseCompetitionData.ClubFixturesData fixture, string oppName, bool isHome){
		mFixture = fixture;
		mOppName = oppName;
		mIsHome = isHome;
	}

	public BaseCompetitionData.ClubFixturesData getFixtureData(){
		return mFixture;
	}

	public void refresh(){
		if (mFixture == null)
			return;

		UtilColor uColor = UtilColor.GetInstance ();
		// The opponent is the side the club is not on: the away club when playing at home, the
		// home club otherwise.
		string oppID = mIsHome ? mFixture.clubAway : mFixture.clubHome;

		timeLabel.text = UtilTime.GetFormattedLocalTime (mFixture.timestamp, UtilTime.TimeFormat.ALL_WITHOUT_YEAR);
		compLogoTexture.loadTexture (UtilMatch.GetCompLogo (mFixture.compID));
		clubLogoTexture.loadTexture ("logo_" + oppID);
		clubNameLabel.text = mOppName;
		venueLabel.text = Localization.Get (mIsHome ? "1101 Fixture - Label Home" : "1101 Fixture - Label Away");

		string strStatus = string.Empty;
		Color colorStatus = Color.white;
		string strScore = Localization.Get ("1101 Fixture - Label VS");
		// live selects the branch: -1 depends on the clock, CODE_LIVE shows Live, and 1 shows the
		// result; any other value leaves the status empty and the score as VS.
		switch (mFixture.live) {
		case -1:
			int curr = UtilTime.GetCurrentTimestamp ();
			// Before the kickoff timestamp no status is shown; after it, the row shows Prepare
			// within postponePrepare of kickoff and Delayed later. With kickoff 1000 and
			// postponePrepare 300, time 1200 shows Prepare and time 1400 shows Delayed.
			if (curr > mFixture.timestamp) {
				int postponePrepareDuration = SystemConfig.GetInstance ().config.confPreMatch.postponePrepare;
				if (curr < mFixture.timestamp + postponePrepareDuration) {
					strStatus = Localization.Get ("1101 Fixture - Label Prepare");
					colorStatus = uColor.colorPrepare;
				} else {
					strStatus = Localization.Get ("1101 Fixture - Label Delayed");
					colorStatus = uColor.colorDelayed;
				}
			}
			break;
		case BaseCompetitionData.CODE_LIVE:
			strStatus = Localization.Get ("1101 Fixture - Label Live");
			colorStatus = uColor.colorLive;
			break;
		case 1:
			// Goals are taken from the club's side to choose win, lose or draw, while the score
			// text always puts home first.
			int goalSelf = mIsHome ? mFixture.scoreHome : mFixture.scoreAway;
			int goalOpp = mIsHome ? mFixture.scoreAway : mFixture.scoreHome;
			if (goalSelf > goalOpp) {
				strStatus = Localization.Get ("1101 Fixture - Match Score Win");
			} else if (goalSelf < goalOpp) {
				strStatus = Localization.Get ("1101 Fixture - Match Score Lose");
			} else {
				strStatus = Localization.Get ("1101 Fixture - Match Score Draw");
			}
			colorStatus = uColor.colorEnded;
			strScore = string.Format (Localization.Get ("0000 General - Score"), mFixture.scoreHome, mFixture.scoreAway);
			break;
		}

		statusLabel.text = strStatus;
		statusLabel.color = colorStatus;
		scoreLabel.text = strScore;
	}
}
