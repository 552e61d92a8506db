using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Home's buttons, as the home scene lays them out on its pages, tapped from home: each loads its screen, whose header's
// home button leads back home; a feature's button stays locked below its unlock level; the footer's back steps back a
// sub-menu, then home, the preview's back to the scene it came from. What the engine logs to standard error is captured.
[Collection("Game")]
public class HomeNavigationTests : IDisposable
{
	readonly GameTestHost host = new GameTestHost(false);
	readonly StringWriter errors = new StringWriter();
	readonly TextWriter stderr = Console.Error;

	public HomeNavigationTests()
	{
		Console.SetError(errors);
		host.ReturningUser();
	}

	public void Dispose()
	{
		Console.SetError(stderr);
		host.Dispose();
	}

	void Loaded(string scene)
	{
		host.Wait(() => Application.loadedLevelName == scene && !GeneralTransition.GetInstance().gameObject.activeSelf);
		for (int i = 0; i < 5; i++) Engine.Tick();
		Idle();
	}

	// a screen's request in flight holds the taps (the game's loading popup)
	void Idle() { host.Wait(() => ActionRequest.GetInstance().isRequestDataReady()); }

	static void Click(Component widget) { UICamera.Notify(widget.gameObject, "OnClick", null); }

	// taps the screen header's home button
	void GoHome()
	{
		Click(UnityEngine.Object.FindObjectsOfType<ChangeScene>().Single(c => c.sceneID == ConstScene.SceneID.HOME));
		Loaded(ConstScene.HOME);
	}

	// taps the tab of the button's page, then the button
	static void Tap(ConstScene.SceneID scene)
	{
		HomeScrollMenu[] pages = UnityEngine.Object.FindObjectOfType<HomeScreen>().scrollMenu.GetComponentsInChildren<HomeScrollMenu>(true);
		ChangeScene button = pages.SelectMany(p => p.GetComponentsInChildren<ChangeScene>(true)).Single(c => c.sceneID == scene);
		Click(pages.Single(p => p.GetComponentsInChildren<ChangeScene>(true).Contains(button)).toggleMenu);
		Click(button);
	}

	[Fact]
	public void Home_EachButtonLoadsItsScreen_FromAnyPage()
	{
		host.Server.Store.UserById(UserPersistence.GetUserID())["chardata"]["level"] = 5;
		Application.LoadLevel(ConstScene.SPLASH);
		Loaded(ConstScene.HOME);
		Assert.False(UnityEngine.Object.FindObjectOfType<HomeScreen>().premiumButton.buttonActive.isEnabled);
		HomeHeaderNavi navi = UnityEngine.Object.FindObjectOfType<HomeHeaderNavi>();
		Click(navi.playSound);
		Click(navi.playSound);
		Assert.NotEqual("", navi.timeLabel.text);

		var screens = new[] { (ConstScene.SceneID.CLUB, ConstScene.CLUB), (ConstScene.SceneID.COMPETITION, ConstScene.COMPETITION),
			(ConstScene.SceneID.CHALLENGE, ConstScene.CHALLENGE), (ConstScene.SceneID.TRAINING, ConstScene.TRAINING),
			(ConstScene.SceneID.QUEST, ConstScene.QUEST), (ConstScene.SceneID.SIDEJOB, ConstScene.SIDEJOB),
			(ConstScene.SceneID.GIFTBOX, ConstScene.GIFTBOX), (ConstScene.SceneID.CARD, ConstScene.CARD),
			(ConstScene.SceneID.LOTTERY, ConstScene.LOTTERY), (ConstScene.SceneID.EQUIPMENT, ConstScene.EQUIPMENT),
			(ConstScene.SceneID.CONSUMABLES, ConstScene.CONSUMABLES), (ConstScene.SceneID.SHOP_EQUIP, ConstScene.SHOP_EQUIP),
			(ConstScene.SceneID.FAME_STATUS, ConstScene.FAME), (ConstScene.SceneID.FAME_LEADERBOARD, ConstScene.FAME) };
		foreach (var (id, scene) in screens)
		{
			Tap(id);
			Loaded(scene);
			GoHome();
		}
		Click(UnityEngine.Object.FindObjectOfType<HomeScreen>().itemMatch.itemPressConf);
		Loaded(ConstScene.PRESS_CONFERENCE);
		GoHome();
		Assert.Equal("", errors.ToString());
	}

	[Fact]
	public void Back_StepsBackFromTheClubsFixtures_ThenGoesHome()
	{
		host.Server.Store.UserById(UserPersistence.GetUserID())["chardata"]["level"] = 5;
		Application.LoadLevel(ConstScene.SPLASH);
		Loaded(ConstScene.HOME);
		Tap(ConstScene.SceneID.CLUB);
		Loaded(ConstScene.CLUB);
		ClubScreen club = UnityEngine.Object.FindObjectOfType<ClubScreen>();
		Click(club.submenuExtendInfo.transform.Find("Button Fixture"));
		Assert.True(club.menuFixture.gameObject.activeSelf);

		Click(club.footer.backObject.transform);
		Assert.Equal(new[] { true, false }, new[] { club.menuMain.gameObject.activeSelf, club.menuFixture.gameObject.activeSelf });
		Assert.Equal(new[] { "1101 Main - Title" }, SubMenuMain.GetThis().indicatorLabels.Where(l => l.gameObject.activeSelf).Select(l => l.text));
		Idle();
		// the prematch's preview goes back to the scene it came from
		Click(club.menuMain.prematchButton);
		Loaded(ConstScene.PREVIEW);
		Click(UnityEngine.Object.FindObjectOfType<GeneralFooter>().backObject.transform);
		Loaded(ConstScene.CLUB);
		Click(UnityEngine.Object.FindObjectOfType<ClubScreen>().footer.backObject.transform);
		Loaded(ConstScene.HOME);
		Assert.Equal("", errors.ToString());
	}

	[Fact]
	public void Home_ChallengeIsLockedAtLevelOne_OpenPastItsUnlockLevel()
	{
		Application.LoadLevel(ConstScene.SPLASH);
		Loaded(ConstScene.HOME);
		HomeScreen home = UnityEngine.Object.FindObjectOfType<HomeScreen>();
		Tap(ConstScene.SceneID.CHALLENGE);
		for (int i = 0; i < 5; i++) Engine.Tick();
		Assert.True(home.challengeButton.isLocked);
		Assert.Equal(ConstScene.HOME, Application.loadedLevelName);

		int unlock = SystemConfig.GetInstance().config.confLockedFeature["challenge"][0];
		host.Server.Store.UserById(UserSelf.GetInstance().userID)["chardata"]["level"] = unlock;
		Application.LoadLevel(ConstScene.SPLASH);
		Engine.Tick();
		Loaded(ConstScene.HOME);
		Tap(ConstScene.SceneID.CHALLENGE);
		Loaded(ConstScene.CHALLENGE);
		Assert.Equal("", errors.ToString());
	}
}
