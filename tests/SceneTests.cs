/*
 * Loads the main scenes as a returning user and acts on them through clicks, checking page titles,
 * active menus, rewards and what the server store ends up holding. The constructor redirects
 * standard error before anything loads, so errors logged during scene loading count here, unlike
 * in the popup tests. Go is the common entry: home is reached through the splash scene and every
 * other scene through ChangeScene, then it waits for the transition overlay to close and runs ten
 * frames. Several tests finish by reloading user data from the server, so the assertions read
 * values the store holds, not only client state.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// The home, club and contract scenes as the scene table lays them out, from the player's start, with what the engine
// logs to standard error (Debug.LogException / LogError) captured; and the engine's part that those screens rely on.
[Collection("Game")]
public class SceneTests : IDisposable
{
	readonly GameTestHost host = new GameTestHost(false);
	readonly StringWriter errors = new StringWriter();
	readonly TextWriter stderr = Console.Error;
	UserSelf User { get { return UserSelf.GetInstance(); } }

	public SceneTests()
	{
		Console.SetError(errors);
		host.ReturningUser();
	}

	public void Dispose()
	{
		Console.SetError(stderr);
		host.Dispose();
	}

	/// <summary>
	/// The 5 ms sleep between ticks lets anything measured in real time move on while frames
	/// advance.
	/// </summary>
	void Frames(int count)
	{
		for (int i = 0; i < count; i++) { Engine.Tick(); System.Threading.Thread.Sleep(5); }
	}

	T Go<T>(string scene) where T : UnityEngine.Object
	{
		if (scene == ConstScene.HOME) Application.LoadLevel(ConstScene.SPLASH); else ChangeScene.Go(scene);
		// Checking the overlay as well as the level name keeps the test from acting while the
		// transition still covers the screen.
		host.Wait(() => Application.loadedLevelName == scene && !GeneralTransition.GetInstance().gameObject.activeSelf);
		Frames(10);
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	// the player acts once the loading overlay of a request is gone
	void Loaded() { host.Wait(() => ActionRequest.GetInstance().isRequestDataReady()); }

	/// <summary>
	/// Sub-menus are compared through the SubMenuItem on each menu's object, which is what the
	/// sub-menu manager returns.
	/// </summary>
	SubMenuItem Item(Component menu) { return menu.GetComponent<SubMenuItem>(); }

	void Click(Component widget) { UICamera.Notify(widget.gameObject, "OnClick", null); }

	[Fact]
	public void Home_LoadsOnItsActivityPageWithHeaderAndCompactMenu_ATabMovesToItsPage()
	{
		HomeScreen home = Go<HomeScreen>(ConstScene.HOME);
		HomeScrollMenu[] pages = home.scrollMenu.GetComponentsInChildren<HomeScrollMenu>(true);
		Assert.Equal("0201 Menu - ACTIVITY", home.pageTitleLabel.text);

		// MATCH is the third page, which matches the single true in the toggle check below.
		Click(pages.Single(p => p.currMenu == HomeScrollMenu.Menu.MATCH).toggleMenu);
		HomeHeaderNavi navi = UnityEngine.Object.FindObjectOfType<HomeHeaderNavi>();
		Click(navi.btnOption);
		Click(navi.btnHelp);
		CompactMenu compact = UnityEngine.Object.FindObjectOfType<CompactMenu>();
		UICamera.Notify(compact.btnProfile, "OnClick", null);
		// Opening the profile fills the stats list. Entry 11's title must be the upper-cased name
		// at the same index of StatString.
		UILabel lastStat = compact.containerProfile.statsList[11].transform.Find("Label Stats Title").GetComponent<UILabel>();
		Assert.Equal(BaseStats.StatString[11].ToUpper(), lastStat.text);
		UICamera.Notify(compact.btnChat, "OnClick", null);
		// Chat is clicked twice and must still be active three frames later.
		UICamera.Notify(compact.btnChat, "OnClick", null);
		Frames(3);

		Assert.Equal("0201 Menu - MATCH", home.pageTitleLabel.text);
		// Exactly one of the five page toggles is on after the tab click.
		Assert.Equal(new[] { false, false, true, false, false }, pages.Select(p => p.toggleMenu.value));
		Assert.NotNull(GameObject.Find("Popup Options(Clone)"));
		Assert.NotNull(GameObject.Find("Popup General - Help(Clone)"));
		Assert.True(compact.containerChat.gameObject.activeSelf);
		Assert.Equal("", errors.ToString());
	}

	[Fact]
	public void Home_OnceTheTutorialIsSeenAStartCentresOnTheMatchPage_ANoticeShowsWhileItsConditionHolds()
	{
		// With the tutorial marked as viewed before loading, home starts on MATCH instead of the
		// ACTIVITY page the first test sees.
		UserPersistence.GetInstance().tutorial.setTutorialViewed(true);
		HomeScreen home = Go<HomeScreen>(ConstScene.HOME);
		Assert.Equal("0201 Menu - MATCH", home.pageTitleLabel.text);
		GameObject othersNotice = home.scrollMenu.GetComponentsInChildren<HomeScrollMenu>(true).Single(p => p.currMenu == HomeScrollMenu.Menu.OTHERS).toggleNotif;
		Assert.True(home.blockNewShop.activeSelf);
		Assert.True(othersNotice.activeSelf);

		home.blockNewShop.SetActive(false);
		// The others-page notice follows the new-shop block, so hiding the block and running the
		// check again must clear the notice.
		HomeScreen.CheckContentNotification();

		Assert.False(othersNotice.activeSelf);
	}

	[Fact]
	public void ClubAndContract_LoadWithTheirHeaderOverTheMainSubMenu()
	{
		Go<HomeScreen>(ConstScene.HOME);
		ContractScreen contract = Go<ContractScreen>(ConstScene.CONTRACT);
		// Contract opens on its offer menu, which must be both the header's main sub-menu and the
		// manager's current one.
		Assert.Same(Item(contract.menuOffer), SubMenuMain.GetThis().mainSubMenu);
		Assert.Same(Item(contract.menuOffer), SubMenuManager.GetInstance().getCurrentSubMenu());
		Assert.False(contract.menuContract.gameObject.activeSelf);
		Assert.Equal("1401 Offer - Action Name", contract.footer.actionLabelLayout1.text);

		ClubScreen club = Go<ClubScreen>(ConstScene.CLUB);
		Assert.Same(Item(club.menuMain), SubMenuMain.GetThis().mainSubMenu);
		Assert.Equal(new[] { true, false, false, false, false }, new MonoBehaviour[] { club.menuMain, club.menuFixture, club.menuSuggest, club.menuOffer, club.menuSummary }.Select(m => m.gameObject.activeSelf));
		Assert.False(club.footer.nextObject.activeSelf);
		// This click only has to run without logging an error.
		Click(club.submenuExtendInfo.transform.Find("Button Number"));
		Frames(2);
		Assert.Equal("", errors.ToString());
	}

	[Fact]
	public void Contract_SigningWorksAfterVisitingSuggest()
	{
		Go<HomeScreen>(ConstScene.HOME);
		ClubScreen club = Go<ClubScreen>(ConstScene.CLUB);
		Click(club.menuMain.transform.Find("Button Suggest"));
		// Suggest starts a request, and next stays disabled while it loads. The test waits for the
		// load before going back.
		Assert.False(club.footer.nextObject.GetComponent<UIButton>().isEnabled);
		Loaded();
		Click(club.footer.backObject.transform);
		Loaded();

		Click(club.menuMain.transform.Find("Button Transfer"));
		host.Wait(() => club.menuOffer.nameLabels[0].text != "");
		// Picks the first offer not labelled as the random pro club, so the club ID compared below
		// belongs to a named club.
		Click(club.menuOffer.offerToggles[club.menuOffer.nameLabels.FindIndex(l => l.text != "1401 Offer - Random Pro Club")]);
		BaseClubContractOffer offer = club.menuOffer.getSelected();
		Click(club.footer.nextObject.transform);
		Click(club.footer.nextObject.transform);
		host.Wait(() => Application.loadedLevelName == ConstScene.HOME);

		Assert.Equal(offer.clubID, User.clubDetails.clubID);
		// The store must hold the same club, which shows the signing reached the server and not
		// only the client.
		Assert.Equal(offer.clubID, (string)host.Server.Store.UserById(User.userID)["chardata"]["club_details"]["club_id"]);
	}

	// A fixture row cloned from the list's template keeps its toggle's callback, so a played match is picked and
	// watched; watched to its end, it counts for the routine quest on client and server.
	[Fact]
	public void Match_AClonedFixtureRowPicksAPlayedMatch_WatchedToItsEndItCounts()
	{
		Go<HomeScreen>(ConstScene.HOME);
		ClubScreen club = Go<ClubScreen>(ConstScene.CLUB);
		Click(club.submenuExtendInfo.transform.Find("Button Fixture"));
		// The list's template row stays inactive, so only active children count. More than one
		// active child means cloned rows exist.
		Func<GameObject[]> rows = () => club.menuFixture.itemContainer.transform.Cast<Transform>().Select(t => t.gameObject).Where(r => r.activeSelf).ToArray();
		host.Wait(() => rows().Length > 1);
		Frames(2);
		// live == 1 marks a played match, the only kind this flow can watch to its end.
		GameObject row = rows().First(r => r.GetComponent<ClubItemFixture>().getFixtureData().live == 1);
		Click(row.transform);
		Click(club.footer.nextObject.transform);

		host.Wait(() => Application.loadedLevelName == ConstScene.MATCH);
		MatchController match = UnityEngine.Object.FindObjectOfType<MatchController>();
		host.Wait(() => !match.loadingObject.activeSelf);
		Click(match.header.viewNavigation.buttonSkip);
		Click(match.header.viewNavigation.buttonHome);
		host.Wait(() => Application.loadedLevelName == ConstScene.HOME);
		Loaded();
		// Reloading from the server makes the client's quest count come from the store, so both
		// assertions check persisted state.
		host.LoadUserData();

		JObject stored = (JObject)host.Server.Store.UserById(User.userID)["quests"]["routinequests"]["WATCHCLUBMATCH"];
		Assert.Equal(1, (int)stored["current"]);
		Assert.Equal(1, User.getRoutineQuests()["WATCHCLUBMATCH"].current);
	}

	// An ended win of the player's club watched from its competition's fixtures: the server pays what the match's popups
	// show as delivered (the performance rewards, then the win bonus), and the next load holds it.
	[Fact]
	public void Match_AnEndedWinWatchedFromItsCompetitionIsPaidWhatItsPopupsShow()
	{
		Go<HomeScreen>(ConstScene.HOME);
		CompetitionScreen screen = Go<CompetitionScreen>(ConstScene.COMPETITION);
		Click(screen.menuMain.buttonBlock[0]);
		Frames(2);
		string club = User.clubDetails.clubID;
		Click(screen.menuFixtures.fixturesBlock[screen.getSelectedCompData().fixtures.FindIndex(f => f.live == 1
			&& (f.clubHome == club && f.scoreHome > f.scoreAway || f.clubAway == club && f.scoreAway > f.scoreHome))].transform);
		Click(screen.footer.nextObject.transform);
		host.Wait(() => Application.loadedLevelName == ConstScene.MATCH);
		MatchController match = UnityEngine.Object.FindObjectOfType<MatchController>();
		host.Wait(() => !match.loadingObject.activeSelf);
		// Captured before skipping, since the skip delivers the rewards.
		int[] held = { User.cash, User.experience, User.reputation };
		Click(match.header.viewNavigation.buttonSkip);
		Transform performance = match.popupPerformance.transform.Find("Content Performance Rewards");
		// Reads the performance rewards from the popup's labels, the amounts the player is shown.
		int[] shown = new[] { "Cash", "Exp", "Fame" }.Select(r => int.Parse(performance.Find("Content/Content 2/Container " + r + " Reward/Label " + r + " Reward").GetComponent<UILabel>().text)).ToArray();
		Click(performance.Find("Button Accept"));
		Frames(2);
		int[] bonus = new[] { match.popupWinBonus.cashLabel, match.popupWinBonus.expLabel, match.popupWinBonus.fameLabel }.Select(l => int.Parse(l.text)).ToArray();
		Loaded();
		host.LoadUserData();

		Assert.True(shown.Sum() > 0 && bonus.Sum() > 0);
		// After the reload, each resource must equal its earlier value plus the shown reward plus
		// the bonus, in the order cash, experience, reputation.
		Assert.Equal(held.Select((v, i) => v + shown[i] + bonus[i]), new[] { User.cash, User.experience, User.reputation });
		Assert.Equal("", errors.ToString());
	}

	// FixedUpdate runs each frame: a cutscene types its text.
	[Fact]
	public void Engine_ACutsceneTypesItsText()
	{
		Go<HomeScreen>(ConstScene.HOME);
		// The cutscene to play is chosen through a static value before its scene loads.
		IntroCutsceneControl.CutsceneID = IntroCutsceneControl.CUTSCENE_DEPART_BRAZIL;
		QuestPopupCutscene cutscene = Go<IntroCutsceneControl>(ConstScene.INTRO_CUTSCENE).popupCutscene;

		host.Wait(() => cutscene.textNextButton.gameObject.activeSelf);

		// Line breaks are turned into spaces, since the typed text may wrap at different places.
		Assert.Equal("Pack your boots. A club in Rio wants you.", cutscene.textContent.text.Replace('\n', ' '));
	}

	// A Transform container is a placeholder of its own, not its owner's parent: the club popup's season tab
	// empties its container without destroying the other tabs, so the trophy tab shows.
	[Fact]
	public void Engine_AContainerIsNotItsOwnersParent()
	{
		Go<HomeScreen>(ConstScene.HOME);
		ClubMiniPopup popup = UtilGeneral.ShowPrefab("00 Prefab/Popups/Popup Club Mini - Content").GetComponent<ClubMiniPopup>();
		popup.setClub(User.clubData);
		// Toggle 1 opens the season tab and toggle 2 the trophy tab. Opening season first is what
		// could have removed the other tabs.
		Click(popup.toggleList[1]);
		Frames(2);
		Click(popup.toggleList[2]);
		Frames(2);

		Assert.True(popup.popupTrophy.gameObject.activeInHierarchy);
		Assert.False(popup.popupSeason.gameObject.activeSelf);
	}
}
