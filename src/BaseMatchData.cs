/*
 * Plain containers, with no behaviour, for the records a match file is read into: club setup,
 * substitutions, scenarios, statistics, scenes, ratings, conditions, man of the match,
 * competition, field, reward, player looks and the end summary; the per-turn records carry a turn
 * field.
 */
using System.Collections.Generic;

// The parts of a match file (see MatchData.parseFSM): one JSON value per line.
public class BaseMatchData
{
	/// <summary>
	/// One club's side: name, rank, formation and members, with float arrays for the shirt, shorts
	/// and number colors and for the shirtGKP and numberGKP variants.
	/// </summary>
	public class MatchClubData
	{
		public string clubId;
		public string clubName;
		public int clubRank;
		public string formation;
		public List<string> members;
		public float[] shirtColor;
		public float[] shortColor;
		public float[] numberColor;
		public float[] shirtGKP;
		public float[] numberGKP;
	}

	public class MatchSubsData
	{
		public int turn;
		public int from;
		public int to;
	}

	public class MatchScenarioData
	{
		/// <summary>
		/// A scenario step at a turn: a code, string pairs in data and a rand value;
		/// MatchEndData.lastScenario holds one of these.
		/// </summary>
		public int turn;
		public int code;
		public Dictionary<string, string> data;
		public int rand;
	}

	// type: MatchStatistic.STATS_*; data as MatchStatistic/MatchPlayerStats.addStatistic read it
	public class MatchStatisticData
	{
		public int turn;
		public int type;
		public int[] data;
	}

	// code and data as MatchScene.playScene reads them
	public class MatchSceneData
	{
		public int turn;
		public int code;
		public string[] data;
	}

	public class MatchRatingData
	{
		/// <summary>
		/// Ratings for both sides at a turn, one double array per side.
		/// </summary>
		public int turn;
		public double[] ratingHome;
		public double[] ratingAway;
	}

	// condition (0-100) of each lineup member
	public class MatchConditionData
	{
		public int turn;
		public int[] conditionHome;
		public int[] conditionAway;
	}

	public class MatchMomData
	{
		public int clubId;
		public string userId;
	}

	public class MatchCompDetail
	{
		public string compId;
		public string compFullname;
		public string compRound;
	}

	public class MatchFieldData
	{
		public string bg;
		public string pattern;
		public string shadow;
	}

	public class MatchReward
	{
		public BaseReward winbonus;
	}

	public class MatchPlayerVisual
	{
		public int head;
		public int hair;
		public int haircolor;
		public int skincolor;
		public string shoes;
		/// <summary>
		/// Starts as an empty array, so a visual made without cards has zero cards rather than
		/// null.
		/// </summary>
		public string[] cards = new string[0];
	}

	public class MatchStatEvent
	{
		public int stat;
		public string name;
		public string time;
	}

	public class MatchTeamStat
	{
		/// <summary>
		/// One side's totals; events lists stat entries, each with a stat number, a name and its
		/// time as a string.
		/// </summary>
		public double teamRating;
		public string bestPerform;
		public int shot;
		public int sot;
		public int foul;
		public int yellowCard;
		public int redCard;
		public int passComp;
		public int corner;
		public int offside;
		public int ballPoss;
		public List<MatchStatEvent> events;
	}

	public class MatchPlayerStat
	{
		public string name;
		public int cstate;
		public int condition;
		public int subState;
		public string subTime;
		public double rating;
		public int goalCount;
		public int save;
		public int pass;
		public int shot;
		public int tackle;
		public int foul;
		public int assist;
	}

	public class MatchEndData
	{
		/// <summary>
		/// The final summary: score, penalties, the last scenario, each side's team totals and
		/// per-player stats in home and away lists.
		/// </summary>
		public int scoreHome;
		public int scoreAway;
		public int penaltyHome;
		public int penaltyAway;
		public MatchScenarioData lastScenario;
		public MatchTeamStat homeStat;
		public MatchTeamStat awayStat;
		public List<MatchPlayerStat> homePlayerStat;
		public List<MatchPlayerStat> awayPlayerStat;
	}
}
