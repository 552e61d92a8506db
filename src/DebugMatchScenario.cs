/*
 * Checks the localized match commentary against the placeholder tags that each event type allows,
 * and reports problems to the Unity console. The constructor builds a table that maps each numeric
 * event code to its allowed tags. checkScenario then walks that table, reads each code's line
 * count and its numbered first and second texts from Localization, and passes each text to
 * checkScenarioValue, which logs empty texts and any tag the table does not list for that code.
 * The results appear only as Debug.LogError entries followed by a completion message.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using UnityEngine;

/// <summary>
/// Callers reach the class through GetInstance or create it directly, and then call checkScenario.
/// </summary>
public class DebugMatchScenario
{
	/// <summary>
	/// Event codes grouped by thousands. Each code is a key into keyList and is written in decimal
	/// into the localization keys, so a code must match the number used in the localization data
	/// exactly.
	/// </summary>
	private const int KICKOFF_GENERAL		= 1001;
	private const int KICKOFF_STARTFIRST	= 1002;
	private const int KICKOFF_STARTSECOND	= 1003;
	private const int KICKOFF_STARTEXTFIRST	= 1004;
	private const int KICKOFF_STARTEXTSECOND= 1005;

	private const int PASS_DEFLECT			= 3001;
	private const int PASS_SHORT			= 3002;
	private const int PASS_LONG				= 3003;
	private const int PASS_INTERCEPT		= 3004;
	private const int PASS_OFFSIDE			= 3005;

	private const int THROUGHPASS_MISS		= 3006;
	private const int THROUGHPASS_SHORT		= 3007;
	private const int THROUGHPASS_LONG		= 3008;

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
	
	/// <summary>
	/// This group starts at 9000, while the other groups start at x001. The number is used as it
	/// stands when building localization keys such as "MatchCount 9000".
	/// </summary>
	private const int INJURY_BURST_TACKLE_ACTOR	= 9000;
	private const int INJURY_BURST_TACKLE_VICTIM = 9001;
	private const int INJURY_STEAL_TACKLE_VICTIM = 9002;
	private const int INJURY_FIRST_TIME_SHOOT	= 9003;
	private const int INJURY_BURST_SAVE			= 9004;
	private const int INJURY_DUEL_CROSSING		= 9005;
	private const int INJURY_DUEL_WAITPASS		= 9006;
	private const int INJURY_EVADE				= 9007;

	private const int ETC_PENALTY					= 10001;
	private const int ETC_FREE_KICK					= 10003;
	private const int ETC_CLEAR_BALL				= 10004;
	private const int ETC_OUT_SIDELINE				= 10007;
	private const int ETC_WILD_BALL					= 10008;
	private const int ETC_DRIBBLING_LONG			= 10009;
	private const int ETC_SUBSTITUTION				= 10010;
	private const int ETC_STEAL_SUCCESS				= 10011;
	private const int ETC_TACKLING_SUCCESS			= 10012;
	private const int ETC_SUBSTITUTION_RED			= 10013;
	private const int ETC_CORNER_DUEL				= 10014;
	private const int ETC_CORNER_CLEAR				= 10015;
	private const int ETC_CORNER_CATCH				= 10016;
	private const int ETC_CORNER_MISS				= 10017;
	private const int ETC_IWP_MARKER_RECEIVE		= 10018;
	private const int ETC_IWP_MARKER_DEFLECT		= 10019;
	private const int ETC_IWP_MARKER_PASS			= 10020;
	private const int ETC_IWP_MISS					= 10021;
	private const int ETC_GOAL_KICK					= 10023;
	private const int ETC_WILD_BALL_LONG			= 10024;
	private const int ETC_BURST_TACKLE_SUCCESS		= 10026;
	private const int ETC_TACKLE_DEFLECT			= 10027;
	private const int ETC_EVADE						= 10028;

	/// <summary>
	/// Shared instance that GetInstance creates on its first call and returns on every later call.
	/// </summary>
	static DebugMatchScenario Instance = null;
	/// <summary>
	/// Maps an event code to the exact tag strings, braces and # included, that its texts may
	/// contain. Only codes present here are checked, and any tag not in a code's array is reported.
	/// </summary>
	public Dictionary<int, String[]> keyList;

	public DebugMatchScenario()
	{
		// Dictionary.Add throws on a repeated key, so each event code may be registered only once
		// or the constructor fails.
		keyList = new Dictionary<int, String[]>();
		keyList.Add(KICKOFF_STARTFIRST,			new String[] { "{#name_home}", "{#name_away}" });
		keyList.Add(KICKOFF_STARTSECOND,		new String[] { "{#curr_score}" });
		// An empty array means the event's texts may contain no tags at all; every tag found in
		// them is logged as invalid.
		keyList.Add(KICKOFF_STARTEXTFIRST,		new String[] {});
		keyList.Add(KICKOFF_STARTEXTSECOND,		new String[] {});

		// KICKOFF_GENERAL allows the scorer and scoring-club tags as well as the kicking club.
		keyList.Add(KICKOFF_GENERAL,			new String[] { "{#kicking_club}", "{#scorer}", "{#scoring_club}" });
		keyList.Add(PASS_DEFLECT,				new String[] { "{#receiver}" });
		keyList.Add(PASS_SHORT,					new String[] { "{#passer_club}", "{#receiver}", "{#passer}" });
		keyList.Add(PASS_LONG,					new String[] { "{#passer}", "{#receiver}", "{#passer_club}" });
		keyList.Add(PASS_INTERCEPT,				new String[] { "{#interceptor}", "{#interceptor_club}", "{#passer}" });
		keyList.Add(PASS_INTERCEPT_DEFLECT,     new String[] { "{#interceptor}" });
		keyList.Add(PASS_OFFSIDE,				new String[] { "{#receiver}" });

		keyList.Add(THROUGHPASS_MISS,			new String[] { "{#passer}", "{#receiver}" });
		keyList.Add(THROUGHPASS_SHORT,			new String[] { "{#passer}", "{#receiver}", "{#enemy_club}" });
		keyList.Add(THROUGHPASS_LONG,			new String[] { "{#passer}", "{#receiver}", "{#enemy_club}" });

		keyList.Add(SHOOT_LONG,					new String[] { "{#kicker}", "{#keeper_club}", "{#keeper}" });
		keyList.Add(SHOOT_SHORT,				new String[] { "{#kicker}", "{#keeper_club}", "{#keeper}" });
		keyList.Add(SHOOT_HIGH_SAVE_KEEP,		new String[] { "{#keeper}" });
		keyList.Add(SHOOT_HIGH_SAVE_DEFLECT,	new String[] { "{#keeper}", "{#kicker}" });
		keyList.Add(SHOOT_LOW_SAVE_KEEP,		new String[] { "{#keeper}", "{#keeper_club}" });
		keyList.Add(SHOOT_LOW_SAVE_DEFLECT,		new String[] { "{#keeper}", "{#keeper_club}" });

		keyList.Add(SHOOT_BEHIND_POST,			new String[] { "{#kicker}" });
		keyList.Add(SHOOT_GOAL_NO_ASSIST,		new String[] { "{#scorer}", "{#keeper}", "{#scorer_club}", "{#keeper_club}" });
		keyList.Add(SHOOT_GOAL_WITH_ASSIST,		new String[] { "{#scorer}", "{#keeper}", "{#scorer_club}", "{#keeper_club}", "{#assist}" });
		keyList.Add(SHOOT_CORNER_KICK,			new String[] { "{#kicker}", "{#kicker_club}", "{#opponent_club}" });
		keyList.Add(SHOOT_GOAL_KICK,			new String[] { "{#keeper}", "{#keeper_club}" });
		keyList.Add(SHOOT_CORNER_HEADING,		new String[] { "{#kicker}" });
		keyList.Add(SHOOT_MISDIRECTION_DEFLECT, new String[] { "{#keeper}" });
		keyList.Add(SHOOT_BLOCK,				new String[] { "{#blocker}", "{#kicker}" });

		keyList.Add(END_FIRST_HALF,				new String[] {});
		keyList.Add(END_FIRST_EXTRA,			new String[] {});
		keyList.Add(END_MATCH_EXTEND,			new String[] {});
		keyList.Add(END_EXTEND_NORMAL,			new String[] { "{#winner}" });
		keyList.Add(END_EXTEND_PENALTY,			new String[] {});
		keyList.Add(END_MATCH_NORMAL,			new String[] { "{#curr_score}" });
		keyList.Add(END_PENALTY,				new String[] { "{#winner}", "{#loser}" });

		keyList.Add(PENALTYSO_TAKE,				new String[] { "{#shooter}" });
		keyList.Add(PENALTYSO_GOAL,				new String[] { "{#shooter}", "{#keeper}" });
		keyList.Add(PENALTYSO_SAVE,				new String[] { "{#keeper}", "{#shooter}" });
		keyList.Add(PENALTYSO_MISS,				new String[] { "{#shooter}", "{#club_shooter}" });

		keyList.Add(FOUL_GENERAL,				new String[] { "{#victim}", "{#fouler}", "{#victim_club}", "{#fouler_club}" });
		keyList.Add(FOUL_YELLOW_CARD,			new String[] { "{#victim}", "{#fouler}" });
		keyList.Add(FOUL_RED_CARD,				new String[] { "{#victim}", "{#fouler}", "{#fouler_club}", "{#victim_club}", "{#fouler_num_player}" });
		keyList.Add(FOUL_IWP_GENERAL,			new String[] { "{#fouler}", "{#victim}", "{#victim_club}" });
		keyList.Add(FOUL_IWP_YELLOW_CARD,		new String[] { "{#fouler}", "{#victim}" });
		keyList.Add(FOUL_IWP_RED_CARD,			new String[] { "{#fouler}", "{#victim}" });
		keyList.Add(FOUL_PENALTY_GENERAL,		new String[] { "{#fouler}", "{#victim_club}", "{#victim}", "{#fouler_club}" });
		keyList.Add(FOUL_PENALTY_YELLOW,		new String[] { "{#victim}", "{#fouler}", "{#fouler_club}", "{#victim_club}" });
		keyList.Add(FOUL_PENALTY_RED,			new String[] { "{#fouler}", "{#victim}", "{#victim_club}" });

		keyList.Add(CROSSING_PASS,				new String[] { "{#receiver}", "{#passer}" });
		keyList.Add(CROSSING_OVERHEAD,			new String[] { "{#kicker}" });
		keyList.Add(CROSSING_HEADING,			new String[] { "{#kicker}" });
		keyList.Add(CROSSING_HEADPASS,			new String[] { "{#passer}", "{#receiver}" });
		keyList.Add(CROSSING_RECEIVE,			new String[] { "{#receiver}" });
		keyList.Add(CROSSING_DEFLECT,			new String[] { "{#receiver}" });
		keyList.Add(CROSSING_MISS,				new String[] { "{#receiver}" });

		keyList.Add(INJURY_BURST_TACKLE_ACTOR,	new String[] { "{#player}" });
		keyList.Add(INJURY_BURST_TACKLE_VICTIM,	new String[] { "{#player}" });
		keyList.Add(INJURY_STEAL_TACKLE_VICTIM,	new String[] { "{#player}" });
		keyList.Add(INJURY_FIRST_TIME_SHOOT,	new String[] { "{#player}" });
		keyList.Add(INJURY_BURST_SAVE,			new String[] { "{#player}" });
		keyList.Add(INJURY_DUEL_CROSSING,		new String[] { "{#player}" });
		keyList.Add(INJURY_DUEL_WAITPASS,		new String[] { "{#player}" });
		keyList.Add(INJURY_EVADE,				new String[] { "{#player}" });

		keyList.Add(ETC_PENALTY,				new String[] { "{#keeper}", "{#kicker}", "{#keeper_club}", "{#kicker_club}" });
		keyList.Add(ETC_FREE_KICK,				new String[] { "{#kicker}", "{#kicker_club}" });
		keyList.Add(ETC_CLEAR_BALL,				new String[] { "{#player}" });
		keyList.Add(ETC_OUT_SIDELINE,			new String[] { "{#thrower_club}" });
		keyList.Add(ETC_WILD_BALL,				new String[] {});
		keyList.Add(ETC_WILD_BALL_LONG,			new String[] { "{#player1}", "{#player2}" });
		keyList.Add(ETC_DRIBBLING_LONG,			new String[] { "{#player}", "{#club}" });
		keyList.Add(ETC_SUBSTITUTION,			new String[] { "{#out}", "{#in}", "{#team}" });
		keyList.Add(ETC_STEAL_SUCCESS,			new String[] { "{#stealer}", "{#carrier}", "{#stealer_club}" });
		keyList.Add(ETC_TACKLING_SUCCESS,		new String[] { "{#stealer}", "{#carrier}", "{#carrier_club}" });
		keyList.Add(ETC_SUBSTITUTION_RED,		new String[] { "{#team}", "{#out}", "{#in}" });
		keyList.Add(ETC_CORNER_DUEL,			new String[] { "{#player_atk}", "{#player_def}" });
		keyList.Add(ETC_CORNER_CLEAR,			new String[] { "{#player}", "{#kicker_club}", "{#player_club}", "{#kicker}" });
		keyList.Add(ETC_CORNER_CATCH,			new String[] { "{#keeper}" });
		// The trailing comma is allowed in a C# array initializer, so this array still holds a
		// single tag.
		keyList.Add(ETC_CORNER_MISS,			new String[] { "{#kicker}", });
		keyList.Add(ETC_IWP_MARKER_RECEIVE,		new String[] { "{#marker}", "{#marker_club}", "{#player}" });
		keyList.Add(ETC_IWP_MARKER_DEFLECT,		new String[] { "{#marker}" });
		keyList.Add(ETC_IWP_MARKER_PASS,		new String[] { "{#marker}", "{#marker_club}" });
		keyList.Add(ETC_IWP_MISS,				new String[] {});
		keyList.Add(ETC_GOAL_KICK,				new String[] { "{#club}" });
		keyList.Add(ETC_BURST_TACKLE_SUCCESS,	new String[] { "{#stealer}", "{#carrier}", "{#carrier_club}" });
		keyList.Add(ETC_TACKLE_DEFLECT,			new String[] { "{#carrier}", "{#stealer}" });
		keyList.Add(ETC_EVADE,					new String[] { "{#player}" });
	}
	
	/// <summary>
	/// Creates the instance lazily on first use. Every later call returns that same object and its
	/// keyList.
	/// </summary>
	public static DebugMatchScenario GetInstance()
	{
		if (Instance == null)
		{
			Instance = new DebugMatchScenario();
		}
		return Instance;
	}

	public void checkScenario()
	{
		foreach (KeyValuePair<int, string[]> iter in keyList)
		{
			int count;
			int key = iter.Key;
		
			// The count comes from the localized value of "MatchCount <code>", for example
			// "MatchCount 3002". If that value does not parse as an Int32, the code is logged and
			// skipped, and none of its lines are checked.
			if (!Int32.TryParse(Localization.Get("MatchCount " + key), out count))
			{
				Debug.LogError("Invalid Match Count: " + key);
				continue;
			}
			
			for (int i = 1; i <= count; ++i)
			{
				// Builds keys such as "MatchFirst 3002 1" and "MatchSecond 3002 1" from the code
				// and the line number.
				string firstKey = "MatchFirst " + key + " " + i;
				string secondKey = "MatchSecond " + key + " " + i;

				// The first text is checked without an Exists test, so every counted line is
				// expected to have one. Both texts are validated against the same tag array for
				// the code.
				checkScenarioValue(Localization.Get(firstKey), iter.Value, key, i);
				// The second text is optional and is checked only when its key exists, so a
				// missing second line is never reported.
				if (Localization.Exists(secondKey))
				{
					checkScenarioValue(Localization.Get(secondKey), iter.Value, key, i);
				}
			}
		}
		// Printed after all codes are processed, whether or not any errors were logged.
		Debug.Log("====Match Scenario Check Completed====");
	}

	/// <summary>
	/// eventCode and lineNumber are used only in log messages. Only tags that are not allowed are
	/// reported; a text that leaves out an allowed tag passes.
	/// </summary>
	public void checkScenarioValue(string text, string[] allowedTags, int eventCode, int lineNumber)
	{
		// A null or empty text is logged once and tag checking is skipped for it.
		if (string.IsNullOrEmpty(text))
		{
			Debug.LogError("Empty Text : " + eventCode + " | " + lineNumber);
			return;
		}
		
		// Copies the allowed tags into a list so that each match can be tested with Contains. The
		// comparison is exact and case-sensitive, so "{#Passer}" fails where "{#passer}" is
		// allowed.
		List<string> list = new List<string>(allowedTags);
		// Matches "{#", then any run of characters other than "}", then "}". For "{#passer} finds
		// {#receiver}" it yields two matches. An unclosed "{#name" produces no match and is not
		// checked.
		Regex regex = new Regex("{#[^}]*}");

		MatchCollection matches = regex.Matches(text);
		foreach (Match match in matches)
		{
			// Each occurrence is tested separately, so an invalid tag used twice in one text is
			// logged twice.
			string tagValue = match.ToString();
			if (!list.Contains(tagValue))
			{
				// The log message carries the tag, the event code and the line number, so the
				// failing line can be traced to its "MatchFirst" or "MatchSecond" key.
				Debug.LogError("Invalid Tag Value [" + tagValue + "] : " + eventCode + " | " + lineNumber);
			}
		}
	}
}
