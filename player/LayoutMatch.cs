// The match scene's layout, and the custom match viewer's that holds the same match screen: the performance, win
// bonus and statistics popups start hidden (MatchController shows the first two as the match ends, a tap on the
// footer the statistics). The debug match viewer's index list holds the indexes of the test matches the server
// serves ("AOTEST_AB00" + index).
using System.Collections.Generic;
using UnityEngine;

public static partial class Program
{
	static void LayoutMatch()
	{
		foreach (string scene in new[] { ConstScene.MATCH, "0015 Custom Match Viewer" })
			Engine.LayoutScene(scene, () =>
			{
				MatchController match = Find<MatchController>();
				foreach (Component popup in new Component[] { match.popupPerformance, match.popupWinBonus, match.popupStatistics })
					popup.gameObject.SetActive(false);
				// the footer's report bar opens the statistics, their trigger closes them
				GameObject stats = match.popupStatistics.gameObject;
				EventDelegate.Set(match.footer.gameObject.AddComponent<UIButton>().onClick, () => stats.SetActive(true));
				EventDelegate.Set(match.popupStatistics.eventTrigger.onClick, () => stats.SetActive(false));
				// each result popup's Accept closes it as its tween ends (the match goes on from there)
				GameObject performance = match.popupPerformance.gameObject;
				EventDelegate.Set(Accept(match.popupPerformance, "Content Performance Rewards").onFinished, () => performance.SetActive(false));
				EventDelegate.Set(Accept(match.popupWinBonus, "Content Match Rewards").onFinished, match.popupWinBonus.hide);
				CustomMatchViewer viewer = Find<CustomMatchViewer>();
				if (viewer != null) Button(viewer, "Debug", viewer.debugMenu);
			});
		Engine.LayoutScene("0014 Debug Match Viewer", () =>
		{
			DebugMatchViewer viewer = Find<DebugMatchViewer>();
			viewer.popupListMatchIndex.items = new List<string> { "0", "1", "2" };
			Button(viewer, "Play", viewer.endPrepare);
		});
	}

	// A match result popup's Accept button, the tween its code finds by path.
	static UIPlayTween Accept(Component popup, string content)
	{
		return popup.transform.Find(content + "/Button Accept").GetComponent<UIPlayTween>();
	}
}
