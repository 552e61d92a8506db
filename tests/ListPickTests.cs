/*
 * Checks that a tapped list item is the one acted on. Among the competition's fixture toggles only
 * the last tap stays on, and the match then loads with that row's clubs. A confirmed side job
 * starts on the server with its energy spent. Anything written to standard error fails either
 * test.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Lists whose tapped item is the one picked: the competition's fixture rows (one toggle group) and the side jobs' buttons.
[Collection("Game")]
public class ListPickTests : IDisposable
{
	readonly GameTestHost host = new GameTestHost();
	readonly TextWriter stderr = Console.Error;
	readonly StringWriter errors = new StringWriter();
	UserSelf User { get { return UserSelf.GetInstance(); } }

	public ListPickTests()
	{
		Console.SetError(errors);
		// Adds a GeneralTransition object before any screen is loaded.
		new GameObject("Transition").AddComponent<GeneralTransition>();
	}

	public void Dispose() { Console.SetError(stderr); host.Dispose(); }

	/// <summary>
	/// Each tap runs a frame so the toggle group and popups update before the next check.
	/// </summary>
	static void Click(Component c) { UICamera.Notify(c.gameObject, "OnClick", null); Engine.Tick(); }

	[Fact]
	public void Competition_LastFixtureRowTappedIsTheOneWatched()
	{
		CompetitionScreen screen = host.Load<CompetitionScreen>(ConstScene.COMPETITION);
		host.Wait(() => screen.menuMain.baseContent.activeSelf);
		Click(screen.menuMain.buttonBlock[0]);
		UIToggle[] rows = screen.menuFixtures.fixturesBlock.Select(r => r.GetComponent<UIToggle>()).ToArray();
		UIButton watch = screen.footer.nextObject.GetComponent<UIButton>();

		Click(rows[0]);
		// Tapping a fixture with live -1 must leave the watch button disabled.
		Click(rows[screen.getSelectedCompData().fixtures.FindIndex(f => f.live == -1)]);
		Assert.False(watch.isEnabled);
		Click(rows[5]);
		// Row 5 alone is on, with the earlier toggles cleared by the group.
		Assert.Equal(new[] { rows[5] }, rows.Where(r => r.value));
		Transform row = rows[5].transform.Find("Content");
		string[] clubs = { row.Find("Label Name Club 1").GetComponent<UILabel>().text, row.Find("Label Name Club 2").GetComponent<UILabel>().text };
		Click(watch);
		host.Wait(() => Application.loadedLevelName == ConstScene.MATCH);
		MatchController match = UnityEngine.Object.FindObjectOfType<MatchController>();
		host.Wait(() => !match.loadingObject.activeSelf);

		Assert.Equal(clubs, new[] { match.header.labelClubHome.text, match.header.labelClubAway.text });
		Assert.Equal("", errors.ToString());
	}

	[Fact]
	public void Sidejob_TappedJobStartsOnTheServerOnceConfirmed()
	{
		SidejobMenuMain menu = host.Load<SidejobScreen>(ConstScene.SIDEJOB).menuMain;
		SidejobContent job = menu.contentList[1];
		// The job is expected to cost 15 energy, checked in UserSelf and in the server's stored
		// chardata.
		int energy = User.energy - 15;

		Click(job.actionButton);
		GeneralPopupConfirmation popup = UnityEngine.Object.FindObjectOfType<GeneralPopupConfirmation>();
		Click(popup.containerAcceptCancel.transform.Find("Button OK"));
		Click(popup.containerAcceptCancel.transform.Find("Button OK"));
		host.Wait(() => User.activejobs.Count == 1);

		// The server must hold exactly one active job, the second entry's SJB02.
		Assert.Equal("SJB02", (string)host.Server.Store.UserById(User.userID)["quests"]["activejobs"].Single()["code"]);
		Assert.Equal("SJB02", User.activejobs[0].code);
		Assert.Equal(new[] { energy, energy }, new[] { User.energy, (int)host.Server.Store.UserById(User.userID)["chardata"]["energy"] });
		Assert.True(job.blockOngoing.activeSelf);
		Assert.Equal("", errors.ToString());
	}
}
