/*
 * The calls run in this order: Start, then showOpponents and onGetLogs as their data arrives,
 * challengeOpponent on a button press, startMatch once the opponent is refreshed. After that comes
 * either onChallengeEndStart, onChallengeResult and onChallengeEndComplete, or, on skip,
 * onChallengeSkipAuto and onChallengeSkipComplete. opponent, winResult and logs are shared across
 * these steps: applyResult writes them and showResult reads them.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

/*
 * Root of the challenge screen: lists the opponents that ChallengeDataGetter holds and the player's
 * challenge type, plays a challenge against the picked opponent (its data refreshed first) in
 * ChallengeMenuMatch from both sides' data and the opponent's seed, sends the turn actions with
 * DoChallenge, applies the result to the player and the opponent, and shows the logs.
 */
public class ChallengeScreen : MonoBehaviour
{
	public GeneralFooter footer;

	public GameObject menuMain;
	public ChallengeMenuMatch menuMatch;

	public UIButton[] opponentButtons;
	public UILabel[] opponentNameLabels;
	public UILabel[] opponentLvlGenLabels;

	public UIButton[] typeButtons;
	public UILabel challengeTypeLabel;

	public ChallengeItemLog[] logItems;
	public UILabel resultLabel;

	private BaseSystemConfig.ActivityChallenge confChallenge;
	private List<BaseChallengeData.BaseUserChallenge> opponents;
	private List<BaseChallengeLog> logs;

	/// <summary>
	/// Set from the pressed button, then replaced by the refreshed copy; the result steps read its
	/// user id.
	/// </summary>
	private BaseChallengeData.BaseUserChallenge opponent;
	private bool winResult;

	void Start()
	{
		confChallenge = SystemConfig.GetInstance().config.confActivity.challenge;
		footer.hideAction();

		for (int i = 0; i < typeButtons.Length; i++)
		{
			EventDelegate.Set(typeButtons[i].onClick, setChallengeType);
			// Only as many type buttons are shown as there are configured categories;
			// setChallengeType maps a button to a category by its position, so the button order
			// must match the category order.
			typeButtons[i].gameObject.SetActive(i < confChallenge.categories.Count);
		}
		showChallengeType();

		// applyResult inserts into logs, so the log request must have answered before a challenge
		// result arrives.
		ChallengeDataGetter.GetInstance().getChallengeData(showOpponents);
		ChallengeRequestHandler.GetChallengeLogs(onGetLogs);
	}

	private void showOpponents(BaseChallengeData data)
	{
		opponents = data.opponentList;
		for (int i = 0; i < opponentButtons.Length; i++)
		{
			bool shown = i < opponents.Count;
			opponentButtons[i].gameObject.SetActive(shown);
			if (!shown) continue;

			EventDelegate.Set(opponentButtons[i].onClick, challengeOpponent);
			opponentNameLabels[i].text = opponents[i].getFullName();
			opponentLvlGenLabels[i].text = string.Format(Localization.Get("0000 General - Level Gen"), opponents[i].level, opponents[i].generation);
		}
	}

	private void showChallengeType()
	{
		challengeTypeLabel.text = Localization.Get(string.Format("0401 Type - Name {0}", UserSelf.GetInstance().challenge.setType));
	}

	public void setChallengeType()
	{
		// UIButton.current is the button being clicked; its index in typeButtons selects the
		// category.
		int index = System.Array.IndexOf(typeButtons, UIButton.current);
		BaseSystemConfig.ChallengeCategories category = confChallenge.categories[index];
		UserSelf user = UserSelf.GetInstance();
		// A category whose unlockGen is above the user's generation is ignored, with no feedback.
		if (user.generation < category.unlockGen) return;

		user.challenge.setType = category.code;
		ChallengeRequestHandler.SetChallengeType(category.code);
		showChallengeType();
	}

	public void challengeOpponent()
	{
		// The index of the pressed button picks the opponent, in the same order that showOpponents
		// filled the buttons.
		opponent = opponents[System.Array.IndexOf(opponentButtons, UIButton.current)];

		UserSelf user = UserSelf.GetInstance();
		// Energy is only checked here; it is deducted in applyResult once the server answers.
		if (user.energy < confChallenge.costEnergy)
		{
			GeneralPopupCostNotEnough popup = UtilGeneral.ShowPrefab("00 Prefab/Popups/Popup Cost Not Enough")
				.GetComponent<GeneralPopupCostNotEnough>();
			popup.setDataGeneral(GeneralPopupCostNotEnough.CostType.Energy, confChallenge.costEnergy, user.energy);
			return;
		}

		// The opponent's data is fetched again before the match, and startMatch receives the fresh
		// copy.
		ChallengeDataGetter.GetInstance().refreshChallengeData(opponent.userID, startMatch);
	}

