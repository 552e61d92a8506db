/*
 * Holds one club's data as plain properties, with nested types for pending transfers, win/loss
 * history, trophies, jersey colours, pre-match entries and competition entries. Most fields have a
 * camelCase property with a getter and setter. Many also have a write-only snake_case property
 * that sets the same field, so a value assigned under either name ends up in one place.
 * getBoostValue is the only logic. It adds up configured boost values, one for each pre-match
 * entry, using the shared SystemConfig instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaseClubData
{
    #region base-data
    /// <summary>
    /// String codes for club types and competition types. Nothing in this class compares against
    /// them.
    /// </summary>
    public const string CLUB_TYPE_PRO = "PRO";
    public const string CLUB_TYPE_AMT = "AMT";
    public const string COMP_TYPE_LEAGUE = "LEAGUE";
    public const string COMP_TYPE_AMATEUR = "AMATEUR";
    public const string COMP_TYPE_CUP = "CUP";
    /// <summary>
    /// Pending transfer entry with a user id and a free-form status string, filled through the same
    /// dual-name properties as the outer class.
    /// </summary>
    public class ClubPendingTransfer
    {
        private string _userID;
        private string _status;

        /// <summary>
        /// Write-only alias. It stores into the same _userID that userID reads, so setting either
        /// name overwrites the other.
        /// </summary>
        public string user_id
        {
            set { this._userID = value; }
        }
        public string userID
        {
            get { return this._userID; }
            set { this._userID = value; }
        }
        public string status
        {
            get { return this._status; }
            set { this._status = value; }
        }
    }

    /// <summary>
    /// The constructor does not initialise any field. Strings, lists, dictionaries and nested
    /// objects stay null and ints stay 0 until something assigns them through the properties.
    /// </summary>
    private string _clubID;
    private string _name;
    private string _compID;
    private string _groupID;
    private string _compFullname;
    private string _seasonID;
    private int _rank;
    private int _reputation;
    private int _totalRep;
    /// <summary>
    /// Stored separately from _members. The class never derives one from the other, so nothing
    /// keeps this count in step with members.Count.
    /// </summary>
    private int _numMembers;
    private int _numContract;
    private List<string> _members;
    private List<ClubPendingTransfer> _pendingTransfer;
    private string _formation;
    private List<string> _lineup;
    /// <summary>
    /// Keyed by string with an int value. Nothing here checks the numbers for duplicates or ranges.
    /// </summary>
    private Dictionary<string, int> _shirtNumbers;
    //history
    private ClubHistory _historyAll;
    private ClubHistory _historySeason;
    private List<ClubTrophy> _trophies;
    //jersey
    private ClubJersey _jerseyColors;
    //PreMatch Motivation
    private List<ClubPreMatch> _prematch;
    private List<ClubCompetition> _competitions;

    #endregion

    /// <summary>
    /// Empty constructor. Every reference member is null until set, so callers must null-check
    /// lists such as prematch or members before use.
    /// </summary>
    public BaseClubData () {}

    /// <summary>
    /// Returns the sum of cfg.boost[0] through cfg.boost[n-1], where n is the number of pre-match
    /// entries. Returns -1 when either the pre-match list or the pre-match config is null.
    /// </summary>
    public int getBoostValue () {
        //get configure
        BaseSystemConfig.ConfigPreMatch cfg = SystemConfig.GetInstance ().config.confPreMatch;
        //prematch or configure is null
        if (this.prematch == null || cfg == null) {
            // Returns -1 rather than 0 so callers can tell "no data" apart from an empty pre-match
            // list. An empty list runs the loop zero times and returns 0.
            return -1;
        }
        // Only how many pre-match entries there are matters. Each entry's motivation value plays
        // no part in the boost.
        int preMatchUserCount = this.prematch.Count;
        int boostValue = 0;
        // Adds the first n boost entries in order. For example, 3 entries with boost starting {5,
        // 10, 15, 20} gives 5 + 10 + 15 = 30.
        for (int i=0; i<preMatchUserCount; i++) {
            boostValue += cfg.boost[i];
        }
        return boostValue;
    }

    /// <summary>
    /// Match totals: games played, wins, losses, draws, goals scored and goals conceded. Each is a
    /// plain int with no check between them, so play is not forced to equal win + lose + draw.
    /// </summary>
    public class ClubHistory {
        private int _play;
        private int _win;
        private int _lose;
        private int _draw;
        private int _conceded;
        private int _goal;

        public int play
        {
            get { return this._play; }
            set { this._play = value; }
        }
        public int win
        {
            get { return this._win; }
            set { this._win = value; }
        }
        public int lose
        {
            get { return this._lose; }
            set { this._lose = value; }
        }
        public int draw
        {
            get { return this._draw; }
            set { this._draw = value; }
        }
        public int conceded
        {
            get { return this._conceded; }
            set { this._conceded = value; }
        }
        public int goal
        {
            get { return this._goal; }
            set { this._goal = value; }
        }
    }
    //trophy
    public class ClubTrophy
    {
        /// <summary>
        /// Trophy record. Every string field except name also has a snake_case write-only alias.
        /// rank and stamp are plain ints that the class never interprets.
        /// </summary>
        private string _trophyID;
        private string _name;
        private string _seasonID;
        private string _compID;
        private string _compType;
        private string _compFullname;
        private string _clbType;
        private int _rank;
        private int _stamp;

        public string trophy_id
        {
            set { this._trophyID = value; }
        }
        public string trophyID
        {
            get { return this._trophyID; }
            set { this._trophyID = value; }
        }
        public string name
        {
            get { return this._name; }
            set { this._name = value; }
        }
        public string season_id
        {
            set { this._seasonID = value; }
        }
        public string seasonID
        {
            get { return this._seasonID; }
            set { this._seasonID = value; }
        }
        public string comp_id
        {
            set { this._compID = value; }
        }
        public string compID
        {
            get { return this._compID; }
            set { this._compID = value; }
        }
        public string comp_type
        {
            set { this._compType = value; }
        }
        public string compType
        {
            get { return this._compType; }
            set { this._compType = value; }
        }
        public string comp_fullname
        {
            set { this._compFullname = value; }
        }
        public string compFullname
        {
            get { return this._compFullname; }
            set { this._compFullname = value; }
        }
        public string clb_type
        {
            set { this._clbType = value; }
        }
        public string clbType
        {
            get { return this._clbType; }
            set { this._clbType = value; }
        }
        public int rank
        {
            get { return this._rank; }
            set { this._rank = value; }
        }
        public int stamp
        {
            get { return this._stamp; }
            set { this._stamp = value; }
        }
    }
    /// <summary>
    /// Pairs a home colour set with an away colour set. Either may be null until assigned.
    /// </summary>
    public class ClubJersey
    {
        private ClubJerseyColor _home;
        private ClubJerseyColor _away;

        public ClubJerseyColor home
        {
            get { return this._home; }
            set { this._home = value; }
        }
        public ClubJerseyColor away
        {
            get { return this._away; }
            set { this._away = value; }
        }
    }
    public class ClubJerseyColor 
    {
        /// <summary>
        /// Alongside the code string, the three int lists are stored as given. No length or value
        /// range is enforced.
        /// </summary>
        private string _code;
        private List<int> _shirts;
        private List<int> _shorts;
        private List<int> _number;

        public string code
        {
            get { return this._code; }
            set { this._code = value; }
        }
        public List<int> shirts
        {
            get { return this._shirts; }
            set { this._shirts = value; }
        }
        public List<int> shorts
        {
            get { return this._shorts; }
            set { this._shorts = value; }
        }
        public List<int> number
        {
            get { return this._number; }
            set { this._number = value; }
        }
    }


    //PreMatch Motivation
    public class ClubPreMatch
    {
        /// <summary>
        /// Pre-match entry for one user. getBoostValue counts these entries but never reads
        /// motivation.
        /// </summary>
        private string _userID;
        private int _motivation;

        public string user_id 
        {
            set { this._userID = value; }
        }
        public string userID 
        {
            get { return this._userID; }
            set { this._userID = value; }
        }
        public int motivation
        {
            get { return this._motivation; }
            set { this._motivation = value; }
        }
    }
    /// <summary>
    /// One competition the club takes part in, with its id, full name, a free-form state string and
    /// an eliminated flag.
    /// </summary>
    public class ClubCompetition
    {
        private string _compID;
        private string _compFullname;
        private string _state;
        private bool _eliminated;

        public string comp_id
        {
            set { this._compID = value; }
        }
        public string compID
        {
            get { return this._compID; }
            set { this._compID = value; }
        }
        public string comp_fullname
        {
            set { this._compFullname = value; }
        }
        public string compFullname
        {
            get { return this._compFullname; }
            set { this._compFullname = value; }
        }
        public string state
        {
            get { return this._state; }
            set { this._state = value; }
        }
        public bool eliminated
        {
            get { return this._eliminated; }
            set { this._eliminated = value; }
        }
    }

    //ZONE: setter n getter
	public string club_id
	{ 
		// From here on, each snake_case property is write-only and assigns the same backing field
		// as its camelCase partner. The camelCase form is the one to read from.
		set { this._clubID = value; }
	}
	public string clubID
	{ 
		get { return this._clubID; }
		set { this._clubID = value; }
	}
	public string name
	{ 
		get { return this._name; }
		set { this._name = value; }
	}
	public string comp_id
	{ 
		set { this._compID = value; }
	}
	public string compID
	{ 
		get { return this._compID; }
		set { this._compID = value; }
	}
	public string group_id
	{ 
		set { this._groupID = value; }
	}
	public string groupID
	{ 
		get { return this._groupID; }
		set { this._groupID = value; }
	}
	public string comp_fullname
	{ 
		set { this._compFullname = value; }
	}
	public string compFullname
	{ 
		get { return this._compFullname; }
		set { this._compFullname = value; }
	}
	public string season_id
	{ 
		set { this._seasonID = value; }
	}
	public string seasonID
	{ 
		get { return this._seasonID; }
		set { this._seasonID = value; }
	}
	public int rank
	{ 
		get { return this._rank; }
		set { this._rank = value; }
	}
	public int reputation
	{ 
		get { return this._reputation; }
		set { this._reputation = value; }
	}
	public int total_rep
	{ 
		set { this._totalRep = value; }
	}
	public int totalRep
	{ 
		get { return this._totalRep; }
		set { this._totalRep = value; }
	}
	public int num_members
	{ 
		set { this._numMembers = value; }
	}
	public int numMembers
	{ 
		get { return this._numMembers; }
		set { this._numMembers = value; }
	}
	public int num_contract
	{ 
		set { this._numContract = value; }
	}
	public int numContract
	{ 
		get { return this._numContract; }
		set { this._numContract = value; }
	}
	/// <summary>
	/// The list reference is stored and returned as is. Callers that change the returned list
	/// change the club's data directly.
	/// </summary>
	public List<string> members
	{ 
		get { return this._members; }
		set { this._members = value; }
	}
	/// <summary>
	/// Write-only alias for the pending transfer list. Reading must go through pendingTransfer.
	/// </summary>
	public List<ClubPendingTransfer> pending_transfer
	{ 
		set { this._pendingTransfer = value; }
	}
	public List<ClubPendingTransfer> pendingTransfer
	{ 
		get { return this._pendingTransfer; }
		set { this._pendingTransfer = value; }
	}
	public string formation
	{ 
		get { return this._formation; }
		set { this._formation = value; }
	}
	public List<string> lineup
	{ 
		get { return this._lineup; }
		set { this._lineup = value; }
	}
	public Dictionary<string, int> shirt_numbers
	{ 
		set { this._shirtNumbers = value; }
	}
	public Dictionary<string, int> shirtNumbers
	{ 
		get { return this._shirtNumbers; }
		set { this._shirtNumbers = value; }
	}
	public ClubHistory history_all
	{ 
		set { this._historyAll = value; }
	}
	public ClubHistory historyAll
	{ 
		get { return this._historyAll; }
		set { this._historyAll = value; }
	}
	public ClubHistory history_season
	{ 
		set { this._historySeason = value; }
	}
	public ClubHistory historySeason
	{ 
		get { return this._historySeason; }
		set { this._historySeason = value; }
	}
	public List<ClubTrophy> trophies
	{ 
		get { return this._trophies; }
		set { this._trophies = value; }
	}
	public ClubJersey jersey_colors
	{ 
		set { this._jerseyColors = value; }
	}
	public ClubJersey jerseyColors
	{ 
		get { return this._jerseyColors; }
		set { this._jerseyColors = value; }
	}
	/// <summary>
	/// This list drives getBoostValue. Null makes it return -1, and its Count picks how many boost
	/// entries are added.
	/// </summary>
	public List<ClubPreMatch> prematch
	{ 
		get { return this._prematch; }
		set { this._prematch = value; }
	}
	public List<ClubCompetition> competitions
	{ 
		get { return this._competitions; }
		set { this._competitions = value; }
	}
    /// <summary>
    /// Maps a string key to a BaseUser. It is set apart from members and never checked against it.
    /// </summary>
    private Dictionary<string, BaseUser> _memberData;
    public Dictionary<string, BaseUser> member_data
    {
        set { this._memberData = value; }
    }
    public Dictionary<string, BaseUser> memberData
    {
        get { return this._memberData; }
        set { this._memberData = value; }
    }
}
