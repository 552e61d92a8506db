using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// The server stand-in's answers and seed as the client's screens use them: transfer code, login rewards,
// standings, the cup, the debug viewer's test match.
[Collection("Game")]
public class ServerAnswerTests : IDisposable
{
	readonly GameTestHost host = new GameTestHost();
	UserSelf User { get { return UserSelf.GetInstance(); } }

	public void Dispose() { host.Dispose(); }

	// The competition screen showing a competition of the club, with a sub-menu of type T under it, laid out
	// as the scene holds it: in a scroll view panel, its container (a child of the menu) set by layout.
	T CompetitionMenu<T>(string compType, Action<T, Transform> layout) where T : MonoBehaviour
	{
		Engine.RegisterScene(ConstScene.COMPETITION, typeof(SubMenuMain), typeof(CompetitionScreen));
		Application.LoadLevel(ConstScene.COMPETITION);
		host.Wait(() => Application.loadedLevelName == ConstScene.COMPETITION);
		Engine.Tick();
		CompetitionScreen screen = UnityEngine.Object.FindObjectOfType<CompetitionScreen>();
		int synced = -1;
		CompFixtureGetter.GetInstance().getCompFixtures(null, t => synced = t);
		host.Wait(() => synced >= 0);
		screen.viewFixture(CompFixtureGetter.GetInstance().getClubComp().Values.Single(c => c.compType == compType).groupID);

		GameObject panel = new GameObject("Scroll View");
		panel.transform.parent = screen.transform;
		panel.AddComponent<UIPanel>();
		panel.AddComponent<UIScrollView>();
		GameObject menu = new GameObject("Menu " + compType);
		menu.SetActive(false);
		menu.transform.parent = panel.transform;
		menu.AddComponent<UIScrollView>();
		menu.AddComponent<SubMenuItem>();
		T item = menu.AddComponent<T>();
		GameObject container = new GameObject("Container");
		container.transform.parent = menu.transform;
		layout(item, container.transform);
		menu.SetActive(true);
		return item;
	}

	static UILabel Label(Component block, string path)
	{
		return block.transform.Find(path).GetComponent<UILabel>();
	}

	[Fact]
	public void Login_WrongTransferCodeShowsTheInvalidCodePopupOnce()
	{
		PopupInputTransferCode popup = new GameObject("PopUp Input Transfer Code").AddComponent<PopupInputTransferCode>();
		popup.inputCode.value = "NOSUCHCODE";
		UICamera.Notify(popup.btnLoad.gameObject, "OnClick", null);
		Func<Transform[]> shown = () => UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.name.StartsWith("General - PopUp Loading")).ToArray();
		host.Wait(() => shown().Length > 0);
		Engine.Run(() => false, 0.5);

		Transform box = Assert.Single(shown());
		Assert.Equal(Localization.Get("0102 Restore Code - Info Not Valid"), Label(box, "Retry Box/Container Popup/Label Info").text);
	}

	[Fact]
	public void Login_EachDailyRewardDayDrawsItsItem()
	{
		foreach (BaseDailyLogin.RewardsInfo day in UserAccount.GetInstance().loginInfo.dailyrewards.loginRewards.slotRewards)
		{
			DailyRewardContent content = new GameObject("Daily Reward").AddComponent<DailyRewardContent>();
			content.setReward(day, false);

			Assert.False(string.IsNullOrEmpty(content.iconSprite.spriteName), day.rwdType);
			Assert.NotEqual(UtilTextFormat.FormatNumber(0), content.valueLabel.text);
		}
	}

	[Fact]
	public void Competition_StandingShowsTheLeaderFirst()
	{
		CompMenuStanding menu = CompetitionMenu<CompMenuStanding>("LEAGUE", (m, c) => m.standingContainer = c);
		BaseCompetitionData league = CompFixtureGetter.GetInstance().getClubComp().Values.Single(c => c.compType == "LEAGUE");
		var leader = league.clubStanding.OrderByDescending(p => p.Value.point).ThenByDescending(p => p.Value.goalDiff).ThenByDescending(p => p.Value.goal).First();

		Assert.Equal(UtilTextFormat.FormatNumber(1), Label(menu.standingBlock[0].transform, "Content Label/Label Position").text);
		Assert.Equal(league.clubName[leader.Key], Label(menu.standingBlock[0].transform, "Content Label/Label Club Name").text);
		Assert.Equal(UtilTextFormat.FormatNumber(league.clubStanding.Count), Label(menu.standingBlock[league.clubStanding.Count - 1].transform, "Content Label/Label Position").text);
	}

	[Fact]
	public void Competition_CupShowsTheClubsWayToTheFinal()
	{
		CompMenuCup menu = CompetitionMenu<CompMenuCup>("CUP", (m, c) => { m.finalContainer = c; c.gameObject.AddComponent<UIWidget>(); });
		BaseCompetitionData cup = CompFixtureGetter.GetInstance().getClubComp().Values.Single(c => c.compType == "CUP");
		string club = User.clubDetails.clubID;
		CompBlockCup final = UnityEngine.Object.FindObjectsOfType<CompItemCup>().Single(i => i.name == "Block [0]").blockC;

		Assert.Equal(new[] { 4, 2, 1 }, cup.cupRecord.Select(r => r.Count));
		Assert.False(cup.clubState.eliminated);
		Assert.Equal(cup.roundName.Last(), cup.clubState.state);
		Assert.Equal(cup.clubName[club], final.labelClubName1.text);
		Assert.Equal(UtilColor.GetInstance().colorClubSelf, final.labelClubName1.color);
		Assert.Equal(Localization.Get(cup.roundName.Last()), menu.finalRoundLabel[2].text);
	}

	[Fact]
	public void Match_DebugViewerPlaysItsFirstTestMatch()
	{
		Program.RegisterScenes();
		Engine.RegisterScene("0015 Custom Match Viewer", typeof(CustomMatchViewer), typeof(MatchController));
		Application.LoadLevel("0014 Debug Match Viewer");
		host.Wait(() => Application.loadedLevelName == ConstScene.LOADING);
		host.Wait(() => Application.loadedLevelName == "0014 Debug Match Viewer");
		Engine.Tick();
		UnityEngine.Object.FindObjectOfType<DebugMatchViewer>().endPrepare();
		host.Wait(() => Application.loadedLevelName == "0015 Custom Match Viewer");
		MatchController match = UnityEngine.Object.FindObjectOfType<MatchController>();
		host.Wait(() => !match.loadingObject.activeSelf);
		UICamera.Notify(match.header.viewNavigation.buttonSkip.gameObject, "OnClick", null);
		host.Wait(() => !match.header.viewNavigation.buttonSkip.isEnabled);

		JToken test = host.Server.Store.World["testmatches"]["AOTEST_AB000"];
		Assert.Equal(new[] { (int)test["goals_home"], (int)test["goals_away"] }, match.getScore());
	}
}
