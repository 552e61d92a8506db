using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using WellFired;
using Xunit;

[Collection("Game")]
public class ChallengeTrainingTests : IDisposable
{
	readonly GameTestHost host = new GameTestHost();
	UserSelf User { get { return UserSelf.GetInstance(); } }

	public void Dispose() { host.Dispose(); }

	JObject Stored { get { return host.Server.Store.UserById(User.userID); } }

	T Load<T>(string scene) where T : UnityEngine.Object
	{
		Program.RegisterScenes();
		Application.LoadLevel(scene);
		host.Wait(() => Application.loadedLevelName == scene);
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	[Fact]
	public void Challenge_PlayedAgainstAListedOpponentEndsAlikeOnClientAndServer()
	{
		ChallengeScreen screen = Load<ChallengeScreen>(ConstScene.CHALLENGE);
		host.Wait(() => screen.opponentNameLabels[0].text.Length > 0);
		ChallengeMenuMatch match = screen.menuMatch;
		UIButton action = match.actionButtonList[0].GetComponent<UIButton>();
		EventDelegate.Set(action.onClick, match.prepareAction);
		// the turns play fast; the end (7) plays as long as the server's answer may take
		foreach (USSequencer sequence in match.dataHolder.animationSequence.Take(7)) sequence.PlaybackRate = 20;

		UICamera.Notify(screen.opponentButtons[0].gameObject, "OnClick", null);
		host.Wait(() => match.gameObject.activeSelf);
		while (match.gameObject.activeSelf)
		{
			host.Wait(() => action.enabled || !match.gameObject.activeSelf);
			if (action.enabled) UICamera.Notify(action.gameObject, "OnClick", null);
		}

		bool won = match.playerSelector.animationClip == match.dataHolder.challengeWinAnim;
		JObject log = (JObject)Stored["challengelogs"][0];
		Assert.Equal(won, (bool)log["winresult"]);
		string result = won ? "0401 Log - Win" : "0401 Log - Lose";
		Assert.Equal(result, screen.resultLabel.text);
		Assert.Equal(result, screen.logItems[0].transform.Find("Content Label/Label Result").GetComponent<UILabel>().text);
		Assert.Equal((int)Stored["chardata"]["energy"], User.energy);
	}

	[Fact]
	public void Training_RaisesTheTrainedStatOnClientAndServer()
	{
		TrainingScreen screen = Load<TrainingScreen>(ConstScene.TRAINING);
		host.Wait(() => screen.progressLabel.text.Length > 0);
		BaseSystemConfig.TrainingData run = SystemConfig.GetInstance().config.confActivity.training.trainlist["run"];
		string stat = run.stat[0];
		int raised = User.baseStats[stat] + run.value + 1;
		int energy = User.energy - run.cost;

		UICamera.Notify(screen.trainButtons[0].gameObject, "OnClick", null);
		UICamera.Notify(screen.loadButtons[1].gameObject, "OnClick", null);
		UICamera.Notify(screen.footer.nextObject, "OnClick", null);

		Assert.Equal(UtilTextFormat.FormatNumber(raised), screen.statLabels[Array.IndexOf(BaseStats.StatString, stat)].text);
		host.LoadUserData();
		Assert.Equal(raised, User.baseStats[stat]);
		Assert.Equal(raised, (int)Stored["chardata"]["base_stats"][stat]);
		Assert.Equal(energy, User.energy);
		Assert.Equal(1, User.training.trainProgress);
	}
}
