// The fame scene's layout: the header over the player's fame status; the leaderboard sub-menu (a page of eight ranks)
// starts hidden.
using UnityEngine;

public static partial class Program
{
	static void LayoutFame()
	{
		foreach (string rows in new[] { "rankLabel", "nameLabel", "fameLabel" }) Engine.SetSlots(typeof(FameMenuLeaderboard), rows, 8);
		Engine.LayoutScene(ConstScene.FAME, () =>
		{
			FameScreen screen = Find<FameScreen>();
			screen.menuLeaderboard.gameObject.AddComponent<FameMenuLeaderboard>();
			Header(Menu(screen.menuStatus, "0901 Status - Title"), Menu(screen.menuLeaderboard, "0901 Leaderboard - Title"));
			Ways(screen.footer, Find<SubMenuMain>());
			// the header's tabs open the status and the leaderboard; the leaderboard's page and category buttons
			Button(Find<SubMenuMain>(), "Status", () => ChangeSubMenu.Go(screen.menuStatus));
			Button(Find<SubMenuMain>(), "Leaderboard", () => ChangeSubMenu.Go(screen.menuLeaderboard));
			FameMenuLeaderboard board = screen.menuLeaderboard.GetComponent<FameMenuLeaderboard>();
			Button(board, "Next Page", board.nextPage);
			Button(board, "Prev Page", board.prevPage);
			Button(board, "Next Leaderboard", board.nextLeaderboard);
		});
	}
}
