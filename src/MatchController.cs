/*
 * Root of the match screen. SetUpMatch names the match to watch before the scene loads; on start
 * the controller downloads the match file (ConfigUrl.MatchURL + match id), parses it into a
 * MatchData and binds the pitch (MatchField), the statistics popup (MatchStatistic,
 * MatchPlayerStats, MatchScenario, MatchLineup) and the cutscenes (MatchScene). After the intro
 * cutscene it plays the file turn by turn: buttons move, substitutions, cards, injuries and goals
 * are applied as the statistics list reaches them, ratings and conditions are refreshed, the
 * commentary is written and the cutscenes of the scene list are played. At the end (or on skip)
 * every part takes the final data, the match is marked watched and counted for the watch-match quests, and the performance and win bonus
 * popups are shown. The introduction match (MatchControlSwitcher.IsIntroMatch) is the file
 * "INTRO_<user id>" and leads on to the next intro cutscene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MatchController : MonoBehaviour
{
	/// <summary>
	/// The introduction match is fetched from the same MatchURL under this prefix plus the user's
	/// ID.
	/// </summary>
	private const string INTRO_MATCH_PREFIX = "INTRO_";
	private const string SHIRT_NUMBER_PREFAB = "00 Prefab/Texture Label/Texture Shirt Number";
	private const string SHIRT_NAME_PREFAB = "00 Prefab/Texture Label/Texture Shirt Name";

	// a move entry of a button is [dx, dy] (state 2); any other state leaves the button where it is
	private const int STATE_MOVE = 2;

	// seconds per turn at normal speed, and the speeds of the speed button
	private const float TURN_TIME = 0.1f;
	/// <summary>
	/// Update scales frame time by the chosen speed: at speed 4 a 0.05 s frame adds 0.2 to
	/// turnTimer, which runs two turns of 0.1 s in that frame.
	/// </summary>
	private static readonly int[] SPEED_LIST = { 1, 2, 4 };

	/// <summary>
	/// Substitution state of a bench player who came on; getMatchResult counts such a player as
	/// having taken part.
	/// </summary>
	private const int SUBSTATE_IN = 1;

	/// <summary>
	/// Set by SetUpMatch before the scene loads and kept across it as statics; Start overwrites
	/// them for the introduction match.
	/// </summary>
	private static string UserID = string.Empty;
	private static string MatchID = string.Empty;
	private static bool IsEnded = false;

	public MatchScene scene;
	public MatchHeaderView header;
	public MatchContentView content;
	public MatchFooterView footer;
	public MatchStatisticsPopupObject popupStatistics;
	public MatchPerformanceReward popupPerformance;
	public MatchWinBonus popupWinBonus;

	public GameObject loadingObject;
	public UILabel loadingLabel;

	/// <summary>
	/// Built by prepareMatch from the parsed data; field stays null until preparation succeeds and
	/// is cleared again on a load error, which keeps Update idle.
	/// </summary>
	private MatchData data;
	private MatchField field;
	private MatchStatistic statistic;
	private MatchPlayerStats playerStats;
	private MatchScenario scenario;
	private MatchLineup lineup;
	private MatchResult result;

	private bool isIntro;
	private bool isPlaying;
	private bool isPaused;
	/// <summary>
	/// True while a cutscene plays; turns stop until onSceneFinished clears it.
	/// </summary>
	private bool isWaitingScene;
	private bool isMatchEnded;
	private bool isSkipped;
	private bool animationEnabled = true;
	private int speedIndex;
	private int currTurn;
	private float turnTimer;
	/// <summary>
	/// Substitutions applied to the field whose statistic entries have not come yet; when it falls
	/// back to zero the field's substitution marks are cleaned.
	/// </summary>
	private int pendingSubs;
	/// <summary>
	/// First turn of the penalty shootout, or int.MaxValue without one, so that every penalty goal
	/// then counts as a match goal.
	/// </summary>
	private int penaltyStartTurn;

	//==============================================================================================
	// Static set up
	//==============================================================================================

	// isEnded: the match is over, so it may be skipped to its result
	public static void SetUpMatch(string userID, string matchID, bool isEnded)
	{
		UserID = userID;
		MatchID = matchID;
		IsEnded = isEnded;
	}

	public static void Reset()
	{
		UserID = string.Empty;
		MatchID = string.Empty;
		IsEnded = false;
	}

	public int[] getScore()
	{
		// Reads the score kept by the field, which exists only after prepareMatch.
		return field.getScore();
	}

	//==============================================================================================
	// Loading
	//==============================================================================================

	void Start()
	{
		// For the introduction match the values from SetUpMatch are replaced, and IsEnded is
		// forced false so it cannot be skipped.
		isIntro = MatchControlSwitcher.IsIntroMatch;
		if (isIntro)
		{
			UtilAnalytics.TrackFunnelActionIntro(UtilAnalytics.ACTION_INTRO_MATCH);
			UserID = UserSelf.GetInstance().userID;
			MatchID = INTRO_MATCH_PREFIX + UserID;
			IsEnded = false;
		}

		MatchHeaderNavigationView navigation = header.viewNavigation;
		EventDelegate.Set(navigation.buttonHome.onClick, goHome);
		EventDelegate.Set(navigation.buttonPlayback.onClick, togglePlayback);
		EventDelegate.Set(navigation.buttonSpeed.onClick, toggleSpeed);
		EventDelegate.Set(navigation.buttonAnimation.onClick, toggleAnimation);
		EventDelegate.Set(navigation.buttonSkip.onClick, skipMatch);
		EventDelegate.Set(scene.buttonSkipIntro.onClick, scene.skipIntro);
		// Skipping is offered only for an ended match outside the intro; skipMatch checks the same
		// rule again.
		navigation.buttonHome.isEnabled = !isIntro;
		navigation.buttonSkip.isEnabled = IsEnded && !isIntro;
		refreshNavigation();

		StartCoroutine(loadMatch());
	}

	/// <summary>
	/// Each failure shows a retry popup whose button reruns this whole coroutine from the download.
	/// </summary>
	private IEnumerator loadMatch()
	{
		loadingObject.SetActive(true);
		loadingLabel.text = Localization.Get(ConstLocalization.MATCH_LOAD_PREPARE);

		// The request is disposed by hand on both the error and the success path.
		WWW www = new WWW(ConfigUrl.MatchURL + MatchID);
		yield return www;

		if (!string.IsNullOrEmpty(www.error))
		{
			UtilError.LogMatch(UtilError.ERROR_MATCH_WWW, new Exception(www.error));
			www.Dispose();
			showLoadError(ConstLocalization.MATCH_LOAD_ERROR_CONN);
			yield break;
		}

		string matchText = www.text;
		www.Dispose();

		// Parsing and the second initialization share one try, so any error there is logged as a
		// data error.
		try
		{
			data = new MatchData(UserID);
			data.parseFSM(matchText);
			data.secondInitialization();
		}
		catch (Exception ex)
		{
			UtilError.LogMatch(UtilError.ERROR_MATCH_DATA, ex);
			showLoadError(ConstLocalization.MATCH_LOAD_ERROR_GENERAL);
			yield break;
		}

		// Kept apart from parsing so a failure while building the parts is logged under its own
		// error code.
		try
		{
			prepareMatch();
		}
		catch (Exception ex)
		{
			UtilError.LogMatch(UtilError.ERROR_MATCH_PREPARE, ex);
			showLoadError(ConstLocalization.MATCH_LOAD_ERROR_GENERAL);
			yield break;
		}

		// The loading overlay stays up until every shirt texture is ready, and only then does the
		// intro play.
		yield return StartCoroutine(createShirtTextures());

		loadingObject.SetActive(false);
		playIntro();
	}

	private void showLoadError(string info)
	{
		// Nulling data and field stops Update from touching the half-built match until a retry
		// rebuilds it.
		data = null;
		field = null;
		GeneralPopup.ShowErrorLocalize(ConstLocalization.ERROR_TITLE, info, ConstLocalization.CONFIRM_RETRY, retryLoad);
	}

	private void retryLoad()
	{
		StartCoroutine(loadMatch());
	}

	/// <summary>
	/// Every part is built on the same MatchData, and the four statistic parts all bind to the
	/// statistics popup.
	/// </summary>
	private void prepareMatch()
	{
		field = new MatchField(data);
		field.bindView(header, content);

		statistic = new MatchStatistic(data);
		playerStats = new MatchPlayerStats(data);
		scenario = new MatchScenario(data, footer.gameObject);
		lineup = new MatchLineup(data);

		GameObject popupContent = popupStatistics.gameObject;
		statistic.bindView(popupContent);
		playerStats.bindView(popupContent);
		scenario.bindView(popupContent);
		lineup.bindView(popupContent);

		// onSceneFinished is what releases isWaitingScene after each cutscene.
		scene.setUp(this, data, onSceneFinished);
		scene.prepareCutscene();

		penaltyStartTurn = data.penalty ? UtilMatch.GetPenaltyStartTurn(data) : int.MaxValue;
		// The counters are reset here so a retried load starts from the first turn.
		currTurn = 0;
		pendingSubs = 0;
		isMatchEnded = false;
	}

	// shirt number and name textures of both sides: [0] home numbers, [1] away numbers, [2] home
	// names, [3] away names, keepers (0 and 11) in the keeper colours
	private IEnumerator createShirtTextures()
	{
		int size = data.shirtNumberHome.Count;
		Texture[][] textures = { new Texture[size], new Texture[size], new Texture[size], new Texture[size] };
		// Counts texture callbacks still outstanding: four per index, so 18 players give 72, and
		// the loop below waits until all have decremented it.
		int pending = 0;

		for (int i = 0; i < size; i++)
		{
			bool keeper = (i == 0 || i == 11);
			Color colorHome = keeper ? data.colorNumberHomeKeeper : data.colorNumberHome;
			Color colorAway = keeper ? data.colorNumberAwayKeeper : data.colorNumberAway;

			pending += 4;
			// The lambdas capture the local variable itself, so their decrements reach the counter
			// the coroutine polls.
			createShirtTexture(SHIRT_NUMBER_PREFAB, data.shirtNumberHome[i].ToString(), colorHome, textures[0], i, () => pending--);
			createShirtTexture(SHIRT_NUMBER_PREFAB, data.shirtNumberAway[i].ToString(), colorAway, textures[1], i, () => pending--);
			createShirtTexture(SHIRT_NAME_PREFAB, data.shirtNameHome[i].ToUpper(), colorHome, textures[2], i, () => pending--);
			createShirtTexture(SHIRT_NAME_PREFAB, data.shirtNameAway[i].ToUpper(), colorAway, textures[3], i, () => pending--);
		}

		while (pending > 0)
		{
			yield return null;
		}

		scene.setShirtTexture(textures);
	}

	private void createShirtTexture(string prefab, string text, Color color, Texture[] target, int index, Action onDone)
	{
		// Each texture is stored at its own index, so callbacks may complete in any order.
		UtilTextureLabel.CreateTextureLabel(prefab, text, color, delegate(UtilTextureLabel creator, Texture texture) {
			target[index] = texture;
			onDone();
		});
	}

	private void playIntro()
	{
		// With animation off the intro cutscene is skipped and turns start at once.
		if (!animationEnabled)
		{
			startMatch();
			return;
		}

		try
		{
			scene.playIntroScene(startMatch);
		}
		catch (Exception ex)
		{
			// If the intro cutscene throws, both scene layers are switched off and the match
			// starts without it.
			UtilError.LogMatch(UtilError.ERROR_MATCH_PROCESS, ex);
			scene.turnOff2DScene();
			scene.turnOff3DScene();
			startMatch();
		}
	}

	private void startMatch()
	{
		isPlaying = true;
		turnTimer = 0;
	}

	//==============================================================================================
	// Playback
	//==============================================================================================

	void Update()
	{
		// Nothing runs before prepareMatch succeeds or after a load error.
		if (field == null)
		{
			return;
		}

		if (isPlaying && !isPaused && !isWaitingScene && !isMatchEnded)
		{
			turnTimer += Time.deltaTime * SPEED_LIST[speedIndex];
			// The condition is checked again on each pass because a turn may start a cutscene or
			// end the match; time left over stays in turnTimer for later frames.
			while (turnTimer >= TURN_TIME && !isWaitingScene && !isMatchEnded)
			{
				turnTimer -= TURN_TIME;
				processTurn();
			}
		}

		// The statistic and report views refresh every frame, also while paused or waiting for a
		// cutscene.
		statistic.updateStatistic();
		statistic.updateBallPossession();
		playerStats.updatePlayerStatistic();
		scenario.updateReport();
	}

	private void processTurn()
	{
		// The turn is taken before the increment and scenes are handled after it, so a cutscene
		// starts once that turn's state is on the field.
		int turn = currTurn;
		if (turn >= data.maxTurn)
		{
			finishMatch();
			return;
		}

		// An error in one turn is logged and playback moves on to the next turn rather than
		// stopping.
		try
		{
			moveButtons(turn);
			field.setTime(turn);
			processSubs(turn);
			processStatistics(turn);
			processRatings(turn);
			processConditions(turn);
			processScenarios(turn);
		}
		catch (Exception ex)
		{
			UtilError.LogMatch(UtilError.ERROR_MATCH_PROCESS, ex);
		}

		currTurn++;
		processScenes(turn);
	}

	private void moveButtons(int turn)
	{
		// Eleven buttons per side, then the ball.
		for (int i = 0; i < 11; i++)
		{
			moveButton(data.dataHome[i], data.dataHomeState[i], data.posHome[i], turn, ref field.positionHome[i], field.currMoveHome[i]);
			moveButton(data.dataAway[i], data.dataAwayState[i], data.posAway[i], turn, ref field.positionAway[i], field.currMoveAway[i]);
		}
		moveButton(data.dataBall, data.dataBallState, data.posBall, turn, ref field.positionBall, field.currMoveBall);

		field.positionUpdated = false;
		field.updateKancingPosition();
	}

	// applies the turn's move, then the position the file gives for that turn, if any
	private void moveButton(float[][] moves, int[] states, float[][] positions, int turn, ref Vector3 position, float[] currMove)
	{
		// Example: state 2 with move [0.5, -1] takes a button at (3, 4) to (3.5, 3); any other
		// state zeroes the current move.
		if (turn < states.Length && states[turn] == STATE_MOVE)
		{
			currMove[0] = moves[turn][0];
			currMove[1] = moves[turn][1];
			position.x += currMove[0];
			position.y += currMove[1];
		}
		else
		{
			currMove[0] = 0;
			currMove[1] = 0;
		}

		// A position given for the turn replaces the one accumulated from moves.
		if (positions[turn] != null)
		{
			position = new Vector3(positions[turn][0], positions[turn][1], 0);
		}
	}

	private void processSubs(int turn)
	{
		// Entries are taken from the front in list order while the front entry's turn has been
		// reached; each one raises pendingSubs.
		while (data.subsHome.Count > 0 && data.subsHome[0].turn <= turn)
		{
			field.setSubsHome(data.subsHome[0]);
			data.subsHome.RemoveAt(0);
			pendingSubs++;
		}
		while (data.subsAway.Count > 0 && data.subsAway[0].turn <= turn)
		{
			field.setSubsAway(data.subsAway[0]);
			data.subsAway.RemoveAt(0);
			pendingSubs++;
		}
	}

	// data of a statistic: [side (0 home, 1 away), button index, new lineup index (substitution) or
	// the button taking the place of a sent-off player]
	private void processStatistics(int turn)
	{
		// Statistics due by this turn are consumed from the front, one at a time, each ending with
		// a refresh of the statistic view.
		while (data.statisticData.Count > 0 && data.statisticData[0].turn <= turn)
		{
			BaseMatchData.MatchStatisticData stat = data.statisticData[0];
			data.statisticData.RemoveAt(0);

			int[] sData = stat.data;
			bool home = sData[0] == 0;

			switch (stat.type)
			{
			case MatchStatistic.STATS_GOAL:
				statistic.addStatistic(stat.type, sData, turn);
				playerStats.addStatistic(stat.type, sData, turn);
				field.addScore(sData[0]);
				field.updateScore();
				startGoalBlinking(sData[0], turn);
				break;

			case MatchStatistic.STATS_YCARD:
				statistic.addStatistic(stat.type, sData, turn);
				playerStats.addStatistic(stat.type, sData, turn);
				if (home) statistic.homeYCard++; else statistic.awayYCard++;
				break;

			case MatchStatistic.STATS_RCARD:
				statistic.addStatistic(stat.type, sData, turn);
				playerStats.addStatistic(stat.type, sData, turn);
				if (home) statistic.homeRCard++; else statistic.awayRCard++;
				field.redCard(sData);
				break;

			case MatchStatistic.STATS_INJURY:
				statistic.addStatistic(stat.type, sData, turn);
				playerStats.addStatistic(stat.type, sData, turn);
				field.addInjuryMark(sData);
				break;

			// Both types are handled the same: one entry records the player going off and the one
			// coming on in the statistics, and only the going off in the player statistics.
			case MatchStatistic.STATS_SUBS_IN:
			case MatchStatistic.STATS_SUBS_OUT:
				statistic.addStatistic(MatchStatistic.STATS_SUBS_OUT, sData, turn);
				statistic.addStatistic(MatchStatistic.STATS_SUBS_IN, sData, turn);
				playerStats.addStatistic(MatchStatistic.STATS_SUBS_OUT, sData, turn);
				field.substitution(sData);
				// Each entry settles one pending substitution; the count is clamped at zero and
				// the marks are cleaned once none is left.
				if (--pendingSubs <= 0)
				{
					pendingSubs = 0;
					field.cleanSubs();
				}
				break;

			case MatchStatistic.STATS_PENALTYGOAL:
				statistic.addStatistic(stat.type, sData, turn);
				playerStats.addStatistic(stat.type, sData, turn);
				// In the shootout a penalty goal adds to the penalty score only; before it, it
				// counts as a normal goal and starts the goal blinking.
				if (turn >= penaltyStartTurn)
				{
					field.addPenaltyScore(sData[0]);
					field.updatePenaltyScore();
				}
				else
				{
					field.addScore(sData[0]);
					field.updateScore();
					startGoalBlinking(sData[0], turn);
				}
				break;

			case MatchStatistic.STATS_PENALTYFAIL:
				statistic.addStatistic(stat.type, sData, turn);
				playerStats.addStatistic(stat.type, sData, turn);
				break;
			}

			statistic.viewUpdate();
		}
	}

	private void processRatings(int turn)
	{
		while (data.ratingData.Count > 0 && data.ratingData[0].turn <= turn)
		{
			BaseMatchData.MatchRatingData rating = data.ratingData[0];
			// Home and away arrays are copied with the same index, taking the home array's length
			// for both.
			for (int i = 0; i < rating.ratingHome.Length; i++)
			{
				playerStats.homeRating[i] = rating.ratingHome[i];
				playerStats.awayRating[i] = rating.ratingAway[i];
			}
			// Team ratings average only the players rated above zero.
			statistic.homeRating = getTeamRating(rating.ratingHome);
			statistic.awayRating = getTeamRating(rating.ratingAway);

			playerStats.updatePlayerRating();
			playerStats.setAllStat();
			statistic.viewUpdate();

			data.ratingData.RemoveAt(0);
		}
	}

	// average of the rated (playing) members
	private double getTeamRating(double[] ratings)
	{
		// Example: {6.5, 0, 7.5} gives 14 / 2 = 7.0; with no rated player it returns 0.
		double total = 0;
		int count = 0;
		foreach (double rating in ratings)
		{
			if (rating > 0)
			{
				total += rating;
				count++;
			}
		}
		return count > 0 ? total / count : 0;
	}

	private void processConditions(int turn)
	{
		while (data.conditionData.Count > 0 && data.conditionData[0].turn <= turn)
		{
			BaseMatchData.MatchConditionData condition = data.conditionData[0];
			for (int i = 0; i < condition.conditionHome.Length; i++)
			{
				// Conditions arrive as percentages and are stored as fractions, so 85 becomes
				// 0.85.
				playerStats.homeCondition[i] = condition.conditionHome[i] / 100f;
				playerStats.awayCondition[i] = condition.conditionAway[i] / 100f;
			}
			playerStats.setAllStat();

			data.conditionData.RemoveAt(0);
		}
	}

	private void startGoalBlinking(int side, int turn)
	{
		// processScenarios reads these to give commentary written on the goal turn the scoring
		// side's type and to blink it.
		scenario.goalBlinking = true;
		scenario.goalType = side;
		scenario.goalTurn = turn;
	}

	// the last scenario stays in the list: MatchScenario.endMatch reports it
	private void processScenarios(int turn)
	{
		bool added = false;
		while (data.scenarioData.Count > 1 && data.scenarioData[0].turn <= turn)
		{
			BaseMatchData.MatchScenarioData scenarioData = data.scenarioData[0];
			data.scenarioData.RemoveAt(0);

			string[] text = MatchScenarioLang.GetScenario(scenarioData.code, scenarioData.data, scenarioData.rand);
			string addColor = MatchScenarioLang.GetAdditionalColor(scenarioData.code);
			// A line added on the goal turn takes the scoring side's type instead of the general
			// one.
			int type = (scenario.goalBlinking && scenario.goalTurn == turn) ? scenario.goalType : MatchScenario.TYPE_GENERAL;

			scenario.addScenario(text[0], type, scenarioData.turn, addColor);
			scenario.scenarioLifeEnd = turn + MatchScenario.SCENARIO_LIFE_TIME;

			// A second part becomes a chained line shown CHAIN_DELAY turns later, unless a newer
			// scenario replaces it first.
			if (string.IsNullOrEmpty(text[1]))
			{
				scenario.resetChainScenario();
			}
			else
			{
				scenario.chainContent = text[1];
				scenario.chainColor = addColor;
				scenario.chainType = type;
				scenario.chainTurn = turn + MatchScenario.CHAIN_DELAY;
			}
			added = true;
		}

		// Only on turns with no new scenario: a due chained line comes before clearing an expired
		// one, and an expired line is blanked once, with scenarioLifeEnd set to -1.
		if (!added && scenario.chainTurn != -1 && turn >= scenario.chainTurn)
		{
			scenario.addScenario(scenario.chainContent, scenario.chainType, turn, scenario.chainColor);
			scenario.scenarioLifeEnd = turn + MatchScenario.SCENARIO_LIFE_TIME;
			scenario.resetChainScenario();
		}
		else if (!added && scenario.scenarioLifeEnd > 0 && turn >= scenario.scenarioLifeEnd)
		{
			scenario.addScenario(string.Empty, MatchScenario.TYPE_GENERAL, turn, string.Empty);
			scenario.scenarioLifeEnd = -1;
		}

		if (scenario.goalBlinking)
		{
			// Blinking lasts SCENARIO_LIFE_TIME turns from the goal, toggling the colour every
			// BLINKING_DELAY turns, the goal turn itself included.
			if (turn - scenario.goalTurn >= MatchScenario.SCENARIO_LIFE_TIME)
			{
				scenario.goalBlinking = false;
				scenario.goalType = MatchScenario.TYPE_NONE;
				scenario.goalTurn = -1;
			}
			else if ((turn - scenario.goalTurn) % MatchScenario.BLINKING_DELAY == 0)
			{
				scenario.toggleColor();
			}
		}
	}

	private void processScenes(int turn)
	{
		// Due scenes are dequeued even with animation off, so they are dropped rather than kept;
		// with animation on the loop stops after starting one, and the next due scene waits for a
		// later turn.
		while (data.sceneData.Count > 0 && data.sceneData[0].turn <= turn && !isWaitingScene)
		{
			BaseMatchData.MatchSceneData sceneData = data.sceneData[0];
			data.sceneData.RemoveAt(0);

			if (!animationEnabled)
			{
				continue;
			}

			isWaitingScene = true;
			try
			{
				scene.playScene(sceneData.code, sceneData.data);
			}
			catch (Exception ex)
			{
				UtilError.LogMatch(UtilError.ERROR_MATCH_PROCESS, ex);
				scene.turnOff2DScene();
				scene.turnOff3DScene();
				// A scene that fails to start releases the wait so playback continues.
				isWaitingScene = false;
			}
		}
	}

	private void onSceneFinished()
	{
		isWaitingScene = false;
	}

	//==============================================================================================
	// End
	//==============================================================================================

	private void finishMatch()
	{
		// Guards against a second call, such as a skip after the last turn has already ended the
		// match.
		if (isMatchEnded)
		{
			return;
		}
		isMatchEnded = true;
		isPlaying = false;

		try
		{
			statistic.updateStatistic();
			field.endMatch();
			statistic.endMatch();
			playerStats.endMatch();
			// The scenario report is ended only while scenario data remains, normally the last
			// entry processScenarios keeps.
			if (data.scenarioData.Count > 0)
			{
				scenario.endMatch();
			}
			scenario.goalBlinking = false;
		}
		catch (Exception ex)
		{
			UtilError.LogMatch(UtilError.ERROR_MATCH_PROCESS, ex);
		}

		// From here the match can no longer be skipped.
		header.viewNavigation.buttonSkip.isEnabled = false;
		if (!isIntro)
		{
			// The watch is recorded under today's server date and the match ID; the returned
			// first-watch flag feeds the analytics call.
			bool firstWatch = UserPersistence.GetInstance().matches.addWatchedMatch(UtilTime.GetServerDateTime().Date.Ticks, MatchID);
			bool personal = data.personalId != MatchData.NONE_CODE;
			QuestRequestHandler.DoWatchMatch(personal);
			AnalyticsRequestHandler.TrackWatchMatchStandard(firstWatch, firstWatch && personal, !animationEnabled, speedIndex != 0, isSkipped);
		}

		showResults();
	}

	private void showResults()
	{
		// Results run as a chain: performance popup, then win bonus, then onResultsClosed, each
		// step passed as the callback of the one before.
		result = getMatchResult();
		if (isIntro)
		{
			popupPerformance.gameObject.SetActive(true);
			popupPerformance.setDataIntro(data, result, showWinBonus);
		}
		else if (result.isParticipate)
		{
			result.calculatePerformanceRewards(UserSelf.GetInstance().level);
			popupPerformance.gameObject.SetActive(true);
			popupPerformance.setData(data, result, isRewardDelivered(), showWinBonus);
		}
		else
		{
			// A player who took no part skips the performance popup.
			showWinBonus();
		}
	}

	private void showWinBonus()
	{
		// The win bonus needs a win and a winbonus entry in the match reward; otherwise the chain
		// goes straight on.
		if (result.win && data.matchReward != null && data.matchReward.winbonus != null)
		{
			popupWinBonus.gameObject.SetActive(true);
			if (isIntro)
			{
				popupWinBonus.setDataIntro(data, onResultsClosed);
			}
			else
			{
				popupWinBonus.setData(data, result, isRewardDelivered(), onResultsClosed);
			}
		}
		else
		{
			onResultsClosed();
		}
	}

	private void onResultsClosed()
	{
		// Only the introduction match leaves from here: it clears the intro flag, records the
		// phase and loads the next intro scene; other matches stay on this screen.
		if (isIntro)
		{
			MatchControlSwitcher.IsIntroMatch = false;
			UserAccount.GetInstance().updateIntroPhase(UtilTutorial.PHASE_MATCHINTRO);
			SceneManager.GetInstance().gotoScene(UtilTutorial.GetNextIntroScene(), false);
		}
	}

	private bool isRewardDelivered()
	{
		// Rewards count as delivered once the current timestamp reaches the match's reward time.
		return UtilTime.GetCurrentTimestamp() >= data.rewardTime;
	}

	// the watching player's performance, from the final player statistics
	private MatchResult getMatchResult()
	{
		MatchResult matchResult = new MatchResult();
		int[] active = data.getActivePlayerIndex();
		// A negative side means the user has no player in this match; outside the intro the
		// default result has isParticipate and win false, so only onResultsClosed follows.
		if (active[1] < 0)
		{
			return matchResult;
		}

		int index = active[0];
		bool home = active[1] == 0;
		BaseMatchData.MatchPlayerStat stat = home ? data.endData.homePlayerStat[index] : data.endData.awayPlayerStat[index];
		string role = UtilMatch.GetRoleStrings(home ? data.clubHome.formation : data.clubAway.formation)[index];
		int conceded = home ? data.endData.scoreAway : data.endData.scoreHome;

		// Starters are the first 11 indexes; a bench player counts only if subbed in.
		matchResult.isParticipate = index < 11 || stat.subState == SUBSTATE_IN;
		matchResult.oppName = home ? data.clubAway.clubName : data.clubHome.clubName;
		matchResult.goalCount = stat.goalCount;
		matchResult.assistCount = stat.assist;
		matchResult.tackleCount = stat.tackle;
		matchResult.saveCount = stat.save;
		matchResult.rating = stat.rating;
		// A clean sheet needs taking part, no goal conceded and one of the roles GK, CB or WB.
		matchResult.cleanSheet = matchResult.isParticipate && conceded == 0
			&& (role == UtilMatch.ROLE_GK || role == UtilMatch.ROLE_CB || role == UtilMatch.ROLE_WB);
		matchResult.mom = data.userId.Equals(data.mom);
		// Won when the end winner index equals the player's side index.
		matchResult.win = data.getEndWinnerIndex() == active[1];
		return matchResult;
	}

	//==============================================================================================
	// Navigation
	//==============================================================================================

	private void goHome()
	{
		ChangeScene.Go(ConstScene.HOME);
	}

	private void togglePlayback()
	{
		isPaused = !isPaused;
		refreshNavigation();
	}

	private void toggleSpeed()
	{
		// Speeds cycle 1, 2, 4 and back to 1.
		speedIndex = (speedIndex + 1) % SPEED_LIST.Length;
		refreshNavigation();
	}

	private void toggleAnimation()
	{
		animationEnabled = !animationEnabled;
		refreshNavigation();
	}

	private void skipMatch()
	{
		// Skipping needs a loaded match that is over and not the intro, the same rule that enables
		// the button.
		if (field != null && IsEnded && !isIntro)
		{
			isSkipped = true;
			finishMatch();
		}
	}

	private void refreshNavigation()
	{
		MatchHeaderNavigationView navigation = header.viewNavigation;
		// While paused the icon shows play, otherwise pause.
		navigation.iconPlayback.spriteName = isPaused ? "match_icon_play" : "match_icon_pause";
		navigation.iconSpeed.spriteName = "match_icon_speed_" + SPEED_LIST[speedIndex];
		navigation.iconAnimation.spriteName = animationEnabled ? "match_icon_animation_on" : "match_icon_animation_off";
	}
}
