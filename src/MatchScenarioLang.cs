/*
 * Turns numeric match event codes into localized commentary. GetScenario reads how many text
 * variants a code has, picks one from the caller's rand value and fills its placeholders from
 * data, giving a first line and an optional second line. GetAdditionalColor groups codes such as
 * kickoffs, goals, match ends, cards, injuries and substitutions into color strings; any other
 * code gets an empty string, which addReport treats as no coloring.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MatchScenarioLang
{
	private const int KICKOFF_GENERAL = 1001;
	private const int KICKOFF_STARTFIRST = 1002;
	private const int KICKOFF_STARTSECOND = 1003;
	private const int KICKOFF_STARTEXTFIRST = 1004;
	private const int KICKOFF_STARTEXTSECOND = 1005;

	private const int PASS_DEFLECT = 3001;
	private const int PASS_SHORT = 3002;
	private const int PASS_LONG = 3003;
	private const int PASS_INTERCEPT = 3004;
	private const int PASS_OFFSIDE = 3005;
	private const int THROUGHPASS_MISS = 3006;
	private const int THROUGHPASS_SHORT = 3007;
	private const int THROUGHPASS_LONG = 3008;
	private const int PASS_INTERCEPT_DEFLECT = 3009;

	private const int SHOOT_LONG = 4001;
	private const int SHOOT_SHORT = 4002;
	private const int SHOOT_HIGH_SAVE_KEEP = 4003;
	private const int SHOOT_HIGH_SAVE_DEFLECT = 4004;
	private const int SHOOT_LOW_SAVE_KEEP = 4005;
	private const int SHOOT_LOW_SAVE_DEFLECT = 4006;
	private const int SHOOT_BEHIND_POST = 4008;
	private const int SHOOT_HEADING = 4009;
	private const int SHOOT_GOAL_NO_ASSIST = 4010;
	private const int SHOOT_GOAL_WITH_ASSIST = 4011;
	private const int SHOOT_CORNER_KICK = 4012;
	private const int SHOOT_GOAL_KICK = 4013;
	private const int SHOOT_CORNER_HEADING = 4014;
	private const int SHOOT_MISDIRECTION_DEFLECT = 4015;
	private const int SHOOT_BLOCK = 4016;

	private const int END_FIRST_HALF = 5001;
	private const int END_FIRST_EXTRA = 5003;
	private const int END_MATCH_NORMAL = 5005;
	private const int END_MATCH_EXTEND = 5006;
	private const int END_EXTEND_NORMAL = 5007;
	private const int END_EXTEND_PENALTY = 5008;
	private const int END_PENALTY = 5009;

	private const int PENALTYSO_TAKE = 6001;
	private const int PENALTYSO_GOAL = 6002;
	private const int PENALTYSO_SAVE = 6003;
	private const int PENALTYSO_MISS = 6004;

	private const int FOUL_GENERAL = 7001;
	private const int FOUL_YELLOW_CARD = 7002;
	private const int FOUL_RED_CARD = 7003;
	private const int FOUL_IWP_GENERAL = 7004;
	private const int FOUL_IWP_YELLOW_CARD = 7005;
	private const int FOUL_IWP_RED_CARD = 7006;
	private const int FOUL_PENALTY_GENERAL = 7007;
	private const int FOUL_PENALTY_YELLOW = 7008;
	private const int FOUL_PENALTY_RED = 7009;

	private const int CROSSING_PASS = 8001;
	private const int CROSSING_OVERHEAD = 8002;
	private const int CROSSING_HEADING = 8003;
	private const int CROSSING_HEADPASS = 8004;
	private const int CROSSING_RECEIVE = 8005;
	private const int CROSSING_DEFLECT = 8006;
	private const int CROSSING_MISS = 8007;

	private const int INJURY_BURST_TACKLE_ACTOR = 9000;
	private const int INJURY_BURST_TACKLE_VICTIM = 9001;
	private const int INJURY_STEAL_TACKLE_VICTIM = 9002;
	private const int INJURY_FIRST_TIME_SHOOT = 9003;
	private const int INJURY_BURST_SAVE = 9004;
	private const int INJURY_DUEL_CROSSING = 9005;
	private const int INJURY_DUEL_WAITPASS = 9006;
	private const int INJURY_EVADE = 9007;

	private const int ETC_PENALTY = 10001;
	private const int ETC_FREE_KICK = 10003;
	private const int ETC_CLEAR_BALL = 10004;
	private const int ETC_OUT_SIDELINE = 10007;
	private const int ETC_WILD_BALL = 10008;
	private const int ETC_DRIBBLING_LONG = 10009;
	private const int ETC_SUBSTITUTION = 10010;
	private const int ETC_STEAL_SUCCESS = 10011;
	private const int ETC_TACKLING_SUCCESS = 10012;
	private const int ETC_SUBSTITUTION_RED = 10013;
	private const int ETC_CORNER_DUEL = 10014;
	private const int ETC_CORNER_CLEAR = 10015;
	private const int ETC_CORNER_CATCH = 10016;
	private const int ETC_CORNER_MISS = 10017;
	private const int ETC_IWP_MARKER_RECEIVE = 10018;
	private const int ETC_IWP_MARKER_DEFLECT = 10019;
	private const int ETC_IWP_MARKER_PASS = 10020;
	private const int ETC_IWP_MISS = 10021;
	private const int ETC_GOAL_KICK = 10023;
	private const int ETC_WILD_BALL_LONG = 10024;
	private const int ETC_BURST_TACKLE_SUCCESS = 10026;
	private const int ETC_TACKLE_DEFLECT = 10027;
	private const int ETC_EVADE = 10028;

	/// <summary>
	/// Several groups share the cyan color; unlisted codes, including the plain pass and shot
	/// codes, fall to the empty default.
	/// </summary>
	public static string GetAdditionalColor(int eventCode)
	{
		switch (eventCode)
		{
			case KICKOFF_GENERAL:
			case KICKOFF_STARTFIRST:
			case KICKOFF_STARTSECOND:
			case KICKOFF_STARTEXTFIRST:
			case KICKOFF_STARTEXTSECOND:
			case SHOOT_GOAL_NO_ASSIST:
			case SHOOT_GOAL_WITH_ASSIST:
			case PENALTYSO_GOAL:
				return UtilColor.GetInstance().colorScenarioCyan;
			case END_FIRST_HALF:
			case END_FIRST_EXTRA:
			case END_MATCH_NORMAL:
			case END_MATCH_EXTEND:
			case END_EXTEND_NORMAL:
			case END_EXTEND_PENALTY:
			case END_PENALTY:
				return UtilColor.GetInstance().colorScenarioCyan;
			case FOUL_YELLOW_CARD:
			case FOUL_IWP_YELLOW_CARD:
			case FOUL_PENALTY_YELLOW:
				return UtilColor.GetInstance().colorScenarioYellow;
			case FOUL_RED_CARD:
			case FOUL_IWP_RED_CARD:
			case FOUL_PENALTY_RED:
				return UtilColor.GetInstance().colorScenarioRed;
			case INJURY_BURST_TACKLE_ACTOR:
			case INJURY_BURST_TACKLE_VICTIM:
			case INJURY_STEAL_TACKLE_VICTIM:
			case INJURY_FIRST_TIME_SHOOT:
			case INJURY_BURST_SAVE:
			case INJURY_DUEL_CROSSING:
			case INJURY_DUEL_WAITPASS:
			case INJURY_EVADE:
				return UtilColor.GetInstance().colorScenarioGray;
			case ETC_SUBSTITUTION:
				return UtilColor.GetInstance().colorScenarioGreen;
			default:
				return string.Empty;
		}
	}

	/// <summary>
	/// Maps rand in 0..999 linearly onto min..max; the double operands make the division
	/// fractional. Example: min 1, max 4, rand 500 gives floor(1 + 4·500/1000) = 3, and rand 999
	/// gives floor(4.996) = 4.
	/// </summary>
	private static int Random(int min, int max, int rand)
	{
		double dMin = min;
		double dMax = max;
		return (int)System.Math.Floor(min + (1 + dMax - dMin) * rand / 1000);
	}

	/// <summary>
	/// Returns a two-element array; both elements are null when the variant count is missing or not
	/// an integer, and the second is null when the chosen variant has no second-line key.
	/// </summary>
	public static string[] GetScenario(int eventCode, Dictionary<string, string> data, int rand)
	{
		string[] scenario = new string[2];
		string key = string.Format("MatchCount {0}", eventCode);
		int count;
		if (!int.TryParse(Localization.Get(key), out count))
		{
			Debug.LogWarning("Error Scenario MatchCount | " + eventCode);
			return scenario;
		}
		
		// The same variant number selects both lines, so a first line and its second line always
		// belong together.
		int variant = Random(1, count, rand);
		string key1 = string.Format("MatchFirst {0} {1}", eventCode, variant);
		scenario[0] = UtilGeneral.GetParsedValue(Localization.Get(key1), data);

		string key2 = string.Format("MatchSecond {0} {1}", eventCode, variant);
		if (Localization.Exists(key2))
		{
			scenario[1] = UtilGeneral.GetParsedValue(Localization.Get(key2), data);
		}

		return scenario;
	}
}
