/*
 * Fills one cup-tie block with the home and away clubs, their logos, scores and the winner
 * highlight.
 */
using UnityEngine;

public class CompBlockCup : MonoBehaviour {
	public UtilUITextureSwitcher logoClub1;
	public UtilUITextureSwitcher logoClub2;
	public UILabel labelClubName1;
	public UILabel labelClubName2;
	public GameObject objectPenalty1;
	public GameObject objectPenalty2;
	public UISprite spriteBackground1;
	public UISprite spriteBackground2;
	public UIWidget widgetClub1;
	public UIWidget widgetClub2;
	public UILabel labelScore1;
	public UILabel labelScore2;
	
	public UIButton button1;
	public UIButton button2;
	
	/// <summary>
	/// Every call resets penalties, backgrounds and alpha before applying this record, so a reused
	/// block keeps nothing from earlier data. It ends by activating the block.
	/// </summary>
	public void setContent(BaseCompetitionData compData, BaseCompetitionData.CupRecord record,
		bool isFinal, int winnerIndex) {
		UtilColor uColor = UtilColor.GetInstance();
		string userClubID = UserSelf.GetInstance().clubDetails.clubID;
		
		// logo
		string namehome = string.Empty;
		Color colorhome = Color.white;
		// An empty club ID hides that side's logo and leaves its name blank. The user's own club
		// is shown in the self color.
		if(!string.IsNullOrEmpty(record.clubHome)) {
			namehome = compData.clubName[record.clubHome];
			logoClub1.loadTexture("logo_" + record.clubHome);
			logoClub1.gameObject.SetActive(true);
			
			if(record.clubHome.Equals(userClubID)) {
				colorhome = UtilColor.GetInstance().colorClubSelf;
			}
		} else {
			logoClub1.gameObject.SetActive(false);
		}
		
		string nameaway = string.Empty;
		Color coloraway = Color.white;
		if(!string.IsNullOrEmpty(record.clubAway)) {
			nameaway = compData.clubName[record.clubAway];
			logoClub2.loadTexture("logo_" + record.clubAway);
			logoClub2.gameObject.SetActive(true);
			
			if(record.clubAway.Equals(userClubID)) {
				coloraway = UtilColor.GetInstance().colorClubSelf;
			}
		} else {
			logoClub2.gameObject.SetActive(false);
		}
		
		labelClubName1.text = namehome;
		labelClubName2.text = nameaway;
		
		labelClubName1.color = colorhome;
		labelClubName2.color = coloraway;
		
		// penalty
		objectPenalty1.SetActive(false);
		objectPenalty2.SetActive(false);
		
		// background
		spriteBackground1.color = uColor.colorCompCupDefault;
		spriteBackground2.color = uColor.colorCompCupDefault;
		widgetClub1.alpha = 1f;
		widgetClub2.alpha = 1f;
		
		// Scores are shown only when live equals 1; otherwise both sides show the localized "none"
		// text.
		if(record.live == 1) {
			labelScore1.text = UtilTextFormat.FormatNumber(record.scoreHome);
			labelScore2.text = UtilTextFormat.FormatNumber(record.scoreAway);
			
			// A penaltyWinner of -1 means no shootout. 0 marks the home side, and any other value
			// marks the away side.
			if(record.penaltyWinner != -1) {
				if(record.penaltyWinner == 0) {
					objectPenalty1.SetActive(true);
				} else {
					objectPenalty2.SetActive(true);
				}
			}

			Color colorwin = uColor.colorCompCupWin;
			// A final uses its own win color instead of the normal cup win color.
			if(isFinal) {
				colorwin = uColor.colorCompCupTrueWin;
			}
			
			// A winnerIndex of 0 or 1 tints the winner's background and dims the other side to 0.8
			// alpha. Any other value leaves both sides plain.
			switch(winnerIndex) {
			case 0: 
				spriteBackground1.color = colorwin;
				widgetClub2.alpha = 0.8f;
				break;
			case 1:
				spriteBackground2.color = colorwin;
				widgetClub1.alpha = 0.8f;
				break;
			}
			
		} else {
			labelScore1.text = Localization.Get("0000 General - None");
			labelScore2.text = Localization.Get("0000 General - None");
		}
		
		gameObject.SetActive(true);
	}
}
