using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class HomeRulesTests
{
	public HomeRulesTests()
	{
		// Resets the engine and the shared singletons so each test starts from empty state.
		Engine.Reset();
		UtilGeneral.DestroyInstance();
		FameLeaderboardGetter.Destroy();
	}

	[Theory]
	[InlineData(2, false)]
	[InlineData(3, true)]
	public void TodoRoutine_ShowsTheCheckOnlyWhenTheTargetIsReached(int current, bool completed)
	{
		GameObject block = new GameObject("todo");
		TodoContent content = block.AddComponent<TodoContent>();
		TodoQuestRoutine routine = block.AddComponent<TodoQuestRoutine>();

		routine.initialize("WATCHCLUBMATCH", new BaseUserSelf.QuestRoutine { current = current, target = 3 });

		Assert.Equal(completed, routine.isCompleted());
		Assert.Equal(completed, content.check.enabled);
	}

	[Fact]
	public void Leaderboard_KeepsRanksByIndexAndServesALoadedRangeAtOnce()
	{
		FameLeaderboardGetter.GetInstance().syncLeaderboardData(JArray.Parse(@"[{
			'categorytype': 1, 'categoryname': 'fame', 'lastindex': 4, 'selfindex': 1,
			'ranklist': [ { 'index': 0, 'rank': 1, 'name': 'A', 'fame': 900 }, { 'index': 1, 'rank': 2, 'name': 'B', 'fame': 800 } ]
		}]"));
		BaseLeaderboardData board = FameLeaderboardGetter.GetInstance().getLeaderboardData()[0];
		bool served = false;

		// Ranks 0 and 1 were already synced, so the callback runs before getRankRange returns.
		FameLeaderboardGetter.GetInstance().getRankRange(board, 0, 1, () => served = true);

		Assert.True(served);
		// lastindex 4 sizes the list to five entries; only indices 0 and 1 were sent, so index 2
		// stays null.
		Assert.Equal(5, board.rankDataList.Count);
		Assert.Equal("B", board.rankDataList[1].name);
		Assert.Null(board.rankDataList[2]);
	}
}
