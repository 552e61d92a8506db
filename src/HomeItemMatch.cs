/*
 * Drives the home-screen match card. It stores the next fixture, the two club names, a phase
 * number and a pair of timestamps, then draws them as a four-step phase track with progress bars,
 * countdown text and an action button. Callers set that state through setData, setNextSeason or
 * clearData, and refresh pushes it into the widgets; updatePhaseStatus first resets every widget
 * through setDefault and then lights up the current phase. updateTimeLeft redraws only the
 * countdown and the active bar, so it relies on updatePhaseStatus having already picked currentBar
 * for the same phase. PressConferenceGetter's matchID and the press conference child follow
 * whether a fixture is held.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class HomeItemMatch:MonoBehaviour
{
	private const string BANNER_PREPARATION = "match-prep";
	private const string BANNER_BUS_LEAVE = "bus-leave";
	private const string BANNER_KICK_OFF = "kick-off";
	private const string BANNER_POSTPONED = "match-postponed";

	public HomeItemPressConference itemPressConf;
	public GameObject menuContract;
	public GameObject blockFameContainer;
	public UILabel fameNoClubLabel;
	public GameObject menuMatch;
	public GameObject containerAvailable;
	public GameObject containerNone;
	public UIButton actionButton;
	public UILabel labelPhaseNextMatch;
	public UILabel labelPhasePreparation;
	public UILabel labelPhaseBusLeave;
	public UILabel labelPhaseKickOff;
	public UISprite spriteBarNextMatch;
	public UISprite spriteBarPreparation;
	public UISprite spriteBarBusLeave;
	public UISprite spriteBarKickOff;
	public UISprite spriteArrowNextMatch;
	public UISprite spriteArrowPreparation;
	public UISprite spriteArrowBusLeave;
	public UILabel labelDescTop;
	public UILabel labelDescBottom;
	public UILabel labelNameHome;
	public UILabel labelNameAway;
	public UtilUITextureSwitcher bannerCompetition;
	public UtilUITextureSwitcher iconCompetition;
	public UtilUITextureSwitcher logoClubHome;
	public UtilUITextureSwitcher logoClubAway;
	public GameObject blockPreparingAdditional;
	public UILabel labelNextSeason;

	private bool hasData = false;
	private int currPhase;
	public BaseCompetitionData.ClubFixturesData matchData;
	private string nameHome;
	private string nameAway;
	/// <summary>
	/// Index 0 is the time at which the active bar is empty, and index 1 the time at which it is
	/// full and the countdown reaches zero; null means no countdown.
	/// </summary>
	private int[] nextTime = null;
	/// <summary>
	/// Set per phase in updatePhaseStatus and cleared to null by setDefault; updateTimeLeft writes
	/// its fill whenever the phase updates a bar.
	/// </summary>
	private UISprite currentBar;

	/// <summary>
	/// Starts from the empty phase -1 state so a first OnEnable never reads a stale matchData.
	/// </summary>
	private void Awake()
	{
		clearData();
	}

	/// <summary>
	/// Each re-enable redraws from whatever state was stored while hidden.
	/// </summary>
	private void OnEnable()
	{
		refresh();
	}

	private void Update()
	{
		// The hotkeys below run only in debug builds: key 1 logs the phase, keys 2 to 7 inject
		// fake fixtures, and keys 8 and 9 remove or restore a club id before refetching.
		if(!Debug.isDebugBuild) {
			return;
		}
		if(Input.GetKeyDown(KeyCode.Alpha1)) {
			Debug.Log(currPhase);
		}
		if(Input.GetKeyDown(KeyCode.Alpha2)) {
			testDebugData(true, 7250, -1);
		}
		if(Input.GetKeyDown(KeyCode.Alpha3)) {
			testDebugData(true, 3650, -1);
		}
		if(Input.GetKeyDown(KeyCode.Alpha4)) {
			testDebugData(true, 50, -1);
		}
		if(Input.GetKeyDown(KeyCode.Alpha5)) {
			testDebugData(true, -3550, 0);
		}
		if(Input.GetKeyDown(KeyCode.Alpha6)) {
			testDebugData(true, -3550, -1);
		}
		if(Input.GetKeyDown(KeyCode.Alpha7)) {
			testDebugData(false, 0, 0);
		}

		if(Input.GetKeyDown(KeyCode.Alpha8)) {
			UserSelf.GetInstance().clubDetails.club_id = string.Empty;
			HomeScreen.CheckFixtures();
		}
		if(Input.GetKeyDown(KeyCode.Alpha9)) {
			UserSelf.GetInstance().clubDetails.club_id = "PRO1001";
			HomeHubGetter.GetInstance().reset();
		}
	}

	/// <summary>
	/// Builds a fake fixtures payload, passes it through the normal ClubFixtureGetter sync and asks
	/// HomeScreen to re-evaluate fixtures. When fillFixture is false, the fixture list and name
	/// maps stay empty.
	/// </summary>
	private void testDebugData(bool fillFixture, int timeDiff, int liveState)
	{
		List<Dictionary<string, object>> testFixturesArr = new List<Dictionary<string, object>>();
		Dictionary<string, string> testClubName = new Dictionary<string, string>();
		Dictionary<string, string> testCompName = new Dictionary<string, string>();

		if(fillFixture) {
			Dictionary<string, object> fixtureData = new Dictionary<string, object>();
			fixtureData["club_home"] = "PRO1001";
			fixtureData["club_away"] = "PRO1002";
			fixtureData["comp_id"] = "CSL0000";
			fixtureData["group_id"] = "CGL0000";
			fixtureData["hash_id"] = "dummy";
			fixtureData["live"] = liveState;
			fixtureData["match_id"] = "dummy";
			// The kickoff time is now plus timeDiff seconds. For example, 50 places it 50 seconds
			// ahead and -3550 places it 3550 seconds in the past.
			fixtureData["timestamp"] = UtilTime.GetCurrentTimestamp() + timeDiff;
			testFixturesArr.Add(fixtureData);
			testClubName.Add("PRO1001", "Dummy Home");
			testClubName.Add("PRO1002", "Dummy Away");
			testCompName.Add("CGL0000", "Dummy Comp");
		}
		
		Dictionary<string, object> gettingFixtures = new Dictionary<string, object>();
		gettingFixtures["season_id"] = "1";
		gettingFixtures["end_season"] = UtilTime.GetCurrentTimestamp() + UtilTime.ONE_DAY_SECS;
		gettingFixtures["club_name"] = testClubName;
		gettingFixtures["comp_fullname"] = testCompName;
		gettingFixtures["fixtures_data"] = testFixturesArr;

		// Serialising and parsing again turns the nested Dictionary and List values into JToken
		// form, which is the type syncClubFixtures takes.
		JObject testObjFixture = JsonConvert.DeserializeObject<JObject>(JsonConvert.SerializeObject(gettingFixtures));
		ClubFixtureGetter.GetInstance().syncClubFixtures(testObjFixture);
		HomeScreen.CheckFixtures();
	}

	/// <summary>
	/// Drops the fixture and clears the press conference match id. It does not redraw; call refresh
	/// afterwards.
	/// </summary>
	public void clearData()
	{
		hasData = false;
		matchData = null;
		currPhase = -1;
		nextTime = null;

		PressConferenceGetter.GetInstance().matchID = string.Empty;
	}

	public void setData(BaseCompetitionData.ClubFixturesData _matchData, string _nameHome, string _nameAway, int _phase, int[] _timeLeft)
	{
		hasData = true;
		matchData = _matchData;
		nameHome = _nameHome;
		nameAway = _nameAway;
		currPhase = _phase;
		nextTime = _timeLeft;

		// Points the press conference getter at this fixture, so
		// HomeItemPressConference.updateData finds its answers under the same id.
		PressConferenceGetter.GetInstance().matchID = matchData.matchID;
	}

	/// <summary>
	/// Switches to the no-match state. A next-season time of -1 means none is known.
	/// </summary>
	public void setNextSeason(int nextSeasonTime)
	{
		hasData = false;
		matchData = null;
		currPhase = -1;

		if(nextSeasonTime != -1) {
			// Index 0 holds -1 because phase -1 never draws a bar; only index 1 is read, for the
			// next-season label.
			nextTime = new int[2]{ -1, nextSeasonTime };
		} else {
			nextTime = null;
		}
	}
	
	/// <summary>
	/// setDefault must run first: it hides all bars, refills them to 1 and dims every phase label,
	/// so each case only turns on what its phase shows. Every phase except -1 reads matchData, so
	/// those phases require setData to have run.
	/// </summary>
	private void updatePhaseStatus()
	{
		setDefault();

		switch (currPhase) {
		case -1:
			// A player without a club sees the contract menu. A player with a club but no fixture
			// sees the empty container with the next-season date.
			if(string.IsNullOrEmpty(UserSelf.GetInstance().clubDetails.clubID)) {
				menuMatch.SetActive(false);
				menuContract.SetActive(true);

				fameNoClubLabel.text = UtilTextFormat.FormatNumber(UtilGeneral.GetContractFame());
				Vector3 currFameContainerPos = blockFameContainer.transform.localPosition;
				// Sets the fame block's x to 0 so it sits at the centre of its parent.
				currFameContainerPos.x = 0;
				blockFameContainer.transform.localPosition = currFameContainerPos;
			} else {
				containerAvailable.SetActive(false);
				containerNone.SetActive(true);

				if(nextTime != null) {
					string formatted = UtilTime.GetFormattedLocalTime(nextTime[1], UtilTime.TimeFormat.DAY_ALL_WITHOUT_YEAR);
					labelNextSeason.text = string.Format(Localization.Get("0201 Match Desc2 - Next Season Time"), formatted);
				} else {
					labelNextSeason.text = string.Empty;
				}
			}
			break;
		case 0:
			bannerCompetition.loadTexture(UtilMatch.GetCompBanner(matchData.compID));
			iconCompetition.loadTexture(UtilMatch.GetCompLogo(matchData.compID));
			applyPhaseColor(labelPhaseNextMatch);
			
			labelDescBottom.gameObject.SetActive(true);
			labelDescBottom.text = UtilTime.GetFormattedLocalTime(matchData.timestamp, UtilTime.TimeFormat.DAY_ALL_WITHOUT_YEAR);

			spriteBarNextMatch.gameObject.SetActive(true);
			spriteArrowNextMatch.gameObject.SetActive(true);
			// The next-match bar keeps the fill of 1 from setDefault, because updateTimeLeft never
			// updates the bar in phase 0.
			currentBar = spriteBarNextMatch;

			updateTimeLeft();
			break;
		case 1:
			bannerCompetition.loadTexture(BANNER_PREPARATION);
			iconCompetition.loadTexture(UtilMatch.GetCompLogo(matchData.compID));
			applyPhaseColor(labelPhasePreparation);
			
			labelDescBottom.gameObject.SetActive(true);
			labelDescBottom.text = UtilTime.GetFormattedLocalTime(matchData.timestamp, UtilTime.TimeFormat.DAY_ALL_WITHOUT_YEAR);

			spriteBarNextMatch.gameObject.SetActive(true);
			spriteBarPreparation.gameObject.SetActive(true);
			spriteArrowPreparation.gameObject.SetActive(false);
			currentBar = spriteBarPreparation;

			updateTimeLeft();
			break;
		case 2:
			bannerCompetition.loadTexture(BANNER_BUS_LEAVE);
			iconCompetition.loadTexture(UtilMatch.GetCompLogo(matchData.compID));
			applyPhaseColor(labelPhaseBusLeave);
			
			labelDescBottom.gameObject.SetActive(true);
			labelDescBottom.text = UtilTime.GetFormattedLocalTime(matchData.timestamp, UtilTime.TimeFormat.DAY_ALL_WITHOUT_YEAR);

			spriteBarNextMatch.gameObject.SetActive(true);
			spriteBarPreparation.gameObject.SetActive(true);
			spriteBarBusLeave.gameObject.SetActive(true);
			spriteArrowBusLeave.gameObject.SetActive(false);
			currentBar = spriteBarBusLeave;

			updateTimeLeft();
			break;
		case 3:
		// Phases 3, 5 and 6 share the full four-bar track and the kick-off label, and differ only
		// in banner and texts.
		case 5:
		case 6:
			if(currPhase == 5) {
				blockPreparingAdditional.SetActive(true);

				bannerCompetition.loadTexture(BANNER_KICK_OFF);

				labelDescTop.text = Localization.Get("0201 Match Desc - Preparing");
				labelDescTop.color = UtilColor.GetInstance().colorMatchDescTopPreparing;

				labelDescBottom.gameObject.SetActive(true);
				labelDescBottom.text = Localization.Get("0201 Match Desc2 - Wait");
				labelDescBottom.color = UtilColor.GetInstance().colorMatchDescBtmPreparing;

				// Phase 5 empties the kick-off bar, and updateTimeLeft leaves it empty because
				// this phase updates neither label nor bar.
				spriteBarKickOff.fillAmount = 0;
			} else if(currPhase == 6) {
				bannerCompetition.loadTexture(BANNER_POSTPONED);
				
				labelDescTop.text = Localization.Get("0201 Match Desc - Postponed");
				labelDescTop.color = UtilColor.GetInstance().colorMatchDescTopPostponed;
				
				labelDescBottom.gameObject.SetActive(false);
				labelDescBottom.text = string.Empty;
			} else {
				bannerCompetition.loadTexture(BANNER_KICK_OFF);

				labelDescTop.text = Localization.Get("0201 Match Desc - Kick Off");

				labelDescBottom.gameObject.SetActive(false);
				labelDescBottom.text = string.Empty;
			}

			iconCompetition.loadTexture(UtilMatch.GetCompLogo(matchData.compID));
			applyPhaseColor(labelPhaseKickOff);

			labelDescTop.gameObject.SetActive(true);
			
			spriteBarNextMatch.gameObject.SetActive(true);
			spriteBarPreparation.gameObject.SetActive(true);
			spriteBarBusLeave.gameObject.SetActive(true);
			spriteBarKickOff.gameObject.SetActive(true);
			currentBar = spriteBarKickOff;
			
			updateTimeLeft();
			break;
		default:
			// Any other phase, 4 included, is logged and the state is cleared. The widgets stay as
			// setDefault left them until the next refresh.
			Debug.LogError("Invalid Home Item Match Phase ["+currPhase+"]");
			clearData();
			break;
		}
	}

	/// <summary>
	/// Recomputes the countdown label and the active bar's fill from the current time. Phase -1 and
	/// unknown phases return at once.
	/// </summary>
	public void updateTimeLeft()
	{
		bool updateLabel = true;
		bool updateBar = true;
		string timeLeftFormat = string.Empty;

		switch (currPhase) {
		case 0:
			timeLeftFormat = "0201 Match Desc - Next Match";
			updateBar = false;
			break;
		case 1:
			timeLeftFormat = "0201 Match Desc - Preparation";
			break;
		case 2:
			timeLeftFormat = "0201 Match Desc - Bus Leave";
			break;
		case 5:
			updateLabel = false;
			updateBar = false;
			break;
		case 3:
		case 6:
			updateLabel = false;
			break;
		default:
			return;
		}

		if(nextTime != null) {
			int now = UtilTime.GetCurrentTimestamp();
			if(updateLabel) {
				// The label hides once the end time has passed, rather than showing a negative
				// duration.
				if(!string.IsNullOrEmpty(timeLeftFormat) && nextTime[1] > now) {
					string duration = UtilTime.GetFormattedTimeLeft(nextTime[1] - now, UtilTime.TimeFormat.TIMELEFT);
					labelDescTop.text = string.Format(Localization.Get(timeLeftFormat), duration);
					labelDescTop.gameObject.SetActive(true);
				} else {
					labelDescTop.text = string.Empty;
					labelDescTop.gameObject.SetActive(false);
				}
			}

			// status bar
			if(updateBar) {
				float bar = 0;
				if(now > nextTime[0]) {
					// The fill is the fraction of the window that has elapsed. With a window of
					// 1000 to 2000 and now at 1500, (1500-1000)/(2000-1000) gives 0.5. When now is
					// at or before the start, the fill stays 0.
					bar = (float)(now - nextTime[0]) / (float)(nextTime[1] - nextTime[0]);
				}
				currentBar.fillAmount = bar;
			}
		} else {
			if(updateLabel) {
				labelDescTop.text = string.Empty;
				labelDescTop.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Puts every widget of the card back to its baseline state, so phases can be switched in any
	/// order.
	/// </summary>
	private void setDefault()
	{
		menuMatch.SetActive(true);
		menuContract.SetActive(false);
		containerAvailable.SetActive(true);
		containerNone.SetActive(false);
		
		labelPhaseNextMatch.applyGradient = false;
		labelPhasePreparation.applyGradient = false;
		labelPhaseBusLeave.applyGradient = false;
		labelPhaseKickOff.applyGradient = false;
		labelDescTop.color = UtilColor.GetInstance().colorMatchDescTopNormal;
		labelDescBottom.color = UtilColor.GetInstance().colorMatchDescBtmNormal;
		
		labelPhaseNextMatch.color = UtilColor.GetInstance().colorMatchPhaseDisabled;
		labelPhasePreparation.color = UtilColor.GetInstance().colorMatchPhaseDisabled;
		labelPhaseBusLeave.color = UtilColor.GetInstance().colorMatchPhaseDisabled;
		labelPhaseKickOff.color = UtilColor.GetInstance().colorMatchPhaseDisabled;
		
		spriteBarNextMatch.fillAmount = 1f;
		spriteBarPreparation.fillAmount = 1f;
		spriteBarBusLeave.fillAmount = 1f;
		spriteBarKickOff.fillAmount = 1f;
		
		spriteBarNextMatch.gameObject.SetActive(false);
		spriteBarPreparation.gameObject.SetActive(false);
		spriteBarBusLeave.gameObject.SetActive(false);
		spriteBarKickOff.gameObject.SetActive(false);

		spriteArrowNextMatch.gameObject.SetActive(true);
		spriteArrowPreparation.gameObject.SetActive(true);
		spriteArrowBusLeave.gameObject.SetActive(true);
		
		blockPreparingAdditional.SetActive(false);
		currentBar = null;
	}
	
	private void applyPhaseColor(UILabel labelPhase)
	{
		labelPhase.applyGradient = true;
		labelPhase.color = UtilColor.GetInstance().colorMatchPhaseActive;
	}
	
	/// <summary>
	/// Pushes the stored state into the widgets. The club logos use the texture name "logo_"
	/// followed by the club id.
	/// </summary>
	public void refresh()
	{
		itemPressConf.activatePressConference(hasData);

		if(hasData) {
			logoClubHome.loadTexture("logo_"+matchData.clubHome);
			logoClubAway.loadTexture("logo_"+matchData.clubAway);
			labelNameHome.text = nameHome;
			labelNameAway.text = nameAway;

			itemPressConf.updateData(matchData.matchID);
		}

		// EventDelegate.Set replaces the existing onClick delegates, so calling refresh again does
		// not stack the callback.
		EventDelegate.Set(actionButton.onClick, new EventDelegate.Callback(goToScene));
		updatePhaseStatus();
	}

	/// <summary>
	/// Sends the player to the screen matching the phase. Phases 5 and 6 have no case, so the
	/// button does nothing in those phases.
	/// </summary>
	private void goToScene()
	{
		switch (currPhase) {
		case -1:
			if(string.IsNullOrEmpty(UserSelf.GetInstance().clubDetails.clubID)) {
				// Without a club, the player goes to the quest screen while the club feature is
				// locked, and to the contract screen otherwise.
				string dest = UserSelf.GetInstance().isFeatureLocked("club") ? "0501 Quest Screen" : "1401 Contract Screen";
				ChangeScene.Go(dest);
			} else {
				ClubScreen.SubmenuNext = 0;
				ChangeScene.Go("1101 Club Screen");
			}
			break;
		case 0:
			ClubScreen.SubmenuNext = 0;
			ChangeScene.Go("1101 Club Screen");
			break;
		case 1:
		case 2:
			if(!hasData) {
				return;
			}
			PreviewScreen.SetMatch(matchData);
			ChangeScene.Go("1014 Preview Match");
			break;
		case 3:
			// Opens the match only for a held fixture whose live value is 0 or more; a negative
			// value leaves the button inert.
			if(hasData && matchData.live >=0) {
				MatchController.SetUpMatch(UserSelf.GetInstance().userID, matchData.hashID, false);
				ChangeScene.Go("1012 Match Screen");
			}
			break;
		}
	}
}
