/*
 * Drives the home hub screen: it lays out a horizontally paged menu, shows the player's club,
 * fame, fixtures and "new" badges, and runs a chain of start-up popups. Start places the pages,
 * sets the "new" markers, picks a background by time of day and calls startInitialCheck, which
 * starts the daily login, salary and news popups in turn, fills the club and fixture panels,
 * refreshes the view and centres the opening page. Update does its work once per change of the
 * timestamp and polls home data only after the popup chain has ended. Other code reaches the live
 * instance through the static Check methods, which do nothing while no instance is set. Paging
 * keeps currPage, the centred page and its header toggle in step, using holdToggle to ignore
 * toggle changes the code makes itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class HomeScreen : MonoBehaviour
{
	//--------------------------------------------------------
	private static HomeScreen Instance = null;
	//--------------------------------------------------------
	public static HomeScrollMenu.Menu NextFocusTab = HomeScrollMenu.Menu.NONE;
	/// <summary>
	/// Queue of spirit changes waiting to be animated: positive entries are pool gains, negative
	/// entries are match reductions, filled by CheckSpiritDiffAnimation.
	/// </summary>
	public static List<int> SpiritDiffAmount = new List<int>();
	//--------------------------------------------------------
	public HomeHeader header;
	public GeneralFooter footer;
	public UILabel pageTitleLabel;
	public MannequinModel charModel;
	public UtilUITextureSwitcher bgTexture;
	//--------------------------------------------------------
	public UICenterOnChild paging;
	public GameObject buttonPrev;
	public GameObject buttonNext;
	public UIScrollView scrollMenu;
	/// <summary>
	/// Only the active child menus whose currMenu is not NONE, in child order; every page index
	/// below refers to this list.
	/// </summary>
	List<HomeScrollMenu> homeMenus;
	//--------------------------------------------------------
	public UILabel fameTitleLabel;
	public UILabel fameCurrentLabel;
	public UILabel fameTargetLabel;
	public UtilUITextureSwitcher fameIconTexture;
	public UISprite fameProgressSprite;
	//--------------------------------------------------------
	public GameObject blockHasClub;
	public GameObject blockNoClub;
	public UtilUITextureSwitcher clubLogoTexture;
	public UILabel clubNameLabel;
	public UILabel compFullnameLabel;
	public UILabel positionLabel;
	public UILabel questCityLabel;
	//--------------------------------------------------------
	public UISprite matchNewSprite;
	public UISprite trainingNewSprite;
	public UISprite giftNewSprite;
	public UISprite questRewardNewSprite;
	public UISprite questDataNewSprite;
	//--------------------------------------------------------
	public HomeItemMatch itemMatch;
	public HomeItemComp itemComp;
	public HomeItemLeaderboard itemLeaderboard;
	//--------------------------------------------------------
	public GameObject blockNewContract;
	public GameObject blockNewCompetition;
	public GameObject blockNewClub;
	public GameObject blockNewChallenge;
	public GameObject blockNewSidejob;
	public GameObject blockNewShop;
	//--------------------------------------------------------
	public FeatureLock clubButton;
	public FeatureLock contractButton;
	public FeatureLock competitionButton;
	public FeatureLock challengeButton;
	public FeatureLock sidejobButton;
	public FeatureLock shopequipButton;
	public FeatureLock premiumButton;
	//--------------------------------------------------------
	UserSelf user;
	BaseSystemConfig systemConfig;
	HomeHubGetter homeGetter;
	HomeFooterContent footerContent;
	HomeCurrencyExt footerCurrency;
	//--------------------------------------------------------
	bool isInit;
	/// <summary>
	/// Fixture phase from UtilMatch for the next club match, kept from the last checkClubFixtures
	/// call.
	/// </summary>
	int matchPhase;
	/// <summary>
	/// Time passed to updateHomeData on every tick; int.MaxValue means no fixture or season end is
	/// pending.
	/// </summary>
	int fixtureUpdateTime;
	/// <summary>
	/// Last timestamp seen by Update; starting at -1 makes the first frame always run a tick.
	/// </summary>
	int lastTick;
	/// <summary>
	/// Index into homeMenus of the page that is currently centred.
	/// </summary>
	int currPage;
	/// <summary>
	/// Read before showTutorial marks the tutorial as viewed, so it still says whether this is the
	/// player's first visit.
	/// </summary>
	bool isTutorialViewed;
	//--------------------------------------------------------
	bool dailyLoginEnd;
	/// <summary>
	/// Set only at the end of checkInfoNews, the last step of the start-up popup chain; until then
	/// Update does not poll home data.
	/// </summary>
	bool endStartPopup;
	/// <summary>
	/// While true, updateToggle ignores toggle changes, so that toggles set from code do not
	/// re-enter the paging logic.
	/// </summary>
	bool holdToggle;
	/// <summary>
	/// The scene's GeneralTransition object; delayPlaySpiritDiff waits while it is active.
	/// </summary>
	GameObject transition;

	//--------------------------------------------------------
	public static void Reset()
	{
		// Clears the static state so that a new home screen does not reuse an old instance, a
		// pending focus tab or queued spirit changes.
		HomeScreen.Instance = null;
		HomeScreen.NextFocusTab = HomeScrollMenu.Menu.NONE;
		HomeScreen.SpiritDiffAmount = new List<int>();
	}

	/// <summary>
	/// Re-evaluates the page badges on the live instance, if there is one.
	/// </summary>
	public static void CheckContentNotification()
	{
		if (HomeScreen.Instance != null && HomeScreen.Instance.gameObject != null)
		{
			HomeScreen.Instance.checkNotification();
		}
	}

	/// <summary>
	/// Re-evaluates only the footer's badges on the live instance.
	/// </summary>
	public static void CheckFooterNotification()
	{
		if (HomeScreen.Instance != null && HomeScreen.Instance.gameObject != null)
		{
			HomeScreen.Instance.footerContent.checkNotification();
		}
	}

	/// <summary>
	/// Refreshes the club match panel and then the competition panel on the live instance.
	/// </summary>
	public static void CheckFixtures()
	{
		if (HomeScreen.Instance != null && HomeScreen.Instance.gameObject != null)
		{
			HomeScreen.Instance.checkClubFixtures();
			HomeScreen.Instance.checkCompFixtures();
		}
	}

	/// <summary>
	/// Refreshes the fame bar and the leaderboard item on the live instance.
	/// </summary>
	public static void CheckFame()
	{
		if (HomeScreen.Instance != null && HomeScreen.Instance.gameObject != null)
		{
			HomeScreen.Instance.checkFame();
		}
	}

	/// <summary>
	/// Returns true when any spirit change is queued. For example, a pool gain of 5 and an unseen
	/// reduction of 3 queue [5, -3], reset the spirit increment counter, record the match id as
	/// shown and start the animation; on a later call with the same match id the reduction is not
	/// queued again.
	/// </summary>
	public static bool CheckSpiritDiffAnimation(int poolClientIncrAmount, BaseUserSelf.UserSpiritReduce spiritReduce)
	{
		if (HomeScreen.Instance != null && HomeScreen.Instance.gameObject != null)
		{
			// Entries still left in the queue count as an animation in progress, even if this call
			// adds nothing.
			bool animating = (HomeScreen.SpiritDiffAmount.Count > 0);

			if (poolClientIncrAmount > 0)
			{
				animating = true;
				HomeScreen.SpiritDiffAmount.Add(poolClientIncrAmount);
				HomeHubGetter.GetInstance().resetSpiritIncrCounter();
			}

			if (!string.IsNullOrEmpty(spiritReduce.match_id) && UserPersistence.GetInstance().other.lastMatchIdReduceDiffShown != spiritReduce.match_id)
			{
				animating = true;
				HomeScreen.SpiritDiffAmount.Add(-spiritReduce.amount);
				UserPersistence.GetInstance().other.setLastMatchIdSpiritDiffShown(spiritReduce.match_id);
			}

			if (animating)
			{
				HomeScreen.Instance.StartCoroutine(HomeScreen.Instance.delayPlaySpiritDiff());
			}

			return animating;
		}
		return false;
	}

	//--------------------------------------------------------
	void Awake()
	{
		// Only one instance is tracked, and it is the last one to wake; the static Check methods
		// act on it.
		HomeScreen.Instance = this;
		
		this.user = UserSelf.GetInstance();
		this.systemConfig = SystemConfig.GetInstance().config;
		this.homeGetter = HomeHubGetter.GetInstance();
		this.dailyLoginEnd = false;
		this.endStartPopup = false;
		// Stays true until the end of Start, so toggle events raised while the pages are set up
		// are ignored.
		this.holdToggle = true;
		this.transition = UnityEngine.Object.FindObjectOfType<GeneralTransition>().gameObject;

		this.fixtureUpdateTime = int.MaxValue;
		this.lastTick = -1;
		// refresh returns at once until this flag is set.
		this.isInit = true;
	}

	void Start()
	{
		footer.hideAction();
		UtilGeneral.SetEnableSleep(true);

		UtilAnalytics.TrackFunnelActionIntro("HOME");
		UtilAnalytics.TrackFunnelActionNewUser("HOME");
		UtilAnalytics.TrackFunnelActionNewUser2("HOME");
		UtilAnalytics.CheckDateChange();
		paging.onCenter = onCenter;

		homeMenus = new List<HomeScrollMenu>();
		foreach (HomeScrollMenu menu in scrollMenu.GetComponentsInChildren<HomeScrollMenu>())
		{
			if (menu.gameObject.activeSelf && menu.currMenu != HomeScrollMenu.Menu.NONE)
			{
				homeMenus.Add(menu);
			}
		}

		// Pages are placed left to right MENU_X_INTERVAL apart, and header toggles right to left.
		// With 3 pages: the pages sit at -750, 242 and 1234, and the toggles at 126, 191 and 256,
		// so the last page's toggle sits at HEADER_X_RIGHT.
		int imax = homeMenus.Count;
		for (int i=0; i<imax; i++)
		{
			HomeScrollMenu menu = homeMenus[i];

			menu.transform.localPosition = new Vector3(
				HomeScrollMenu.MENU_X_LEFT + (HomeScrollMenu.MENU_X_INTERVAL * i),
				0f,
				0f);

			menu.toggleMenu.transform.localPosition = new Vector3(
				HomeScrollMenu.HEADER_X_RIGHT + ((imax-i - 1) * HomeScrollMenu.HEADER_X_INTERVAL),
				HomeScrollMenu.HEADER_Y,
				0f);
		}

		footerContent = footer.getFooterContent<HomeFooterContent>(0);
		EventDelegate.Set(footerContent.regenerationButton.onClick, openPopupConfirmRegeneration);
		footerCurrency = footer.getFooterContent<HomeCurrencyExt>(0);

		// The markers must be set before startInitialCheck, because refresh then clears markers
		// for locked features and checkNotification reads the rest.
		initNewData();

		UtilTime.DayTime currDayTime = UtilTime.GetDayTime();
		switch (currDayTime)
		{
		case UtilTime.DayTime.MORNING:
			bgTexture.loadTexture("home_morning");
			break;
		case UtilTime.DayTime.EVENING:
			bgTexture.loadTexture("home_evening");
			break;
		default:
			bgTexture.loadTexture("home_night");
			break;
		}
		startInitialCheck();

		holdToggle = false;
	}

	void Update()
	{
		// The body runs only when the timestamp value changes, not on every frame.
		int currTime = UtilTime.GetCurrentTimestamp();
		if (currTime != lastTick)
		{
			lastTick = currTime;

			// Home data is not polled while the start-up popups are still open.
			if (endStartPopup)
			{
				homeGetter.updateHomeData(fixtureUpdateTime);
			}

			header.updateScreen();
			footer.updateFooter();
			footerCurrency.UpdateData();
			itemMatch.updateTimeLeft();
			itemLeaderboard.updateSwitchLeaderboard();
		}
	}


	//--------------------------------------------------------
	public void checkNotification()
	{
		// The regeneration button appears only from the configured regenLvl upward.
		footerContent.regenerationButton.gameObject.SetActive(user.level >= systemConfig.confCharExp.regenLvl);

		// A menu may be added more than once; only Contains is used, so duplicates do no harm.
		List<HomeScrollMenu.Menu> menuNotif = new List<HomeScrollMenu.Menu>();
		//--------------------------------------------------------
		int trainingRemain = (user.trainPoints - user.training.trainProgress);
		if (trainingRemain > 0)
		{
			trainingNewSprite.gameObject.SetActive(true);
			menuNotif.Add(HomeScrollMenu.Menu.ACTIVITY);
		}
		else
		{
			trainingNewSprite.gameObject.SetActive(false);
		}
		//--------------------------------------------------------
		int cityUnclaimed = user.getQuestCityUnclaimed();
		if (cityUnclaimed > 0)
		{
			questRewardNewSprite.gameObject.SetActive(true);
			menuNotif.Add(HomeScrollMenu.Menu.ACTIVITY);
		}
		else
		{
			questRewardNewSprite.gameObject.SetActive(false);
		}
		//--------------------------------------------------------
		int cityNew = user.getQuestCityNew();
		if (cityNew > 0)
		{
			questDataNewSprite.gameObject.SetActive(true);
			menuNotif.Add(HomeScrollMenu.Menu.ACTIVITY);
		}
		else
		{
			questDataNewSprite.gameObject.SetActive(false);
		}
		//--------------------------------------------------------
		if (user.gifts.Count > 0)
		{
			giftNewSprite.gameObject.SetActive(true);
			menuNotif.Add(HomeScrollMenu.Menu.ACTIVITY);
		}
		else
		{
			giftNewSprite.gameObject.SetActive(false);
		}
		//--------------------------------------------------------
		if (blockNewContract.activeSelf || blockNewCompetition.activeSelf || blockNewClub.activeSelf)
		{
			menuNotif.Add(HomeScrollMenu.Menu.COMPETITION);
		}
		//--------------------------------------------------------
		if (blockNewChallenge.activeSelf || blockNewSidejob.activeSelf)
		{
			menuNotif.Add(HomeScrollMenu.Menu.ACTIVITY);
		}
		//--------------------------------------------------------
		if (blockNewShop.activeSelf)
		{
			menuNotif.Add(HomeScrollMenu.Menu.OTHERS);
		}
		//--------------------------------------------------------
		int imax = homeMenus.Count;
		for (int i=0; i<imax; i++)
		{
			HomeScrollMenu menu = homeMenus[i];
			// The MATCH badge is skipped here because checkClubFixtures sets it from the
			// live-match state.
			if (menu.currMenu != HomeScrollMenu.Menu.MATCH)
			{
				menu.toggleNotif.SetActive(menuNotif.Contains(menu.currMenu));
			}
		}
	}

	public void checkFame()
	{
		BaseSystemConfig.ConfigFameProgress conf = systemConfig.confFameProgress;

		int currReputation = user.reputation;
		int currLevel = user.fameLevel;
		// fameTarget[n] is the reputation at which level n starts, so below maxLvl the array must
		// hold index currLevel+1. At maxLvl the target is 0, which leaves the next-level label
		// empty and shows a full bar.
		int currTarget = (currLevel >= conf.maxLvl) ? 0 : conf.fameTarget[currLevel+1];

		fameTitleLabel.text = Localization.Get(string.Format("0000 Fame - Title {0}", currLevel));
		fameCurrentLabel.text = UtilTextFormat.FormatNumber(currReputation);
		UtilGeneral.SetFameTexture(fameIconTexture, currLevel);

		if (currTarget > 0)
		{
			int prevTarget = conf.fameTarget[currLevel];

			// Progress is measured within the current level: with prevTarget 1000, currTarget 3000
			// and a reputation of 2000, the fill is (2000-1000)/(3000-1000) = 0.5.
			float progress = (float)(currReputation - prevTarget) / (currTarget - prevTarget);

			fameTargetLabel.text = string.Format(Localization.Get("0201 Fame - Next"), UtilTextFormat.FormatNumber(currTarget));
			fameProgressSprite.fillAmount = progress;
		}
		else
		{
			fameTargetLabel.text = string.Empty;
			fameProgressSprite.fillAmount = 1f;
		}
		
		//--------------------------------------------------------
		itemLeaderboard.setItem();
	}

	public void checkClubFixtures()
	{
		BaseCompetitionData.ClubFixturesData fixtureData = user.getNextMatch();
		int currTime = UtilTime.GetCurrentTimestamp();
		bool hasMatch = (fixtureData != null);
		string iconNotif = string.Empty;

		if (hasMatch)
		{
			ClubFixtureGetter fixtureGetter = ClubFixtureGetter.GetInstance();
			// The phase sets which fixture panel state is shown, and the next phase change time
			// becomes the time Update polls home data against.
			matchPhase = UtilMatch.GetFixturePhase(currTime, fixtureData);
			fixtureUpdateTime = UtilMatch.GetFixtureNext(currTime, matchPhase, fixtureData);
			int[] fixtureRange = UtilMatch.GetFixtureRange(currTime, matchPhase, fixtureData);
			
			//--------------------------------------------------------
			string userClubId = user.clubDetails.clubID;
			string userClubName = user.clubDetails.name;
		
			// The user's own club name comes from clubDetails; the other club's name is looked up
			// through ClubFixtureGetter.
			string clubHomeName = (userClubId == fixtureData.clubHome) ? userClubName : fixtureGetter.getClubName(fixtureData.clubHome);
			string clubAwayName = (userClubId == fixtureData.clubAway) ? userClubName : fixtureGetter.getClubName(fixtureData.clubAway);

			itemMatch.setData(fixtureData, clubHomeName, clubAwayName, matchPhase, fixtureRange);
			// The live badge is shown only during kick-off, and only until that match has been
			// marked as watched.
			if (matchPhase == UtilMatch.PHASE_KICK_OFF
				&& !UserPersistence.GetInstance().matches.isMatchWatched(fixtureData.hashID))
			{
				iconNotif = "icon_notif_live";
			}
		}
		else
		{
			// With no upcoming match, the next check is tied to the season end; a season end
			// already in the past gives int.MaxValue and setNextSeason(-1).
			fixtureUpdateTime = ClubFixtureGetter.GetInstance().getSeasonEnd();

			if (fixtureUpdateTime < currTime)
			{
				fixtureUpdateTime = int.MaxValue;
				itemMatch.setNextSeason(-1);
			}
			else
			{
				itemMatch.setNextSeason(fixtureUpdateTime);
			}
		}
		footerContent.checkNotification();
		itemMatch.refresh();
		itemMatch.updateTimeLeft();
		//------------------------------
		matchNewSprite.gameObject.SetActive(false);
		// The MATCH page badge is on only when the live icon is shown.
		bool alreadyFound = false;
		if (!string.IsNullOrEmpty(iconNotif))
		{
			matchNewSprite.spriteName = iconNotif;
			matchNewSprite.gameObject.SetActive(true);
			alreadyFound = true;
		}
		//------------------------------
		int imax = homeMenus.Count;
		for (int i=0; i<imax; i++)
		{
			HomeScrollMenu menu = homeMenus[i];
			if (menu.currMenu == HomeScrollMenu.Menu.MATCH)
			{
				menu.toggleNotif.SetActive(alreadyFound);
				break;
			}
		}
	}

	public void checkCompFixtures()
	{
		// itemComp is active only while the user has a club, as set by checkUserClub.
		if (itemComp.gameObject.activeSelf)
		{
			// a signing clears the competitions: fetch them again, as the competition screen does
			if (CompFixtureGetter.GetInstance().getClubComp().Count == 0)
				CompFixtureGetter.GetInstance().getCompFixtures(null, delegate(int lastUpdate) { itemComp.setItem(); });
			// The item is filled at once with the data on hand; when a fetch was started, its
			// callback fills it again.
			itemComp.setItem();
		}
	}

	//--------------------------------------------------------
	public IEnumerator delayPlaySpiritDiff()
	{
		// Waits for the scene transition to finish before the animation plays.
		while (transition.activeSelf)
		{
			yield return null;
		}

		footerCurrency.ShowSpiritDiffAnimation();
	}

	//--------------------------------------------------------
	void initNewData()
	{
		// A "new" marker shows for each screen not yet opened; the club marker also needs a club
		// ID.
		UserPersistence.UserFeature accesses = UserPersistence.GetInstance().feature;

		blockNewClub.SetActive(!accesses.isFeatureAccessed("1101 Club Screen") && !string.IsNullOrEmpty(user.clubDetails.clubID));
		blockNewContract.SetActive(!accesses.isFeatureAccessed("1401 Contract Screen"));
		blockNewCompetition.SetActive(!accesses.isFeatureAccessed("1201 Competition Screen"));
		blockNewChallenge.SetActive(!accesses.isFeatureAccessed("0401 Challenge Screen"));
		blockNewSidejob.SetActive(!accesses.isFeatureAccessed("1501 Sidejob Screen"));
		blockNewShop.SetActive(!accesses.isFeatureAccessed("1301 Shop Equipment Screen"));
	}

	void startInitialCheck()
	{
		// The start-up popup chain begins here; endStartPopup is set only when it reaches
		// checkInfoNews.
		checkDailyLogin();
		// Must run before checkCompFixtures, which depends on the itemComp visibility set here.
		checkUserClub();
		//------------------------------
		checkClubFixtures();
		checkCompFixtures();
		//------------------------------
		refresh();
		// The coroutine runs up to its first yield, then the code below sets isTutorialViewed
		// before the coroutine reads it on the next frame.
		StartCoroutine(adjustPageIndicator());
		isTutorialViewed = UserPersistence.GetInstance().tutorial.isTutorialViewed();
		showTutorial();
	}

	void showTutorial()
	{
		if (!isTutorialViewed)
		{
			// The tutorial is marked as viewed before the popup opens, so it appears on only one
			// visit.
			UserPersistence.GetInstance().tutorial.setTutorialViewed(true);
			UtilGeneral.ShowPrefab("00 Prefab/Popups/Popup Tutorial");
		}
	}

	void checkFeatureLock()
	{
		// The premium button is always locked here.
		premiumButton.forceLock(true);
		//------------------------------
		if (!contractButton.gameObject.activeSelf || contractButton.isLocked)
		{
			blockNewContract.SetActive(false);
		}
		//------------------------------
		if (!competitionButton.gameObject.activeSelf || competitionButton.isLocked)
		{
			blockNewCompetition.SetActive(false);
		}
		//------------------------------
		if (clubButton.isLocked)
		{
			blockNewClub.SetActive(false);
		}
		//------------------------------
		if (challengeButton.isLocked)
		{
			blockNewChallenge.SetActive(false);
		}
		//------------------------------
		if (sidejobButton.isLocked)
		{
			blockNewSidejob.SetActive(false);
		}
		//------------------------------
		if (shopequipButton.isLocked)
		{
			blockNewShop.SetActive(false);
		}
	}

	void checkDailyLogin()
	{
		UserAccount account = UserAccount.GetInstance();

		// Shows the rewards popup when a daily login has rewards; checkDailySalary runs as its
		// close callback, or at once when no popup is needed.
		if (account.loginInfo.dailylogin && account.loginInfo.dailyrewards.loginRewards != null)
		{
			dailyLoginEnd = true;
			GameObject dailyPopup = UtilGeneral.ShowPrefab("00 Prefab/Popups/Popup Daily Login");
			DailyRewardPopup daily = dailyPopup.GetComponent<DailyRewardPopup>();
			daily.show(account.loginInfo.dailyrewards, checkDailySalary);

			UtilAchievement.UpdateAchievement(ConfigAchievement.Achievements.COME_BACK_MISTER);
		}
		else
		{
			checkDailySalary();
		}
	}

	void checkDailySalary()
	{
		UserAccount account = UserAccount.GetInstance();

		// Second link of the chain; checkInfoNews runs after the salary popup closes, or at once.
		if (account.loginInfo.dailylogin && account.loginInfo.salary > 0)
		{
			dailyLoginEnd = true;
			GameObject salaryPopup = UtilGeneral.ShowPrefab("00 Prefab/Popups/Popup Daily Salary");
			DailySalaryPopup salary = salaryPopup.GetComponent<DailySalaryPopup>();
			salary.show(account.loginInfo.salary, checkInfoNews);
		}
		else
		{
			checkInfoNews();
		}

		// Once either popup has been shown, the daily-login flag is cleared so the popups do not
		// open again.
		if (dailyLoginEnd)
		{
			account.loginInfo.dailylogin = false;
		}
	}

	void checkInfoNews()
	{
		// The join-club news is shown once: the flag is cleared locally and
		// ClubRequestHandler.ReadJoinClubNews is called.
		if (!string.IsNullOrEmpty(user.clubDetails.clubID) && user.infoNews.exists)
		{
			GameObject newspaperPopup = UtilGeneral.ShowPrefab("00 Prefab/Popups/Popup Contract - Newspaper");
			NewspaperPopup newspaper = newspaperPopup.GetComponent<NewspaperPopup>();
			newspaper.setData(user.infoNews.timestamp, NewspaperPopup.NewsType.JoinClub);
			user.infoNews.exists = false;

			ClubRequestHandler.ReadJoinClubNews();
		}

		// Reached on every path through the chain, and it allows Update to start polling home
		// data.
		endStartPopup = true;
	}

	void checkUserClub()
	{
		// There are three outcomes: a club fills the club block; no club with the club feature
		// unlocked shows the free-agent block and clears the match item; a locked club feature
		// leaves the labels as they are.
		bool userHasClub = false;
		if (!string.IsNullOrEmpty(user.clubDetails.clubID))
		{
			userHasClub = true;
			BaseClubData clubData = user.clubData;
			clubNameLabel.text = clubData.name;
			compFullnameLabel.text = clubData.compFullname;
			clubLogoTexture.loadTexture("logo_" + clubData.clubID);
			blockHasClub.SetActive(true);
			blockNoClub.SetActive(false);
			if (clubData.competitions != null && clubData.competitions.Count > 0)
			{
				// Only the first competition's state is shown.
				positionLabel.text = Localization.Get(clubData.competitions[0].state);
			}
			else
			{
				positionLabel.text = string.Empty;
			}
		}
		else if (!user.isFeatureLocked("club"))
		{
			clubNameLabel.text = string.Empty;
			compFullnameLabel.text = string.Empty;
			positionLabel.text = string.Empty;
			clubLogoTexture.loadTexture("logo_FreeAgent");
			blockHasClub.SetActive(false);
			blockNoClub.SetActive(true);

			itemMatch.clearData();
			itemMatch.refresh();
		}
		// The competition item appears only with a club, and the contract button only without one.
		itemComp.gameObject.SetActive(userHasClub);
		contractButton.gameObject.SetActive(!userHasClub);
	}

	IEnumerator adjustPageIndicator()
	{
		yield return null;

		HomeScrollMenu.Menu menu;
		if (isTutorialViewed)
		{
			// The requested tab is used once and then cleared below; with no request the MATCH
			// page opens, while first-time visitors open on ACTIVITY.
			menu = (HomeScreen.NextFocusTab == HomeScrollMenu.Menu.NONE) ? HomeScrollMenu.Menu.MATCH : HomeScreen.NextFocusTab;
		}
		else
		{
			menu = HomeScrollMenu.Menu.ACTIVITY;
		}
		
		// If the wanted menu is not in homeMenus, currPage keeps its current value.
		int imax = homeMenus.Count;
		for (int i=0; i<imax; i++)
		{
			if (homeMenus[i].currMenu == menu)
			{
				currPage = i;
				break;
			}
		}
		HomeScreen.NextFocusTab = HomeScrollMenu.Menu.NONE;

		updatePageGroup();
		adjustPageButton();
	}

	public void refresh()
	{
		if (!isInit)
		{
			return;
		}
		
		charModel.changeAvatar(user.avatar);
		charModel.changeEquip(user.equipEquipments);
		//--------------------------------------------------------
		if (!charModel.isAnimationSetPlaying())
		{
			int stateCode = user.injury.state;
			if (stateCode < 0)
			{
				charModel.cycleSetSpecial("animation_juggling");
			}
			else if (stateCode < ConstInjury.STATE_SEVERE)
			{
				charModel.cycleAnimationCustom(MannequinModel.CUSTOM_INJURY_LIGHT);
			}
			else
			{
				charModel.cycleAnimationCustom(MannequinModel.CUSTOM_INJURY_SEVERE);
			}
		}
		//--------------------------------------------------------
		questCityLabel.text = user.currCityName;
		//--------------------------------------------------------
		checkFeatureLock();
		checkNotification();
		checkFame();
		if (!clubButton.isLocked)
		{	//Prevent FreeAgent Re-click
			clubButton.buttonActive.isEnabled = !string.IsNullOrEmpty(user.clubDetails.clubID);
		}
		//--------------------------------------------------------
		header.updateScreen();
		footer.updateFooter();
	}

	public void openPopupConfirmRegeneration()
	{
		GameObject regenGo = UtilGeneral.ShowPrefab("00 Prefab/Popups/Popup Confirmation Regeneration");
		RegenerationPopup regen = regenGo.GetComponent<RegenerationPopup>();
		// The popup receives this screen as its argument.
		regen.showIntro(this);
	}
	
	//--------------------------------------------------------
	void updateActivate(int centeredIdx)
	{
		// Only the centred page and its direct neighbours stay active. For centeredIdx 2, pages 1
		// to 3 are shown and all others are hidden.
		int idxLeft = centeredIdx - 1;
		int idxRight = centeredIdx + 1;

		int imax = homeMenus.Count;
		for (int i=0; i<imax; i++)
		{
			homeMenus[i].gameObject.SetActive(i >= idxLeft && i <= idxRight);
		}
		// The title key is built from the Menu enum name, for example "0201 Menu - MATCH".
		pageTitleLabel.text = Localization.Get(string.Format("0201 Menu - {0}",
			homeMenus[centeredIdx].currMenu.ToString()) );
	}

	/// <summary>
	/// Callback for UICenterOnChild: it maps the centred object to its page index and selects that
	/// page's toggle without re-triggering updateToggle.
	/// </summary>
	void onCenter(GameObject centeredObject)
	{
		int imax = homeMenus.Count;
		for (int i=0; i<imax; i++)
		{
			HomeScrollMenu menu = homeMenus[i];
			if (menu.gameObject == centeredObject)
			{
				updateActivate(i);
				currPage = i;

				holdToggle = true;
				menu.toggleMenu.value = true;
				holdToggle = false;
				adjustPageButton();
				break;
			}
		}
	}

	/// <summary>
	/// Centres the scroll view on currPage, limits the active pages around it and selects its
	/// toggle, with holdToggle preventing re-entry through updateToggle.
	/// </summary>
	void updatePageGroup()
	{
		paging.CenterOn(homeMenus[currPage].transform);

		updateActivate(currPage);

		holdToggle = true;
		homeMenus[currPage].toggleMenu.value = true;
		holdToggle = false;
	}

	/// <summary>
	/// Moves back one page; at the first page only the buttons are refreshed.
	/// </summary>
	public void prevPage()
	{
		if (currPage > 0)
		{
			currPage--;
			updatePageGroup();
		}
		adjustPageButton();
	}

	/// <summary>
	/// Moves forward one page; at the last page only the buttons are refreshed.
	/// </summary>
	public void nextPage()
	{
		if (currPage < homeMenus.Count - 1)
		{
			currPage++;
			updatePageGroup();
		}
		adjustPageButton();
	}

	public void updateToggle()
	{
		// Reacts only to a toggle turning on, and only when the change was not made by the paging
		// code.
		if (!holdToggle && UIToggle.current.value)
		{
			int imax = homeMenus.Count;
			for (int i=0; i<imax; i++)
			{
				HomeScrollMenu menu = homeMenus[i];
				if (menu.toggleMenu == UIToggle.current)
				{
					currPage = i;
					break;
				}
			}
			updatePageGroup();
			adjustPageButton();
		}
	}

	void adjustPageButton()
	{
		// The previous button is hidden on the first page and the next button on the last page.
		buttonPrev.SetActive(currPage > 0);
		buttonNext.SetActive(currPage < (homeMenus.Count - 1));
	}
}
