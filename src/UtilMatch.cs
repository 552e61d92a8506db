/*
 * Match and fixture helpers: competition art and names, formation roles and pitch positions, the
 * match clock of a turn, rating/condition colours, and the phases of the club's next fixture
 * (next match, preparation, bus leave, kick-off/live, preparing, postponed).
 */
using System.Collections.Generic;
using UnityEngine;

public class UtilMatch
{
	// fixture phases, as HomeItemMatch shows them
	public const int PHASE_NEXT_MATCH = 0;
	public const int PHASE_PREPARATION = 1;
	public const int PHASE_BUS_LEAVE = 2;
	public const int PHASE_KICK_OFF = 3;
	public const int PHASE_PREPARING = 5;
	public const int PHASE_POSTPONED = 6;

	// one turn is 1.2 seconds of play: a half is 2250 turns (45 minutes), an extra-time half 750
	public const int TURN_HALF = 2250;
	public const int TURN_EXTRA_HALF = 750;
	private const float SECONDS_PER_TURN = 1.2f;

	public const string ROLE_GK = "gk";
	public const string ROLE_CB = "cb";
	public const string ROLE_WB = "wb";
	public const string ROLE_MF = "mf";
	public const string ROLE_MW = "mw";
	public const string ROLE_ST = "st";
	public const string ROLE_SUB = "sub";

	private const int LINEUP_SIZE = 16;
	private const int PLAYING_SIZE = 11;

	// formation pitch: the keeper's line, the forwards' line, and the width the lines spread over
	private const float PITCH_KEEPER_Y = -250f;
	private const float PITCH_DEFENCE_Y = -130f;
	private const float PITCH_FORWARD_Y = 170f;
	private const float PITCH_WIDTH = 400f;
	private const float INTRO_SCALE = 0.6f;

	//==============================================================================================
	// Competition
	//==============================================================================================

	// the amateur leagues (CAL...) share one logo and banner, as they share one trophy
	private static string GetCompArtKey(string compID)
	{
		if (!string.IsNullOrEmpty(compID) && compID.StartsWith("CAL"))
		{
			return "CAL";
		}
		return compID;
	}

	public static string GetCompLogo(string compID)
	{
		return "logo_" + GetCompArtKey(compID);
	}

	public static string GetCompBanner(string compID)
	{
		return "banner_" + GetCompArtKey(compID);
	}

	public static string GetCompRound(BaseMatchData.MatchCompDetail compDetail)
	{
		if (string.IsNullOrEmpty(compDetail.compRound))
		{
			return string.Empty;
		}
		return Localization.Get(compDetail.compRound);
	}

	public static string GetCompName(BaseMatchData.MatchCompDetail compDetail)
	{
		string round = GetCompRound(compDetail);
		if (string.IsNullOrEmpty(round))
		{
			return compDetail.compFullname;
		}
		return string.Format(Localization.Get(ConstLocalization.COMP_NAME_ROUND), compDetail.compFullname, round);
	}

	// rank is the 0-based standing, as the competition standings keep it
	public static string GetRankString(int rank)
	{
		return UtilTextFormat.GetNumberWithSuffix(rank + 1);
	}

	//==============================================================================================
	// Formation ("4-4-2", "4-2-3-1": defenders, midfield lines, forwards)
	//==============================================================================================

	// roles of each line, back to front, in lineup order (keeper excluded)
	private static List<string[]> GetFormationLines(string formation)
	{
		string[] parts = formation.Split('-');
		List<string[]> lines = new List<string[]>();

		int widest = 1;
		for (int i = 2; i < parts.Length - 1; i++)
		{
			if (int.Parse(parts[i]) > int.Parse(parts[widest])) widest = i;
		}

		for (int i = 0; i < parts.Length; i++)
		{
			int count = int.Parse(parts[i]);
			string[] line = new string[count];
			for (int j = 0; j < count; j++)
			{
				if (i == 0)
					line[j] = (count >= 4 && j >= count - 2) ? ROLE_WB : ROLE_CB;
				else if (i == parts.Length - 1)
					line[j] = ROLE_ST;
				else
					line[j] = (i == widest && count >= 4 && j >= count - 2) ? ROLE_MW : ROLE_MF;
			}
			lines.Add(line);
		}
		return lines;
	}

	public static string[] GetRoleStrings(string formation)
	{
		string[] roles = new string[LINEUP_SIZE];
		int index = 0;
		roles[index++] = ROLE_GK;
		foreach (string[] line in GetFormationLines(formation))
		{
			foreach (string role in line)
			{
				roles[index++] = role;
			}
		}
		roles[index++] = ROLE_GK;
		while (index < LINEUP_SIZE)
		{
			roles[index++] = ROLE_SUB;
		}
		return roles;
	}

