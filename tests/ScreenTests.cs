/*
 * Drives the competition, quest, fame and side job scenes through host.Load and compares what each
 * screen shows with the test server's store. Several tests edit that store, or the client's user
 * data, before loading to set up a case. Click ticks five frames after each OnClick so callers
 * read settled state, and Open clicks a tab of whatever sub-menu is current. City builds one
 * city's quest progress with a single active quest whose condition is already met, used both to
 * seed the store and to overwrite client progress. Standard error is captured from construction,
 * and most tests require it to stay empty.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// The competition, quest, fame (and side job) screens, loaded as scenes and driven through their own menus and footer actions.
[Collection("Game")]
public class ScreenTests : IDisposable
{
	readonly GameTestHost host = new GameTestHost();
	readonly TextWriter stderr = Console.Error;
	readonly StringWriter errors = new StringWriter();
	UserSelf User { get { return UserSelf.GetInstance(); } }

	public ScreenTests() { Console.SetError(errors); }

	public void Dispose() { Console.SetError(stderr); host.Dispose(); }

	static void Frames() { for (int i = 0; i < 5; i++) Engine.Tick(); }

	/// <summary>
	/// Every click advances five frames, so no caller has to tick after it.
	/// </summary>
	static void Click(Component c) { UICamera.Notify(c.gameObject, "OnClick", null); Frames(); }

	// a tab of the picked competition's sub-menus
	static void Open(string tab) { Click(SubMenuManager.GetInstance().getCurrentSubMenu().transform.Find("Button " + tab)); }

	static string Text(GameObject row, string path) { return row.transform.Find(path).GetComponent<UILabel>().text; }

	// A city's quest progress: one finished quest active on its spot.
	static JObject City(string questId, string spot, int target)
	{
		// Setting current equal to target makes the quest ready to claim. Spots A to G each start
		// with null linear and side entries.
		return new JObject
		{
			["active"] = new JArray(new JObject { ["quest_id"] = questId, ["spot"] = spot, ["type"] = "linear", ["conditions"] = JArray.Parse("[{'current': " + target + ", 'target': " + target + "}]") }),
			["spots_data"] = new JObject("ABCDEFG".Select(s => new JProperty(s.ToString(), new JObject { ["linear"] = null, ["side"] = null })))
		};
	}

	[Theory]
	[InlineData(ConstScene.COMPETITION, typeof(CompMenuMain))]
	[InlineData(ConstScene.QUEST, typeof(QuestMenuMain))]
	[InlineData(ConstScene.FAME, typeof(SubMenuItem))]
	[InlineData(ConstScene.SIDEJOB, typeof(SidejobMenuMain))]
	public void Scene_LoadsWithItsHeaderOverTheMainSubMenu(string scene, Type mainMenu)
	{
		// Reset so fame opens on its main sub-menu; the leaderboard test sets it to 1.
		FameScreen.SubmenuNext = 0;
		host.Load<MonoBehaviour>(scene);

		SubMenuItem main = SubMenuMain.GetThis().mainSubMenu;
		// Fame's main menu has only the generic SubMenuItem, so its case checks that one is there.
		// The single-item list check shows that no other sub-menu has been registered yet.
		Assert.Single(main.gameObject.GetComponents(mainMenu));
		Assert.True(main.gameObject.activeInHierarchy);
		Assert.Equal(new[] { main }, SubMenuManager.GetInstance().getSubMenuList());
		Assert.Equal("", errors.ToString());
	}

	[Fact]
	public void Competition_ShowsStandingsCupAndPlayerRanking()
	{
		CompetitionScreen screen = host.Load<CompetitionScreen>(ConstScene.COMPETITION);
		host.Wait(() => screen.menuMain.baseContent.activeSelf);
		GameServer.Store store = host.Server.Store;
		// The player's own league is the first LEAGUE whose clubs include the player's club ID.
		JObject league = store.Comps.First(c => (string)c["comp_type"] == "LEAGUE" && c["clubs"].Any(id => (string)id == User.clubDetails.clubID));
		JObject cup = store.Comps.First(c => (string)c["comp_type"] == "CUP");
		// The expected standings are worked out from the store at its current time, as the server
		// would do.
		JObject view = GameServer.Competition.View(store, league, GameServer.Store.Now(), User.clubDetails.clubID);
		Assert.Equal(new[] { (string)league["name"], (string)cup["name"] }, screen.menuMain.labelName.Take(2).Select(l => l.text));

		Click(screen.menuMain.buttonBlock[0]);
		Open("Standing");
		// Rank 0 in the view is shown as position "1".
		string leader = ((JObject)view["club_standing"]).Properties().First(p => (int)p.Value["rank"] == 0).Name;
		Assert.Equal((string)store.Club(leader)["name"], Text(screen.menuStanding.standingBlock[0], "Content Label/Label Club Name"));
		Assert.Equal("1", Text(screen.menuStanding.standingBlock[0], "Content Label/Label Position"));

		Open("Player Ranking");
		Assert.Equal((string)view["player_standing"]["scorer"][0]["name"], screen.menuPlayer.standingItemList[0].playerNameLabel.text);

		Click(screen.footer.backObject.transform);
		Click(screen.menuMain.buttonBlock[1]);
		Open("Standing");
		CompItemCup shown = UnityEngine.Object.FindObjectsOfType<CompItemCup>().Single(b => b.gameObject.activeSelf);
		// Fixtures are grouped by round in first-seen order. Rounds 0 and 1 fill columns A and B,
		// and round 2 is the single final in C.
		var rounds = ((JArray)cup["fixtures"]).GroupBy(f => (int)f["round"]).Select(r => r.Select(f => (string)store.Club((string)f["club_home"])["name"] + "-" + (string)store.Club((string)f["club_away"])["name"])).ToList();
		Assert.Equal(rounds[0], shown.blockA.Select(b => b.labelClubName1.text + "-" + b.labelClubName2.text));
		Assert.Equal(rounds[1], shown.blockB.Select(b => b.labelClubName1.text + "-" + b.labelClubName2.text));
		Assert.Equal(rounds[2].Single(), shown.blockC.labelClubName1.text + "-" + shown.blockC.labelClubName2.text);
		Assert.Equal("", errors.ToString());
	}

	[Fact]
	public void Competition_CupOfTwoRoundsShowsThemInItsLastTwoColumns()
	{
		GameServer.Store store = host.Server.Store;
		JObject cup = store.Comps.First(c => (string)c["comp_type"] == "CUP");
		JArray fixtures = (JArray)cup["fixtures"];
		// the cup from its semi-finals on, fetched afresh
		foreach (JToken quarterFinal in fixtures.Where(f => (int)f["round"] == 0).ToList()) quarterFinal.Remove();
		foreach (JToken f in fixtures) f["round"] = (int)f["round"] - 1;
		cup["round_name"].First.Remove();
		CompFixtureGetter.Destroy();
		CompetitionScreen screen = host.Load<CompetitionScreen>(ConstScene.COMPETITION);
		host.Wait(() => screen.menuMain.baseContent.activeSelf);

		Click(screen.menuMain.buttonBlock[1]);
		Open("Standing");
		CompItemCup shown = UnityEngine.Object.FindObjectsOfType<CompItemCup>().Single(b => b.gameObject.activeSelf);
		var rounds = fixtures.GroupBy(f => (int)f["round"]).Select(r => r.Select(f => (string)store.Club((string)f["club_home"])["name"] + "-" + (string)store.Club((string)f["club_away"])["name"])).ToList();
		// With only two rounds, column A is hidden and its round label left empty, and the rounds
		// move into B and C.
		Assert.All(shown.blockA, b => Assert.False(b.gameObject.activeSelf));
		Assert.Equal("", screen.menuCup.finalRoundLabel[0].text);
		Assert.Equal(rounds[0], shown.blockB.Select(b => b.labelClubName1.text + "-" + b.labelClubName2.text));
		Assert.Equal(rounds[1].Single(), shown.blockC.labelClubName1.text + "-" + shown.blockC.labelClubName2.text);
		Assert.Equal("", errors.ToString());
	}

	[Fact]
	public void Quest_FinishedQuestIsClaimedThenTheNextQuestsChallengePlayed()
	{
		JObject stored = host.Server.Store.UserById(User.userID);
		// Seeds the server with a finished quest at spot A, then reloads so the client starts from
		// the same progress.
		stored["quests"]["progress"]["CTY001"] = City("QST0001", "A", 2);
		host.LoadUserData();
		// Marked as watched so no cutscene comes between the clicks and the quest screens.
		UserPersistence.GetInstance().quest.setCutsceneWatched("CSQ0001");
		QuestScreen screen = host.Load<QuestScreen>(ConstScene.QUEST);
		Transform spotA = screen.menuMain.spotContainer.GetChild(0).Find("Spot A");
		Action heldAsOnServer = () =>
		{
			JObject ch = (JObject)stored["chardata"];
			Assert.Equal(new[] { (int)ch["cash"], (int)ch["experience"], (int)ch["energy"] }, new[] { User.cash, User.experience, User.energy });
			// Both sides are serialised the same way, through QuestCity, so field order and
			// defaults do not affect the comparison.
			Assert.Equal(JObject.FromObject(stored["quests"]["progress"]["CTY001"].ToObject<BaseUserSelf.QuestCity>()).ToString(), JObject.FromObject(User.progress["CTY001"]).ToString());
		};

		Click(spotA);
		Assert.Equal("First Steps", screen.menuDetails.titleLabel.text);
		Click(screen.footer.nextObject.transform);
		host.Wait(() => screen.popupConfirmation.popupReward.gameObject.activeSelf);
		heldAsOnServer();
		// After the claim, spot A's linear entry records the claimed quest.
		Assert.Equal("QST0001", User.progress["CTY001"].spotsData["A"].linear);

		Click(spotA);
		Assert.Equal("Street Duel", screen.menuDetails.titleLabel.text);
		Click(screen.footer.nextObject.transform);
		Assert.True(screen.popupConfirmation.popupChallengeConfirmation.activeSelf);
		ChallengeMenuMatch match = screen.menuMatch;
		UIButton action = match.actionButtonList[0].GetComponent<UIButton>();
		// Faster playback shortens the waits between the challenge's turns.
		foreach (WellFired.USSequencer sequence in match.dataHolder.animationSequence) sequence.PlaybackRate = 100;
		Click(screen.popupConfirmation.popupChallengeConfirmation.transform.Find("Button Yes"));
		// Clicks the action whenever it becomes enabled until the match view closes, so any number
		// of turns is played.
		while (match.gameObject.activeSelf)
		{
			host.Wait(() => action.enabled || !match.gameObject.activeSelf);
			if (action.enabled) UICamera.Notify(action.gameObject, "OnClick", null);
		}
		Assert.True(screen.popupInfo.popupResultChallenge.activeSelf);
		heldAsOnServer();
		// The store's condition count tells whether the server counted a win. The animation and
		// the result popup must agree with it.
		bool won = (int)stored["quests"]["progress"]["CTY001"]["active"][0]["conditions"][0]["current"] == 1;
		Assert.Equal(won, match.playerSelector.animationClip == match.dataHolder.challengeWinAnim);
		Assert.Equal(won, screen.popupInfo.popupResultChallenge.transform.Find("Content Result - Win").gameObject.activeSelf);
		// The client's randomizer must have drawn as many values as the server recorded, which
		// keeps the two in step.
		Assert.Equal((int)stored["account"]["randcount"], UtilRandomizer.GetInstance().mainRandomizer.randCount);
		Assert.Equal("", errors.ToString());
	}

	[Fact]
	public void Fame_LeaderboardListsAndPagesRanks()
	{
		host.Load<HomeScreen>(ConstScene.HOME);
		host.Wait(() => FameLeaderboardGetter.GetInstance().getLeaderboardData().Count > 0);
		FameScreen.SubmenuNext = 1;
		FameMenuLeaderboard board = host.Load<FameScreen>(ConstScene.FAME).menuLeaderboard.GetComponent<FameMenuLeaderboard>();
		// Fetches 15 ranks directly. The first page shows 8, and the next page shows ranks 8
		// onward, 7 names.
		JArray ranks = (JArray)host.Call(cb => ProfileRequestHandler.GetLeaderboardRank(0, 0, 15, cb))["ranklist"];

		Assert.True(board.gameObject.activeInHierarchy);
		Assert.Equal(ranks.Take(8).Select(r => (string)r["name"]), board.nameLabel.Select(l => l.text));
		Click(board.transform.Find("Button Next Page"));
		host.Wait(() => board.nameLabel[0].text == (string)ranks[8]["name"]);
		Assert.Equal(ranks.Skip(8).Select(r => (string)r["name"]), board.nameLabel.Select(l => l.text));
	}

	[Fact]
	public void Quest_ChangeCityFromTheMapIsPaidAndHeldByTheServer()
	{
		// Sets the level to the first value of the feature's lock entry so changing city is
		// allowed.
		User.level = SystemConfig.GetInstance().config.confLockedFeature[ConstFeature.QUEST_CHANGECITY][0];
		QuestScreen screen = host.Load<QuestScreen>(ConstScene.QUEST);
		JObject ch = (JObject)host.Server.Store.UserById(User.userID)["chardata"];
		// Expected cash after paying CTY002's transfer cost, checked on both client and store.
		int cash = User.cash - SystemQuest.GetInstance().getSystemQuestCityDataById("CTY002").transferCost;

		Click(screen.footer.nextObject.transform);
		Assert.True(screen.popupConfirmation.popupChangeCity.activeSelf);
		// The second entry of the city list is expected to be CTY002.
		UICamera.Notify(screen.popupConfirmation.popupChangeCity.GetComponent<QuestPopupChangeCity>().container.GetChild(1).gameObject, "OnClick", null);
		Assert.True(screen.popupInfo.popupFlightAnimation.gameObject.activeSelf);
		host.Wait(() => (string)host.Server.Store.UserById(User.userID)["quests"]["curr_cityid"] == "CTY002");

		Assert.Equal(new[] { cash, cash }, new[] { User.cash, (int)ch["cash"] });
		Assert.Equal("CTY002", User.currCityID);
		Frames();
		// After the move, the spot container holds only the new city's map.
		Assert.Equal(new[] { "Quest City - CTY002" }, screen.menuMain.spotContainer.Cast<Transform>().Select(t => t.name));
	}

	[Fact]
	public void Quest_ChallengeWithTooLittleEnergyShowsEnergyFailed()
	{
		// With no energy, next must stop at the energy popup before any challenge opens.
		User.energy = 0;
		QuestMenuDetails.SetQuest("QST0002");
		QuestScreen screen = host.Load<QuestScreen>(ConstScene.QUEST);

		Click(screen.footer.nextObject.transform);

		Assert.True(screen.popupConfirmation.popupEnergyFailed.activeSelf);
		Assert.False(screen.popupConfirmation.popupChallengeConfirmation.activeSelf);
		Assert.False(screen.menuMatch.gameObject.activeSelf);
	}

	[Fact]
	public void Quest_ClaimOfAQuestTheServerNoLongerHoldsShowsQuestExpired()
	{
		// The client alone believes QST0003 is finished, while the store does not hold it, so the
		// claim has to end in the expired popup.
		User.progress["CTY001"] = City("QST0003", "B", 1).ToObject<BaseUserSelf.QuestCity>();
		QuestMenuDetails.SetQuest("QST0003");
		QuestScreen screen = host.Load<QuestScreen>(ConstScene.QUEST);

		Click(screen.footer.nextObject.transform);
		host.Wait(() => screen.popupConfirmation.popupQuestExpired.activeSelf);

		Assert.False(screen.popupConfirmation.popupReward.gameObject.activeSelf);
		Assert.Equal("", errors.ToString());
	}
}
