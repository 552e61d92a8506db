/*
 * Main club hub panel. It shows the club logo and name and, when a next match exists, the opponent
 * and the state of the formation suggestion, plus a pre-match button and a one-time notice.
 * refresh hides the next-match widgets and asks ClubHubGetter to update club data; onSyncClub then
 * fills the panel. The other public methods route to the contract, salary or pre-match screens
 * through ClubScreen. The static ClubScreen.PrematchNotifView remembers which match's notice has
 * already been shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClubMenuMain : MonoBehaviour {

	public ClubScreen screen;

	public UtilUITextureSwitcher logoTexture;
	public UILabel nameLabel;
	public UILabel opponentLabel;
	public UILabel suggestLabel;
	public UISprite suggestSprite;
	public UIButton prematchButton;

	private UserSelf user;
	private ClubHubGetter getter;
	private BaseSystemConfig systemConfig;
	private bool isInit = false;

	void Awake(){
		user = UserSelf.GetInstance ();
		getter = ClubHubGetter.GetInstance ();
		systemConfig = SystemConfig.GetInstance ().config;

		isInit = true;
	}

	void OnEnable(){
		refresh ();
	}

	public void refresh(){
		if (isInit) {
			disableNextMatch ();
			getter.updateClubData (onSyncClub);
		}
	}

	/// <summary>
	/// With no contract id, the offer submenu opens with its selection cleared. With a contract id,
	/// the indirect summary opens instead.
	/// </summary>
	public void gotoTransferOffer(){	
		UserSelf user = UserSelf.GetInstance ();
		if (string.IsNullOrEmpty (user.contract.contractID)) {
			screen.menuOffer.clearSelected ();
			SubMenuItem submenu = screen.menuOffer.GetComponent<SubMenuItem> ();
			screen.submenuManager.activeSubMenu (submenu);
			screen.submenuMain.adjustSubMenuIndicator ();
		} else {
			screen.gotoIndirectSummary ();
		}
	}

	public void gotoRaiseSalary(){
		SubMenuItem submenu;
		string type = UtilClub.GetClubType(user.clubDetails.clubID);
		// Only "PRO" clubs go through the raise checks, in this order: an existing contract id, an
		// earlier raise, a failed negotiation for this club, and otherwise the contract submenu.
		// Every other club type gets the amateur summary.
		if (type.Equals ("PRO")) {
			BaseUserSelf.UserNegotiation negotiation = user.getNegotiation(user.clubDetails.clubID);
			if (!string.IsNullOrEmpty(user.contract.contractID)) {
				screen.menuSummary.setType (ContractMenuSummary.SCREEN_TYPE.RAISE_INVALID);
				submenu = screen.menuSummary.GetComponent<SubMenuItem> ();
				screen.gotoSubmenu (submenu);
			} else if (user.clubDetails.raised != 0) {
				screen.gotoSalarySummary ();
			} else if (negotiation != null && negotiation.status == "failed") {
				screen.gotoNegotiationFailed ();
			} else {
				screen.menuContract.setClub (user.clubData);
				submenu = screen.menuContract.GetComponent<SubMenuItem> ();
				submenu.actionCallback = "doSignContractRaiseSalary";
				screen.gotoSubmenu (submenu);
			}
		} else {
			screen.menuSummary.setType (ContractMenuSummary.SCREEN_TYPE.RAISE_AMATEUR);
			submenu = screen.menuSummary.GetComponent<SubMenuItem> ();
			screen.gotoSubmenu (submenu);
		}
	}

	public void gotoPreMatch(){
		BaseCompetitionData.ClubFixturesData nextMatch = user.getNextMatch ();
		if (nextMatch != null) {
			PreviewScreen.SetMatch (nextMatch);
			ChangeScene.Go ("1014 Preview Match");
		}
	}

	private void onSyncClub(){
		BaseClubData club = user.clubData;
		logoTexture.loadTexture ("logo_" + club.clubID);
		nameLabel.text = club.name;

		// start and end are offsets before kickoff, in the same units as the timestamps they are
		// subtracted from.
		int start = systemConfig.confPreMatch.start;
		int end = systemConfig.confPreMatch.end;
		BaseCompetitionData.ClubFixturesData nextMatch = user.getNextMatch ();
		Dictionary<string, string> clubName = ClubFixtureGetter.GetInstance ().getClubName ();
		if (nextMatch != null) {
			opponentLabel.gameObject.SetActive (true);
			suggestLabel.gameObject.SetActive (true);

			int ts = UtilTime.GetCurrentTimestamp ();
			bool showEditButton = false;
			bool suggestCompleted = true;
			// Example with start 86400, end 3600 and kickoff T. At T−2 days the suggestion is open
			// but cannot be edited. At T−10 hours the edit button shows. From T−3600 onward,
			// including exactly T−3600, the suggestion counts as completed.
			if (ts < nextMatch.timestamp - end) {
				suggestCompleted = false;
				if (ts > nextMatch.timestamp - start) {
					showEditButton = true;
				}
			}

			string opp = club.clubID == nextMatch.clubHome ? nextMatch.clubAway : nextMatch.clubHome;
			string oppClub = clubName [opp];
			opponentLabel.text = string.Format (Localization.Get ("1101 Main - Label vs"), oppClub);

			BaseFormationSuggest suggest = getter.getSelfSuggest ();
			// When no suggestion is stored, the default for the club type is used; its matchID is
			// compared with the next match below.
			if (string.IsNullOrEmpty (suggest.matchID)) {
				suggest = BaseFormationSuggest.GetDefault (UtilClub.GetClubType (club.clubID));
			}

			UtilColor col = UtilColor.GetInstance ();
			if (suggestCompleted) {
				suggestLabel.gameObject.SetActive (false);
			} else {
				if (suggest.matchID.Equals (nextMatch.matchID)) {
					suggestLabel.text = Localization.Get ("1101 Main - Suggest Complete");
					suggestSprite.color = col.colorSuggestComplete;
				} else {
					suggestLabel.text = Localization.Get ("1101 Main - Suggest Time");
					suggestSprite.color = col.colorSuggestWaiting;
				}
			}

			// The button is shown while editing is open or once the window has closed. It is
			// hidden before start.
			prematchButton.gameObject.SetActive (showEditButton ? true : suggestCompleted);

			// The notice appears at most once per match: only inside the edit window, and only if
			// no suggestion exists for that match. Storing the match id in the static field stops
			// it from repeating on later refreshes.
			if (showEditButton && !suggest.matchID.Equals (nextMatch.matchID) && !ClubScreen.PrematchNotifView.Equals (nextMatch.matchID)) {
				GeneralPopupConfirmation popup = UtilGeneral.ShowPrefab ("00 Prefab/Popups/Popup Confirmation")
					                                            .GetComponent<GeneralPopupConfirmation> ();
				popup.activateLayoutAccept (Localization.Get ("1101 Main - Suggest Info Title"),
					string.Format (Localization.Get ("1101 Main - Suggest Info Description"), oppClub),
					null
				);
				popup.setLayoutAcceptBtnText (Localization.Get ("0000 Confirmation - OK"));
				ClubScreen.PrematchNotifView = nextMatch.matchID;
			}

		} else {
			disableNextMatch ();
		}
	}

	private void disableNextMatch(){
		prematchButton.gameObject.SetActive (false);
		opponentLabel.gameObject.SetActive (false);
		suggestLabel.gameObject.SetActive (false);
	}

}