	public static Vector3[] GetFormationPosition(string formation)
	{
		Vector3[] positions = new Vector3[PLAYING_SIZE];
		List<string[]> lines = GetFormationLines(formation);

		int index = 0;
		positions[index++] = new Vector3(0, PITCH_KEEPER_Y, 0);
		for (int i = 0; i < lines.Count; i++)
		{
			float y = lines.Count > 1
				? PITCH_DEFENCE_Y + (PITCH_FORWARD_Y - PITCH_DEFENCE_Y) * i / (lines.Count - 1)
				: PITCH_DEFENCE_Y;
			string[] line = lines[i];
			int count = line.Length;

			// wide roles (wing backs, wide midfielders) take the outer slots, the others the inner ones
			int left = 0;
			int right = count - 1;
			int inner = 0;
			int innerCount = 0;
			foreach (string role in line)
			{
				if (role != ROLE_WB && role != ROLE_MW) innerCount++;
			}
			int innerStart = (count - innerCount) / 2;
			foreach (string role in line)
			{
				int slot;
				if (role == ROLE_WB || role == ROLE_MW)
				{
					slot = (left <= count - 1 - right) ? left++ : right--;
				}
				else
				{
					slot = innerStart + inner++;
				}
				float x = -PITCH_WIDTH / 2 + PITCH_WIDTH * (slot + 0.5f) / count;
				positions[index++] = new Vector3(x, y, 0);
			}
		}
		return positions;
	}

	public static Vector3[] GetFormationPositionIntro(string formation)
	{
		Vector3[] positions = GetFormationPosition(formation);
		for (int i = 0; i < positions.Length; i++)
		{
			positions[i] = positions[i] * INTRO_SCALE;
		}
		return positions;
	}

	//==============================================================================================
	// Match clock
	//==============================================================================================

	// "mm:ss" of play at a turn (withSeconds), or the minute being played; each period starts where
	// the previous one ended in regular time, its injury time added on top
	public static string GetMatchTime(MatchData data, int turn, bool withSeconds)
	{
		int seconds;
		if (data.penalty && turn >= GetPenaltyStartTurn(data))
		{
			seconds = Mathf.RoundToInt(2 * (TURN_HALF + TURN_EXTRA_HALF) * SECONDS_PER_TURN);
		}
		else
		{
			int[] periodTurns = { TURN_HALF, TURN_HALF, TURN_EXTRA_HALF, TURN_EXTRA_HALF };
			int periods = data.extended ? 4 : 2;
			int start = 0;
			int baseTurns = 0;
			for (int p = 0; p < periods - 1; p++)
			{
				int end = start + periodTurns[p] + data.injuryTime[p];
				if (turn < end)
				{
					break;
				}
				start = end;
				baseTurns += periodTurns[p];
			}
			seconds = Mathf.FloorToInt((baseTurns + Mathf.Max(0, turn - start)) * SECONDS_PER_TURN);
		}

		if (withSeconds)
		{
			return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
		}
		return UtilTextFormat.FormatNumber((long)(seconds / 60 + 1));
	}

	// first turn of the penalty shoot-out
	public static int GetPenaltyStartTurn(MatchData data)
	{
		return 2 * (TURN_HALF + TURN_EXTRA_HALF) + data.injuryTime[0] + data.injuryTime[1] + data.injuryTime[2] + data.injuryTime[3];
	}

	//==============================================================================================
	// Colours (ratings: below 4 red, below 6 yellow, below 8 white, below 10 green, else blue)
	//==============================================================================================

	private static Color GetRatingBand(double rating, Color red, Color yellow, Color white, Color green, Color blue)
	{
		if (rating < 4d) return red;
		if (rating < 6d) return yellow;
		if (rating < 8d) return white;
		if (rating < 10d) return green;
		return blue;
	}

	public static Color GetRatingColorBase(double rating, MatchData data)
	{
		return GetRatingBand(rating, data.colorRatingRed, data.colorRatingYellow, data.colorRatingWhite, data.colorRatingGreen, data.colorRatingBlue);
	}

	public static Color GetRatingColorTitle(double rating, MatchData data)
	{
		return GetRatingBand(rating, data.colorRatingTitleRed, data.colorRatingTitleYellow, data.colorRatingTitleWhite, data.colorRatingTitleGreen, data.colorRatingTitleBlue);
	}

	public static Color GetRatingColorGrTop(double rating, MatchData data)
	{
		return GetRatingBand(rating, data.colorRatingTopRed, data.colorRatingTopYellow, data.colorRatingTopWhite, data.colorRatingTopGreen, data.colorRatingTopBlue);
	}

