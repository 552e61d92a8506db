/*
 * Holds one competition's data: fixtures, club and player standings, sub-groups, cup rounds,
 * prizes, qualification rules and display colours. Most fields are set through write-only
 * snake_case properties and read through getter-only camelCase properties. Code outside the class
 * therefore cannot overwrite those values through the camelCase name. The color_comp setter is the
 * one place that transforms data: it turns int arrays into Unity colours through UtilColor when
 * assigned.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaseCompetitionData
{
	/// <summary>
	/// Equals the int default, so a fixture whose live field was never set compares equal to this
	/// code.
	/// </summary>
	public const int CODE_LIVE = 0;

	/// <summary>
	/// One fixture between a home and an away club, with a status code, scores, penalty winner and
	/// timestamp. Only live and timestamp can be both read and written under one name.
	/// </summary>
	public class FixturesData
	{
		private string _hashID;
		private string _clubHome;
		private string _clubAway;
		//match status
		private int _live;
		//score
		private int _scoreHome;
		private int _scoreAway;
		//penalty winner
		private int _penaltyWinner;
        //timestamp
        private int _timestamp;

		/// <summary>
		/// Getter-only partner of hash_id. The other read/write pairs in this class follow the same
		/// split.
		/// </summary>
		public string hashID { get { return _hashID; } }
		public string hash_id { set { _hashID = value; } }
		public string clubHome { get { return _clubHome; } }
		public string club_home { set { _clubHome = value; } }
		public string clubAway { get { return _clubAway; } }
		public string club_away { set { _clubAway = value; } }
		/// <summary>
		/// live has a normal getter and setter. Code outside the class can change the status in
		/// place, while the scores stay fixed after being set through their snake_case names.
		/// </summary>
		public int live { get { return _live; } set { _live = value; } }
		public int scoreHome { get { return _scoreHome; } }
		public int score_home { set { _scoreHome = value; } }
		public int scoreAway { get { return _scoreAway; } }
		public int score_away { set { _scoreAway = value; } }
		public int penaltyWinner { get { return _penaltyWinner; } }
		public int penalty_winner { set { _penaltyWinner = value; } }
        public int timestamp { get { return _timestamp; } set { _timestamp = value; } }
	}

    /// <summary>
    /// A named sub-group with its own standings map and match total. name is a public field, and
    /// the other two are set only through their snake_case names.
    /// </summary>
    public class SubGroup
    {
        public string name;
        private Dictionary<string, GroupStanding> _clubStanding;
        private int _matchTotal;

        public Dictionary<string, GroupStanding> clubStanding { get { return _clubStanding; } }
        public Dictionary<string, GroupStanding> club_standing
        {
            set { _clubStanding = value; }
        }
        public int matchTotal { get { return _matchTotal; } }
        public int match_total { set { _matchTotal = value; } }
    }
    /// <summary>
    /// Adds match, competition and group ids to a fixture. Each has a full camelCase property, so
    /// unlike the base fields these can be rewritten under either name.
    /// </summary>
    public class ClubFixturesData : FixturesData
	{
		private string _matchID;
		private string _compID;
		private string _groupID;
		//match id
		public string match_id { set { _matchID = value; } }
		public string matchID {
			get { return _matchID; }
			set { _matchID = value; }
		}
		//comp id
		public string comp_id { set { _compID = value; } }
		public string compID {
			get { return _compID; }
			set { _compID = value; }
		}
		//group id
		public string group_id { set { _groupID = value; } }
		public string groupID {
			get { return _groupID; }
			set { _groupID = value; }
		}
	}

	/// <summary>
	/// One club's row in a table. win, draw, lose, goal, conceded, point and rank are public
	/// fields, while match count, goal difference and last rank are read-only outside their
	/// snake_case setters.
	/// </summary>
	public class GroupStanding
	{
		private int _matchCount;
		public int win;
		public int draw;
		public int lose;
		public int goal;
		public int conceded;
		private int _goalDiff;
		public int point;
		public int rank;
		private int _lastRank;
		public int matchCount { get { return _matchCount; } }
		public int match_count { set { _matchCount = value; } }
		/// <summary>
		/// Stored as given, not computed from goal minus conceded. Changing goal or conceded leaves
		/// this value unchanged.
		/// </summary>
		public int goalDiff { get { return _goalDiff; } }
		public int goal_diff { set { _goalDiff = value; } }
		public int lastRank { get { return _lastRank; } }
		public int last_rank { set { _lastRank = value; } }
	}
	/// <summary>
	/// One entry in a player table, where value is a double whose meaning depends on the table it
	/// is listed under in playerStanding.
	/// </summary>
	public class PlayerStanding
	{
		public int rank;
		public string name;
		public string club;
		public double value;
		private string _userID;
		private int _lastRank;
		public string userID { get { return _userID; } }
		public string user_id { set { _userID = value; } }
		public int lastRank { get { return _lastRank; } }
		public int last_rank { set { _lastRank = value; } }
	}
    /// <summary>
    /// A club's eliminated flag and free-form state string, held as public fields.
    /// </summary>
    public class ClubState
    {
        public bool eliminated;
        public string state;
    }

    /// <summary>
    /// Cup match result. Unlike FixturesData, live here is a public field, and there is no hash id
    /// or timestamp.
    /// </summary>
    public class CupRecord
    {
        private string _clubHome;
        private string _clubAway;
        private int _scoreHome;
        private int _scoreAway;
        private int _penaltyWinner;
        public int live;
        public string clubHome { get { return _clubHome; } }
        public string club_home { set { _clubHome = value; } }
        public string clubAway { get { return _clubAway; } }
        public string club_away { set { _clubAway = value; } }
        public int scoreHome { get { return _scoreHome; } }
        public int score_home { set { _scoreHome = value; } }
        public int scoreAway { get { return _scoreAway; } }
        public int score_away { set { _scoreAway = value; } }
        public int penaltyWinner { get { return _penaltyWinner; } }
        public int penalty_winner { set { _penaltyWinner = value; } }
    }

    /// <summary>
    /// Prize for a range of ranks. rankRange is an int array stored as given, with no length or
    /// order checked.
    /// </summary>
    public class CompetitionPrizeList
    {
        private int[] _rankRange;
        public BaseReward prize;
        public int[] rankRange { get { return _rankRange; } }
        public int[] rank_range { set { _rankRange = value; } }
    }

    public class CompetitionBestPlayer
    {
        public string type;
        public BaseReward prize;
    }

    /// <summary>
    /// Rule for moving clubs at listed ranks from a source round into a target competition and
    /// round. rank is a public int array.
    /// </summary>
    public class CompetitionQualification
    {
        private string _targetComp;
        private string _targetRound;
        private string _sourceRound;
        public int[] rank;
        public string targetComp { get { return _targetComp; } }
        public string target_comp { set { _targetComp = value; } }
        public string targetRound { get { return _targetRound; } }
        public string target_round { set { _targetRound = value; } }
        public string sourceRound { get { return _sourceRound; } }
        public string source_round { set { _sourceRound = value; } }
    }

    /// <summary>
    /// Press conference record with public snake_case fields, answers from users, and each user's
    /// latest equipment keyed by string.
    /// </summary>
    public class PressConference
    {
        public string match_id;
        public string club_home;
        public string club_away;
        public int timestamp;
        public List<AnswerData> answers;
        public Dictionary<string, BaseUser.UserEquipEquipment> latest_equip;

        /// <summary>
        /// One answer, with its side, time and spirit increase stored as given.
        /// </summary>
        public class AnswerData
        {
            public string user_id;
            public string name_last;
            public string question_code;
            public string answer;
            public string side;
            public int incr_spirit;
            public int time;
            public BaseUser.UserAvatar avatar;
        }
    }

    private string _name;
    private string _compType;
	private string _compID;
    private string _groupID;
	private int _rank;
	private int _matchTotal;
    private Dictionary<string, string> _clubName;
    private List<FixturesData> _fixtures;
    private Dictionary<string, GroupStanding> _clubStanding;
    /// <summary>
    /// Maps a string key to an array of player rows. Each array is stored whole, with no sorting by
    /// rank.
    /// </summary>
    private Dictionary<string, PlayerStanding[]> _playerStanding;

    //qualification
    private string[] _qualifiedData;
    public Dictionary<string, GroupStanding> clubStanding { get { return _clubStanding; } }
    public Dictionary<string, GroupStanding> club_standing
    {
        set { _clubStanding = value; }
    }
    private int _promotionCount;
    public int promotionCount { get { return _promotionCount; } }
    public int promotion_count { set { _promotionCount = value; } }
    private int _relegationCount;
    public int relegationCount { get { return _relegationCount; } }
    public int relegation_count { set { _relegationCount = value; } }
    public string[] qualifiedData { get { return _qualifiedData; } }
    public string[] qualified_data { set { _qualifiedData = value; } }

    private List<SubGroup> _subGroup;
    public List<SubGroup> subGroup { get { return _subGroup; } }
    public List<SubGroup> sub_group { set { _subGroup = value; } }
    private List<CompetitionPrizeList> _prizeList;
    private List<CompetitionBestPlayer> _bestPlayer;
    private ClubState _clubState;
    /// <summary>
    /// Nested list of cup records. The class stores it as given and attaches no round meaning to
    /// either level.
    /// </summary>
    private List<List<CupRecord>> _cupRecord;
    private int _currentRound;
    public ClubState clubState { get { return _clubState; } }
    public ClubState club_state { set { _clubState = value; } }
    public List<List<CupRecord>> cupRecord { get { return _cupRecord; } }
    public List<List<CupRecord>> cup_record { set { _cupRecord = value; } }
    public int currentRound { get { return _currentRound; } }
    public int current_round { set { _currentRound = value; } }
    private List<string> _roundName;
    public List<string> roundName { get { return _roundName; } }
    public List<string> round_name { set { _roundName = value; } }
    private List<int> _finalDates;
    public List<int> finalDates { get { return _finalDates; } }
    public List<int> final_dates { set { _finalDates = value; } }
    private Dictionary<string, int> _baseRule;
    private List<CompetitionQualification> _cupQualification;
    /// <summary>
    /// Leaves every field at its default: references null, ints 0. The fields are filled only
    /// through the snake_case setters.
    /// </summary>
    public BaseCompetitionData () {
    }

    //setter n getter
    private Color[] _colorComp;
    public Color[] colorComp { get { return _colorComp; } }
    /// <summary>
    /// Converts the int arrays once, when assigned, by calling UtilColor.GetCompetitionColor. Later
    /// reads return that Color array without converting again.
    /// </summary>
    public int[][] color_comp { set { _colorComp = UtilColor.GetCompetitionColor(value); } }
    public string name
	{
		get { return _name; }
		set { _name = value; }
	}
    public string compType { get { return _compType; } }
    public string comp_type { set { _compType = value; } }
    public string compID { get { return _compID; } }
	public string comp_id { set { _compID = value; } }
    public string groupID { get { return _groupID; } }
    public string group_id { set { _groupID = value; } }
    public int rank
	{
		get { return _rank; }
		set { _rank = value; }
	}
	public int matchTotal { get { return _matchTotal; } }
	public int match_total
	{
		set { _matchTotal = value; }
	}
	public Dictionary<string, string> clubName { get { return _clubName; } }
	public Dictionary<string, string> club_name
	{
		set { _clubName = value; }
	}
    /// <summary>
    /// Typed as the base FixturesData, so the list can also hold ClubFixturesData items. Their
    /// extra ids are reachable only after a cast.
    /// </summary>
    public List<FixturesData> fixtures
    {
        get { return _fixtures; }
        set { _fixtures = value; }
    }
	public Dictionary<string, PlayerStanding[]> playerStanding { get { return _playerStanding; } }
	public Dictionary<string, PlayerStanding[]> player_standing
	{
		set { _playerStanding = value; }
	}
	public List<CompetitionPrizeList> prizeList { get { return _prizeList; } }
	public List<CompetitionPrizeList> prize_list
	{
		set { _prizeList = value; }
	}

	public List<CompetitionBestPlayer> bestPlayer { get { return _bestPlayer; } }
	public List<CompetitionBestPlayer> best_player
	{
		set { _bestPlayer = value; }
	}

	public Dictionary<string, int> baseRule { get { return _baseRule; } }
	public Dictionary<string, int> base_rule
	{
		set { _baseRule = value; }
	}
	public List<CompetitionQualification> cupQualification { get { return _cupQualification; } }
	public List<CompetitionQualification> cup_qualification
	{
		set { _cupQualification = value; }
	}
}