	private void startMatch(BaseChallengeData.BaseUserChallenge userData)
	{
		opponent = userData;
		UserSelf user = UserSelf.GetInstance();

		BaseSystemConfig.ChallengeCategories category = null;
		// With duplicate codes the last match wins; with no match category stays null, so the
		// saved type must be one of the configured codes.
		foreach (BaseSystemConfig.ChallengeCategories cate in confChallenge.categories)
		{
			if (cate.code.Equals(user.challenge.setType)) category = cate;
		}

		BaseChallengeSimulator.VSData self = BaseChallengeSimulator.Helper_GetVSData(user, confChallenge, category.actions, false);
		BaseChallengeSimulator.VSData opp = BaseChallengeSimulator.Helper_GetVSData(opponent, confChallenge, category.actions, false);

		// The match runs from a random generator seeded with the opponent's randseed.
		menuMatch.setData(category.code, UtilRandomizer.GetNewFSRandomInstance(opponent.randseed), self, opp);
		menuMatch.setOnChallengeEnd(onChallengeEndStart, onChallengeEndComplete, onChallengeSkipAuto);

		resultLabel.text = string.Empty;
		menuMain.SetActive(false);
		menuMatch.gameObject.SetActive(true);
	}

	// the match is played out: its result is sent while the end plays
	private void onChallengeEndStart()
	{
		// Sends the turn actions chosen in the match; setLoadComplete is called only from
		// onChallengeResult, after the answer arrives.
		ChallengeRequestHandler.DoChallenge(opponent.userID, menuMatch.getTurnActions(), onChallengeResult);
	}

	private void onChallengeResult(string type, JObject result)
	{
		applyResult(result);
		// Called after applyResult, so the user and opponent data are updated before the match can
		// end.
		menuMatch.setLoadComplete();
	}

	private void onChallengeEndComplete()
	{
		menuMatch.gameObject.SetActive(false);
		menuMain.SetActive(true);
		showResult();
	}

	private void onChallengeSkipAuto()
	{
		menuMatch.showPopupSkip(onChallengeSkipComplete);
		// showPopupSkip is called before the request and is handed onChallengeSkipComplete; the
		// server's answer goes to the popup's onComplete.
		ChallengeRequestHandler.DoChallenge(opponent.userID, menuMatch.getTurnActions(), menuMatch.popupSkipAuto.onComplete);
	}

	private void onChallengeSkipComplete(string type, JObject result)
	{
		applyResult(result);
		menuMatch.hidePopup();
		onChallengeEndComplete();
	}

	private void applyResult(JObject result)
	{
		winResult = (bool)result["winresult"];
		BaseChallengeLog log = result["challengelog"].ToObject<BaseChallengeLog>();

		UserSelf user = UserSelf.GetInstance();
		// The energy cost and the log's initGains are applied to the local user, with no further
		// request.
		user.modifyEnergy(-confChallenge.costEnergy);
		user.addExperience(log.initGains.exp);
		user.modifyReputation(log.initGains.reputation);
		user.modifyCondition(log.initGains.condition);
		if (winResult) user.challenge.numWin++;
		else user.challenge.numLose++;

		// The cached opponent takes the condition change and the seed returned by the server, so
		// the next match against them uses that seed.
		ChallengeDataGetter.GetInstance().adjustOpponentData(opponent.userID, log.oppGains.condition, (int)result["opprandseed"]);
		// The newest log goes first, which is the order showLogs displays.
		logs.Insert(0, log);
	}

	private void showResult()
	{
		resultLabel.text = Localization.Get(winResult ? "0401 Log - Win" : "0401 Log - Lose");
		// Opponents are read again, so their adjusted data is shown after the match.
		ChallengeDataGetter.GetInstance().getChallengeData(showOpponents);
		showLogs();
	}

	private void onGetLogs(string type, JObject result)
	{
		logs = result["challengelogs"].ToObject<List<BaseChallengeLog>>();
		showLogs();
	}

	private void showLogs()
	{
		for (int i = 0; i < logItems.Length; i++)
		{
			// Rows beyond the log count are hidden; if there are more logs than rows, only the
			// first logs are shown.
			logItems[i].gameObject.SetActive(i < logs.Count);
			if (i >= logs.Count) continue;

			logItems[i].setLogData(logs[i]);
			logItems[i].refresh();
		}
	}
}
