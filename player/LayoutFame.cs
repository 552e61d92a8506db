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
		});
	}
}
