/*
 * Checks challenge and training on the client and the server together. The challenge screen is
 * played through its menus until the match closes, and a challenge is also simulated with the same
 * helper calls as the match menu and sent to the server. The results are compared with the stored
 * challenge log, energy and stats. The training test compares the stat shown, the reloaded client
 * values and the stored quest progress.
 */
using System;
using System.Collections.Generic;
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

	[Fact]
	public void Challenge_PlayedAgainstAListedOpponentEndsAlikeOnClientAndServer()
	{
		ChallengeScreen screen = host.Load<ChallengeScreen>(ConstScene.CHALLENGE);
		host.Wait(() => screen.opponentNameLabels[0].text.Length > 0);
		ChallengeMenuMatch match = screen.menuMatch;
		UIButton action = match.actionButtonList[0].GetComponent<UIButton>();
		// the turns and the end play fast; the end loops until the server's answer is in
		foreach (USSequencer sequence in match.dataHolder.animationSequence) sequence.PlaybackRate = 100;

		UICamera.Notify(screen.opponentButtons[0].gameObject, "OnClick", null);
		host.Wait(() => match.gameObject.activeSelf);
		// Whenever the first action button is enabled it is pressed again, until the match menu
		// closes.
		while (match.gameObject.activeSelf)
		{
			host.Wait(() => action.enabled || !match.gameObject.activeSelf);
			if (action.enabled) UICamera.Notify(action.gameObject, "OnClick", null);
		}

		// The win or loss is read from the clip the player's animation ended on, then compared
		// with the server's newest log.
		bool won = match.playerSelector.animationClip == match.dataHolder.challengeWinAnim;
		JObject log = (JObject)Stored["challengelogs"][0];
		Assert.Equal(won, (bool)log["winresult"]);
		string result = won ? "0401 Log - Win" : "0401 Log - Lose";
		Assert.Equal(result, screen.resultLabel.text);
		Assert.Equal(result, screen.logItems[0].transform.Find("Content Label/Label Result").GetComponent<UILabel>().text);
		Assert.Equal((int)Stored["chardata"]["energy"], User.energy);
	}

	[Fact]
	public void Challenge_TooLittleEnergyGivesTheCostPopupInsteadOfAMatch()
	{
		// Two energy is too little for a challenge here, so the popup must show 2 owned and the
		// match menu must stay closed.
		Stored["chardata"]["energy"] = 2;
		host.LoadUserData();
		ChallengeScreen screen = host.Load<ChallengeScreen>(ConstScene.CHALLENGE);
		host.Wait(() => screen.opponentNameLabels[0].text.Length > 0);

		UICamera.Notify(screen.opponentButtons[0].gameObject, "OnClick", null);
		Engine.Tick();

		GeneralPopupCostNotEnough popup = UnityEngine.Object.FindObjectOfType<GeneralPopupCostNotEnough>();
		Assert.Equal("home_icon_energy_01", popup.iconCostRequired.spriteName);
		Assert.Equal(UtilTextFormat.FormatNumber(2), popup.labelOwnedAmount.text);
		Assert.False(screen.menuMatch.gameObject.activeSelf);
	}

	// A challenge as ChallengeMenuMatch plays it, the player choosing one action type every turn.
	static List<BaseChallengeSimulator.ActionData> Play(BaseUser self, BaseChallengeData.BaseUserChallenge opp, string act, out bool won)
	{
		BaseSystemConfig.ActivityChallenge conf = SystemConfig.GetInstance().config.confActivity.challenge;
		Dictionary<string, BaseSystemConfig.ChallengeActionData> actions = conf.categories.First(c => c.code == self.challenge.setType).actions;
		BaseChallengeSimulator.VSData ch = BaseChallengeSimulator.Helper_GetVSData(self, conf, actions, false);
		BaseChallengeSimulator.VSData op = BaseChallengeSimulator.Helper_GetVSData(opp, conf, actions, false);
		FSRandom random = new FSRandom(opp.randseed);
		List<BaseChallengeSimulator.ActionData> turns = new List<BaseChallengeSimulator.ActionData>();
		string type = null;
		int value = 0;
		do
		{
			// Turn data is reset only from the second turn on, opponent first. The steps that
			// follow keep the order the match uses, so the random draws line up with the server's.
			if (turns.Count > 0) { BaseChallengeSimulator.Helper_ResetTurnBeginningData(op, conf); BaseChallengeSimulator.Helper_ResetTurnBeginningData(ch, conf); }
			BaseChallengeSimulator.ActionData turn = new BaseChallengeSimulator.ActionData();
			turns.Add(turn);
			BaseChallengeSimulator.Helper_ChooseOpponentUsedSkills(op, ch, random, turn, conf);
			foreach (BaseSystemEquipment.SkillData skill in op.turnUsedSkills) BaseChallengeSimulator.Helper_ApplySkill(op, ch, random, turn, conf, skill, ref type, ref value);
			BaseChallengeSimulator.Helper_ChooseChallengerAction(ch, turn, act);
			BaseChallengeSimulator.Helper_ChooseOpponentAction(op, random, turn, conf);
			BaseChallengeSimulator.Helper_ApplyActionWeaknessMod(op, ch, conf);
			BaseChallengeSimulator.Helper_ApplyActionWeaknessMod(ch, op, conf);
			BaseChallengeSimulator.Helper_ApplyStaminaAndDamageCosts(op, ch);
			BaseChallengeSimulator.Helper_ApplyStaminaAndDamageCosts(ch, op);
		}
		while (ch.currStamina > 0 && op.currStamina > 0 && turns.Count < conf.limitTurns);
		// A win needs stamina left and more of it than the opponent. At 40 each, or 0 against 0,
		// the result is a loss.
		won = ch.currStamina > 0 && ch.currStamina > op.currStamina;
		return turns;
	}

	[Fact]
	public void Challenge_ServerResultFollowsTheTurnsSent()
	{
		Stored["chardata"]["level"] = 4;
		host.LoadUserData();
		BaseChallengeData data = null;
		ChallengeDataGetter.GetInstance().getChallengeData(d => data = d);
		host.Wait(() => data != null);
		BaseChallengeData.BaseUserChallenge opp = data.opponentList[0];
		List<bool> results = new List<bool>();

		foreach (string act in BaseChallengeSimulator.ATYPE_CODE)
		{
			bool won;
			List<BaseChallengeSimulator.ActionData> turns = Play(User, opp, act, out won);
			// Before each run, the stored seed and both sides' condition are set back to what the
			// client simulated from. Every action type is then checked from the same start.
			Stored["account"]["seeds"][opp.userID] = opp.randseed;
			host.Server.Store.Person(opp.userID)["condition"] = opp.condition;
			Stored["chardata"]["condition"] = User.condition;

			Assert.Equal(won, (bool)host.Call(cb => ChallengeRequestHandler.DoChallenge(opp.userID, turns, cb))["winresult"]);
			results.Add(won);
		}
		// Across the action types, the simulated results must include both a win and a loss.
		Assert.Equal(new[] { false, true }, results.Distinct().OrderBy(r => r));
	}

	[Fact]
	public void Training_RaisesTheTrainedStatOnClientAndServer()
	{
		TrainingScreen screen = host.Load<TrainingScreen>(ConstScene.TRAINING);
		host.Wait(() => screen.progressLabel.text.Length > 0);
		BaseSystemConfig.TrainingData run = SystemConfig.GetInstance().config.confActivity.training.trainlist["run"];
		string stat = run.stat[0];
		// The expected stat is the base plus the run's value plus one. A base of 20 with a value
		// of 2 must show 23.
		int raised = User.baseStats[stat] + run.value + 1;
		int energy = User.energy - run.cost;

		UICamera.Notify(screen.trainButtons[0].gameObject, "OnClick", null);
		UICamera.Notify(screen.loadButtons[1].gameObject, "OnClick", null);
		UICamera.Notify(screen.footer.nextObject, "OnClick", null);

		Assert.Equal(UtilTextFormat.FormatNumber(raised), screen.statLabels[Array.IndexOf(BaseStats.StatString, stat)].text);
		// After the label check, reloading from the server shows that the raised stat and the
		// energy were also stored there.
		host.LoadUserData();
		Assert.Equal(raised, User.baseStats[stat]);
		Assert.Equal(raised, (int)Stored["chardata"]["base_stats"][stat]);
		Assert.Equal(energy, User.energy);
		Assert.Equal(1, User.training.trainProgress);
		Assert.Equal(1, (int)Stored["quests"]["progress"]["CTY001"]["active"].Single(q => (string)q["quest_id"] == "QST0001")["conditions"][0]["current"]);
	}
}
