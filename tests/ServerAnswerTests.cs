/*
 * Drives client screens against the test host's server and checks what they show against its data.
 * The transfer-code popup is created and clicked directly, each daily reward slot is drawn into a
 * fresh content object, and the debug match viewer is loaded, played and skipped to its end. Each
 * test gets its own GameTestHost, which xUnit disposes after the test, and the shared "Game"
 * collection keeps these classes from running in parallel with each other.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// The server stand-in's answers and seed as the client's screens use them: transfer code, login rewards,
// the debug viewer's test match (standings and the cup: ScreenTests).
[Collection("Game")]
public class ServerAnswerTests : IDisposable
{
	readonly GameTestHost host = new GameTestHost();
	UserSelf User { get { return UserSelf.GetInstance(); } }

	public void Dispose() { host.Dispose(); }

	/// <summary>
	/// Finds a child by a slash-separated path under the block and returns its UILabel.
	/// Transform.Find returns null for a missing path, so a wrong path fails as a
	/// NullReferenceException rather than as an assertion.
	/// </summary>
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
		// This is a lambda, so each call searches again and sees popups created after the click,
		// not only those present when it was built.
		Func<Transform[]> shown = () => UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.name.StartsWith("General - PopUp Loading")).ToArray();
		host.Wait(() => shown().Length > 0);
		// Keeps the engine running for 0.5 with a condition that never holds, so a second popup
		// raised by the same click would also exist and make Assert.Single fail.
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

			// The reward type is the assertion message, so a failure names the slot that drew no
			// icon.
			Assert.False(string.IsNullOrEmpty(content.iconSprite.spriteName), day.rwdType);
			// Compared with zero in the same number format the label uses, so a zero value fails
			// however it is formatted.
			Assert.NotEqual(UtilTextFormat.FormatNumber(0), content.valueLabel.text);
		}
	}

	[Fact]
	public void Match_DebugViewerPlaysItsFirstTestMatch()
	{
		Application.LoadLevel("0014 Debug Match Viewer");
		// Waits for the loading scene and then for the viewer, in the order the two scene changes
		// come in.
		host.Wait(() => Application.loadedLevelName == ConstScene.LOADING);
		host.Wait(() => Application.loadedLevelName == "0014 Debug Match Viewer");
		// One tick lets the new scene's objects start before the Play button is looked up under
		// the DebugMatchViewer.
		Engine.Tick();
		UICamera.Notify(UnityEngine.Object.FindObjectOfType<DebugMatchViewer>().transform.Find("Button Play").gameObject, "OnClick", null);
		host.Wait(() => Application.loadedLevelName == "0015 Custom Match Viewer");
		MatchController match = UnityEngine.Object.FindObjectOfType<MatchController>();
		host.Wait(() => !match.loadingObject.activeSelf);
		UICamera.Notify(match.header.viewNavigation.buttonSkip.gameObject, "OnClick", null);
		// The test treats the skip button turning disabled as the end of the match, and only then
		// reads the score.
		host.Wait(() => !match.header.viewNavigation.buttonSkip.isEnabled);

		JToken test = host.Server.Store.World["testmatches"]["AOTEST_AB000"];
		// The server's goals are put in home, away order to match the two-element array from
		// getScore.
		Assert.Equal(new[] { (int)test["goals_home"], (int)test["goals_away"] }, match.getScore());
	}
}