	public static Color GetRatingColorGrBtm(double rating, MatchData data)
	{
		return GetRatingBand(rating, data.colorRatingBtmRed, data.colorRatingBtmYellow, data.colorRatingBtmWhite, data.colorRatingBtmGreen, data.colorRatingBtmBlue);
	}

	// condition from 0 to 1: below 0.25 red, below 0.5 orange, below 0.8 yellow, else green
	public static Color GetConditionColor(float condition, MatchData data)
	{
		if (condition < 0.25f) return data.colorConditionRed;
		if (condition < 0.5f) return data.colorConditionOrange;
		if (condition < 0.8f) return data.colorConditionYellow;
		return data.colorConditionGreen;
	}

	//==============================================================================================
	// Fixtures (live: -1 not played, 0 playing, 1 ended)
	//==============================================================================================

	// the earliest time one of the fixtures changes: a kick-off to come, the end of a live match, or
	// the next check of a delayed one; int.MaxValue when none will
	public static int GetNextUpdateTime(int currTime, IEnumerable<BaseCompetitionData.FixturesData> fixtures)
	{
		BaseSystemConfig.ConfigPreMatch conf = SystemConfig.GetInstance().config.confPreMatch;
		int next = int.MaxValue;
		foreach (BaseCompetitionData.FixturesData fixture in fixtures)
		{
			int update = int.MaxValue;
			if (fixture.live < 0)
			{
				update = (fixture.timestamp > currTime) ? fixture.timestamp : currTime + conf.getterDelayPostpone;
			}
			else if (fixture.live == 0)
			{
				update = (fixture.timestamp + conf.liveend > currTime) ? fixture.timestamp + conf.liveend : currTime + conf.getterDelayGeneral;
			}
			if (update < next)
			{
				next = update;
			}
		}
		return next;
	}

	public static int GetFixturePhase(int currTime, BaseCompetitionData.ClubFixturesData fixture)
	{
		BaseSystemConfig.ConfigPreMatch conf = SystemConfig.GetInstance().config.confPreMatch;
		if (fixture.live >= 0)
		{
			return PHASE_KICK_OFF;
		}
		if (currTime < fixture.timestamp - conf.start)
		{
			return PHASE_NEXT_MATCH;
		}
		if (currTime < fixture.timestamp - conf.end)
		{
			return PHASE_PREPARATION;
		}
		if (currTime < fixture.timestamp)
		{
			return PHASE_BUS_LEAVE;
		}
		if (currTime < fixture.timestamp + conf.postponePrepare)
		{
			return PHASE_PREPARING;
		}
		return PHASE_POSTPONED;
	}

	// the time the phase ends, or the next check of a match whose kick-off is late
	public static int GetFixtureNext(int currTime, int phase, BaseCompetitionData.ClubFixturesData fixture)
	{
		BaseSystemConfig.ConfigPreMatch conf = SystemConfig.GetInstance().config.confPreMatch;
		switch (phase)
		{
		case PHASE_NEXT_MATCH:
			return fixture.timestamp - conf.start;
		case PHASE_PREPARATION:
			return fixture.timestamp - conf.end;
		case PHASE_BUS_LEAVE:
			return fixture.timestamp;
		case PHASE_KICK_OFF:
			return fixture.timestamp + conf.liveend;
		case PHASE_PREPARING:
			return Mathf.Min(fixture.timestamp + conf.postponePrepare, currTime + conf.getterDelayPostpone);
		default:
			return currTime + conf.getterDelayPostpone;
		}
	}

	// start and end of the phase, for its countdown and progress bar
	public static int[] GetFixtureRange(int currTime, int phase, BaseCompetitionData.ClubFixturesData fixture)
	{
		BaseSystemConfig.ConfigPreMatch conf = SystemConfig.GetInstance().config.confPreMatch;
		switch (phase)
		{
		case PHASE_NEXT_MATCH:
			return new int[] { -1, fixture.timestamp - conf.start };
		case PHASE_PREPARATION:
			return new int[] { fixture.timestamp - conf.start, fixture.timestamp - conf.end };
		case PHASE_BUS_LEAVE:
			return new int[] { fixture.timestamp - conf.end, fixture.timestamp };
		case PHASE_KICK_OFF:
			return new int[] { fixture.timestamp, fixture.timestamp + conf.liveend };
		case PHASE_PREPARING:
			return new int[] { fixture.timestamp, fixture.timestamp + conf.postponePrepare };
		default:
			return new int[] { fixture.timestamp + conf.postponePrepare, fixture.timestamp + conf.liveend };
		}
	}
}
