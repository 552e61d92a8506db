/*
 * Holds one player's character data as synced from JSON and simulates timed rules on the client.
 * syncDataWithJSON fills the fields from a JToken. Several fields have a snake_case setter that
 * writes the same backing field as the camelCase property. Each time-based check has an overload
 * that reads the clock and one that takes a timestamp, so callers can pass one time value through
 * a chain of checks. getTotalStats builds effective stats from base stats, active card slots and
 * equipment, and getRecPos ranks positions from those totals. checkCardSlots recomputes recPos
 * whenever it frees expired slots, and static GetDefault helpers supply the values used when
 * timers lapse.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class BaseUser
{
	/// <summary>
	/// Pairs a reward id with the indexes already claimed under it.
	/// </summary>
	public class UserLoginRewards
	{
		public string rewardID;
		public List<int> claimedIdxs;
	}

	/// <summary>
	/// Several fields below have a write-only snake_case twin of their camelCase property, and both
	/// write the same field, so data keyed either way ends up in one place.
	/// </summary>
	private string	_userID;
	public string	user_id			{set{_userID = value;}}
	public string	userID			{get{return _userID;}
		set{_userID = value;}}
	private string	_nameFirst;
	public string	name_first		{set{_nameFirst = value;}}
	public string	nameFirst		{get{return _nameFirst;}
		set{_nameFirst = value;}}
	private string	_nameLast;
	public string	name_last		{set{_nameLast = value;}}
	public string	nameLast		{get{return _nameLast;}
		set{_nameLast = value;}}
	/// <summary>
	/// Timestamp from which energy regeneration is counted; modifyEnergy resets it to now and
	/// checkEnergyCondRegen advances it by whole regen periods.
	/// </summary>
	private int		_regenEnergy;
	public int		regen_energy	{set{_regenEnergy = value;}}
	public int		regenEnergy		{get{return _regenEnergy;}
		set{_regenEnergy = value;}}
	/// <summary>
	/// Timestamp from which condition regeneration is counted, handled the same way as regenEnergy.
	/// </summary>
	private int		_regenCond;
	public int		regen_cond		{set{_regenCond = value;}}
	public int		regenCond		{get{return _regenCond;}
		set{_regenCond = value;}}
	/// <summary>
	/// Kept between confEnergy.min and max by modifyEnergy; the plain setter does no clamping.
	/// </summary>
	private int		_energy;
	public int		energy			{get{return _energy;}
		set{_energy = value;}}
	/// <summary>
	/// Used by getTotalStats as a percentage multiplier, so 72 scales stats by 0.72. The modify and
	/// regen methods clamp it, but the setter does not.
	/// </summary>
	private int		_condition;
	public int		condition		{get{return _condition;}
		set{_condition = value;}}
	/// <summary>
	/// generation and level both raise the limit computed in getBaseStatsLimit.
	/// </summary>
	private int		_generation;
	public int		generation		{get{return _generation;}
		set{_generation = value;}}
	private int		_level;
	public int		level			{get{return _level;}
		set{_level = value;}}
	private int		_reputation;
	public int		reputation		{get{return _reputation;}
		set{_reputation = value;}}
	private int		_spirit;
	public int		spirit			{get{return _spirit;}
		set{_spirit = value;}}

	public class UserAvatar
	{
		/// <summary>
		/// Each avatar part starts at 1 rather than 0, so a user that was never synced still has a
		/// value for every part.
		/// </summary>
		private int _head = 1;
		private int _skincolor = 1;
		private int _hair = 1;
		private int _haircolor = 1;
		public int head{get{return _head;}
			set{_head = value;}}
		public int skincolor{get{return _skincolor;}
			set{_skincolor = value;}}
		public int hair{get{return _hair;}
			set{_hair = value;}}
		public int haircolor{get{return _haircolor;}
			set{_haircolor = value;}}
	}
	private UserAvatar _avatar;
	public UserAvatar avatar		{get{return _avatar;}
		set{_avatar = value;}}
	
	/// <summary>
	/// Raw trained stats; getBaseStats returns them only while training has not expired.
	/// </summary>
	private BaseStats _baseStats;
	public BaseStats	base_stats	{set{_baseStats = value;}}
	public BaseStats	baseStats	{get{return _baseStats;}
		set{_baseStats = value;}}

	/// <summary>
	/// A slot stays active only while it is available and its details.activeTime is still ahead of
	/// the current time; see checkCardSlots.
	/// </summary>
	public class UserCardSlot
	{
		private bool _available; // is the card slot available
		private bool _active;	// is the card slot being use
		private UserCardSlotsDetail _details;
		public bool available{get{return _available;}
			set{_available = value;}}
		public bool active{get{return _active;}
			set{_active = value;}}
		public UserCardSlotsDetail details{get{return _details;}
			set{_details = value;}}
	}
	/// <summary>
	/// checkCardSlots keeps this list compacted, with active slots first in their original order.
	/// </summary>
	private List<UserCardSlot> _cardSlots;
	public List<UserCardSlot> card_slots{set{_cardSlots = value;}}
	public List<UserCardSlot> cardSlots{get{return _cardSlots;}
		set{_cardSlots = value;}}

	/// <summary>
	/// Card held in a slot. effStats is what getTotalStats adds, and activeTime is the timestamp at
	/// which the slot lapses.
	/// </summary>
	public class UserCardSlotsDetail
	{
		private string _itemID;
		private string _uidx;
		private string _name;
		private int _level;
		private BaseStats _effStats;
		private BasePlaystyle _playstyle;
		private int _activeTime;
		public string item_id{set{_itemID = value;}}
		public string itemID{get{return _itemID;}
			set{_itemID = value;}}
		public string uidx{get{return _uidx;}
			set{_uidx = value;}}
		public string name{get{return _name;}
			set{_name = value;}}
		public int level{get{return _level;}
			set{_level = value;}}
		public BaseStats eff_stats{set{_effStats = value;}}
		public BaseStats effStats{get{return _effStats;}
			set{_effStats = value;}}
		public BasePlaystyle playstyle{get{return _playstyle;}
			set{_playstyle = value;}}
		public int active_time{set{_activeTime = value;}}
		public int activeTime{get{return _activeTime;}
			set{_activeTime = value;}}
	}

	/// <summary>
	/// Equipped item; getTotalStats uses only totalStats and skips entries whose value or
	/// totalStats is null.
	/// </summary>
	public class UserEquipEquipment
	{
		private string _itemID;
		private string _uidx;
		private int _grade;
		private int _numUsedSlot;
		private BaseStats _totalStats;
		private BaseSystemEquipment.SkillData _skill;
		public string item_id{set{_itemID = value;}}
		public string itemID{get{return _itemID;}
			set{_itemID = value;}}
		public string uidx{get{return _uidx;}
			set{_uidx = value;}}
		public int grade{get{return _grade;}
			set{_grade = value;}}
		public int num_usedslot{set{_numUsedSlot = value;}}
		public int numUsedSlot{get{return _numUsedSlot;}
			set{_numUsedSlot = value;}}
		public BaseStats total_stats{set{_totalStats = value;}}
		public BaseStats totalStats{get{return _totalStats;}
			set{_totalStats = value;}}
		public BaseSystemEquipment.SkillData skill{get{return _skill;}
			set{_skill = value;}}
	}
	/// <summary>
	/// Filled from the JSON key equipments.
	/// </summary>
	private Dictionary<string, UserEquipEquipment> _equipEquipments;
	public Dictionary<string, UserEquipEquipment> equipEquipments{get{return _equipEquipments;}
		set{_equipEquipments = value;}}

	/// <summary>
	/// Recommended positions as built by getRecPos: either ANY, or one or two codes from GK, CB,
	/// WB, MF, MW, ST.
	/// </summary>
	private List<string> _recPos;
	public List<string> rec_pos{set{_recPos = value;}}
	public List<string> recPos{get{return _recPos;}
		set{_recPos = value;}}

	private UserChallenge _challenge;
	public UserChallenge challenge{get{return _challenge;}
		set{_challenge = value;}}
	public class UserChallenge
	{
		private string _setType;
		private int _numWin;
		private int _numLose;
		public string set_type{set{_setType = value;}}
		public string setType{get{return _setType;}
			set{_setType = value;}}
		public int num_win{set{_numWin = value;}}
		public int numWin{get{return _numWin;}
			set{_numWin = value;}}
		public int num_lose{set{_numLose = value;}}
		public int numLose{get{return _numLose;}
			set{_numLose = value;}}
	}

	private UserClubDetail _clubDetails;
	public UserClubDetail club_details{set{_clubDetails = value;}}
	public UserClubDetail clubDetails{get{return _clubDetails;}
		set{_clubDetails = value;}}

	public class UserClubDetail
	{
		private string _clubID;
		private string _type;
		private string _name;
		private string _compFullname;
		private int _salary;
		private int _joined;
		private int _raised;
		private int _number;
		public string club_id{set{_clubID = value;}}
		public string clubID{get{return _clubID;}
			set{_clubID = value;}}
		public string type{get{return _type;}
			set{_type = value;}}
		public string name{get{return _name;}
			set{_name = value;}}
		public string comp_fullname{set{_compFullname = value;}}
		public string compFullname{get{return _compFullname;}
			set{_compFullname = value;}}
		public int salary{get{return _salary;}
			set{_salary = value;}}
		public int joined{get{return _joined;}
			set{_joined = value;}}
		public int raised{get{return _raised;}
			set{_raised = value;}}
		public int number{get{return _number;}
			set{_number = value;}}
	}

	private UserCompCard _compCards;
	public UserCompCard comp_cards{set{_compCards = value;}}
	public UserCompCard compCards{get{return _compCards;}
		set{_compCards = value;}}
	public class UserCompCard
	{
		private int _yellow;
		private int _red;
		private int _ban;
		public int yellow{get{return _yellow;}
			set{_yellow = value;}}
		public int red{get{return _red;}
			set{_red = value;}}
		public int ban{get{return _ban;}
			set{_ban = value;}}
	}

	private UserInjury _injury;
	public UserInjury injury{get{return _injury;}
		set{_injury = value;}}
	/// <summary>
	/// state -1 means not injured. A larger state caps condition at
	/// UtilInjury.GetMaxCondition(type) when that value is positive, until the recovery timestamp
	/// is reached.
	/// </summary>
	public class UserInjury
	{
		private int _state;
		private int _type;
		private int _recovery;
		public int state{get{return _state;}
			set{_state = value;}}
		public int type{get{return _type;}
			set{_type = value;}}
		public int recovery{get{return _recovery;}
			set{_recovery = value;}}
	}

	private UserTraining _training;
	public UserTraining training{get{return _training;}
		set{_training = value;}}
	/// <summary>
	/// trainExpire is a timestamp. Once the current time is past it, getBaseStats and
	/// getTrainingData fall back to defaults without changing the stored data.
	/// </summary>
	public class UserTraining
	{
		private int _trainProgress;
		private int _trainLast;
		private int _trainExpire;
		private int _trainCount;
		private string _trainWeather;
		public int train_progress{set{_trainProgress = value;}}
		public int trainProgress{get{return _trainProgress;}
			set{_trainProgress = value;}}
		public int train_last{set{_trainLast = value;}}
		public int trainLast{get{return _trainLast;}
			set{_trainLast = value;}}
		public int train_expire{set{_trainExpire = value;}}
		public int trainExpire{get{return _trainExpire;}
			set{_trainExpire = value;}}
		public int train_count{set{_trainCount = value;}}
		public int trainCount{get{return _trainCount;}
			set{_trainCount = value;}}
		public string train_weather{set{_trainWeather = value;}}
		public string trainWeather{get{return _trainWeather;}
			set{_trainWeather = value;}}
	}

	private List<UserHistory> _history;
	public List<UserHistory> history{get{return _history;}
		set{_history = value;}}
	public class UserHistory
	{
		private string _seasonID;
		private string _clubID;
		private string _name;
		private List<double> _records;
		public string season_id{set{_seasonID = value;}}
		public string seasonID{get{return _seasonID;}
			set{_seasonID = value;}}
		public string club_id{set{_clubID = value;}}
		public string clubID{get{return _clubID;}
			set{_clubID = value;}}
		public string name{get{return _name;}
			set{_name = value;}}
		public List<double> records{get{return _records;}
			set{_records = value;}}
	}

	private List<UserTrophy> _trophies;
	public List<UserTrophy> trophies{get{return _trophies;}
		set{_trophies = value;}}
	public class UserTrophy
	{
		private string _trophyID;
		private string _name;
		private string _seasonID;
		private string _clubName;
		private string _compID;
		private string _compType;
		private string _compFullname;
		private string _clbType;
		private int _rank;
		private int _stamp;
		public string trophy_id{set{_trophyID = value;}}
		public string trophyID{get{return _trophyID;}
			set{_trophyID = value;}}
		public string name{get{return _name;}
			set{_name = value;}}
		public string season_id{set{_seasonID = value;}}
		public string seasonID{get{return _seasonID;}
			set{_seasonID = value;}}
		public string club_name{set{_clubName = value;}}
		public string clubName{get{return _clubName;}
			set{_clubName = value;}}
		public string comp_id{set{_compID = value;}}
		public string compID{get{return _compID;}
			set{_compID = value;}}
		public string comp_type{set{_compType = value;}}
		public string compType{get{return _compType;}
			set{_compType = value;}}
		public string comp_fullname{set{_compFullname = value;}}
		public string compFullname{get{return _compFullname;}
			set{_compFullname = value;}}
		public string clb_type{set{_clbType = value;}}
		public string clbType{get{return _clbType;}
			set{_clbType = value;}}
		public int rank{get{return _rank;}
			set{_rank = value;}}
		public int stamp{get{return _stamp;}
			set{_stamp = value;}}
	}

	// get the full user name
	public string getFullName()
	{
		// The localized pattern decides how the first and last names are arranged.
		return string.Format(Localization.Get("0000 General - Full Name"),nameFirst,nameLast);
	}

	// get short user name
	public string getShortName()
	{
		// Passes only the first character of nameFirst, so an empty or null first name throws
		// here.
		return string.Format(Localization.Get("0000 General - Short Name"),nameFirst[0],nameLast);
	}

	// Raw base stats, reset to defaults once training has expired
	public BaseStats getBaseStats()
	{
		// Reads the clock once and delegates, so the timed overload can also be called with a
		// shared time.
		int currTime = UtilTime.GetCurrentTimestamp();
		return getBaseStats(currTime);
	}

	public BaseStats getBaseStats(int currTime)
	{
		// Only a strictly earlier expiry counts as expired, so trainExpire equal to currTime still
		// returns trained stats. The default trainExpire of 0 is expired for any positive
		// timestamp.
		if (training.trainExpire < currTime)
		{
			// Defaults have every stat at 1; the stored baseStats is left untouched.
			return GetDefaultBaseStats();
		}
		return new BaseStats(baseStats);
	}

	// combine the base stats, skill cards, and equipments
	public BaseStats getTotalStats()
	{
		// Applies the condition modifier by default; getRecPos calls the unmodified variant.
		return getTotalStats(true);
	}
	/// <summary>
	/// Sums base stats (or defaults once training has expired), the effStats of every active card
	/// slot and each equipment's totalStats, then optionally scales the result by condition.
	/// </summary>
	public virtual BaseStats getTotalStats(bool applyCondMod)
	{
		// user base stats
		BaseStats stats = getBaseStats();
		string[] statTypes = BaseStats.StatString;
		int i;

		// add all active card stats
		for (i = 0; i < cardSlots.Count; i++)
		{
			if (cardSlots[i].active)
			{
				// Only active slots count; inactive slots may hold null details, as the default
				// slot data does.
				stats += cardSlots[i].details.effStats;
			}
		}

		// add in equipment stats
		foreach (KeyValuePair<string, UserEquipEquipment> pair in equipEquipments)
		{
			if (pair.Value != null && pair.Value.totalStats != null)
			{
				stats += pair.Value.totalStats;
			}
		}

		if (applyCondMod)
		{
			// calculate effective stats with condition stat mod
			float condMod = (float)condition / 100f;	// converting condition into percentage, (e.g. '72' -> 0.72)
			foreach (string type in statTypes)
			{
				// Only positive stats are scaled, and each is rounded up. Condition 72 turns 10
				// into ceil(7.2) = 8, while 0 and negative stats stay as they are. Condition 0
				// drops every positive stat to 0.
				if (stats[type] > 0)
				{
					stats[type] = Mathf.CeilToInt(stats[type] * condMod);
				}
			}
		}

		return stats;
	}


	// stat limit of the player
	public int getBaseStatsLimit()
	{
		BaseSystemConfig.ActivityTraining training = SystemConfig.GetInstance().config.confActivity.training;
		// Each generation above 1 adds 1 and each level above 1 adds limitLvlinc. Example:
		// limitBase 50, generation 2, level 3 and limitLvlinc 5 give 50 + 1 + 2 * 5 = 61.
		int limit = training.limitBase + (this.generation - 1);
		limit += (this.level - 1) * training.limitLvlinc;
		return limit;
	}

	// get training data
	public UserTraining getTrainingData()
	{
		int currTime = UtilTime.GetCurrentTimestamp();
		return getTrainingData(currTime);
	}

	public UserTraining getTrainingData(int currTime)
	{
		// After expiry this returns a fresh object that keeps only trainCount and trainWeather;
		// the stored training is not replaced.
		if (training.trainExpire < currTime)
		{
			return GetDefaultTrainingData(training);
		}
		return training;
	}

	public bool modifyEnergy(int amount)
	{
		// A zero change returns early so it cannot restart the regen timer.
		if (amount == 0)
		{
			return true;
		}

		int energyMin = SystemConfig.GetInstance().config.confEnergy.min;
		int energyMax = SystemConfig.GetInstance().config.confEnergy.max;
		
		int previousValue = energy;
		energy += amount;
		
		// keep it within listed bounds
		energy = Mathf.Clamp(energy, energyMin, energyMax);

		// if changing against the grain, or if energy already max before the change
		// start the regen timer
		if ((amount > 0 && energy >= energyMax) ||
		    (amount < 0 && previousValue >= energyMax))
		{
			// Example with max 100: spending 10 from 100 stamps now, so regen is measured from the
			// spend, and gaining 20 from 90 clamps to 100 and also stamps now. Spending from below
			// max keeps the old timer.
			regenEnergy = UtilTime.GetCurrentTimestamp();
		}

		// Returns true on every path, so the result says nothing about clamping.
		return true;
	}


	public bool modifyCondition(int amount)
	{
		if (amount == 0)
		{
			return true;
		}

		// Condition uses the same ConfigEnergy shape as energy.
		BaseSystemConfig.ConfigEnergy condConfig = SystemConfig.GetInstance().config.confCondition;
		int condMin = condConfig.min;
		int condMax = condConfig.max;

		// check if player is injured and lower the cap
		if (injury.state > -1)
		{
			int limit = UtilInjury.GetMaxCondition(injury.type);

			// A limit of zero or below leaves the configured max in place.
			if (limit > 0)
			{
				condMax = limit;
			}
		}

		int previousValue = condition;
		// Because of the clamp, a condition above an injury cap is pulled down to it, even when
		// amount is positive.
		condition += amount;
		
		// keep it within listed bounds
		condition = Mathf.Clamp(condition, condMin, condMax);
		
		// if changing against the grain, or if condition already max before the change
		// start the regen timer
		if ((amount > 0 && condition >= condMax) ||
		    (amount < 0 && previousValue >= condMax))
		{
			// Same timer rule as modifyEnergy, but measured against the possibly lowered cap.
			regenCond = UtilTime.GetCurrentTimestamp();
		}
		
		return true;
	}

	public void checkEnergyCondRegen()
	{
		int currTime = UtilTime.GetCurrentTimestamp();
		checkEnergyCondRegen(currTime);
	}

	// Simulate regen on client side
	public void checkEnergyCondRegen(int currTime)
	{
		// Injury is cleared first, so a healed player regenerates toward the full max in this same
		// call.
		checkInjuryRecovery(currTime);

		BaseSystemConfig.ConfigEnergy energyConfig = SystemConfig.GetInstance().config.confEnergy;
		BaseSystemConfig.ConfigEnergy condConfig = SystemConfig.GetInstance().config.confCondition;
		int timeElapse = 0;
		int gains = 0;
		int val = 0;

		if (energy < energyConfig.max)
		{
			timeElapse = currTime - regenEnergy;
			// Only whole periods count. With regenTime 300 and 750 seconds elapsed there are 2
			// gains, the timer moves forward 600 and the other 150 seconds carry over to the next
			// check.
			gains = Mathf.FloorToInt((float)timeElapse / (float)energyConfig.regenTime);
			val = gains * energyConfig.regenInc;
			if (val > 0)
			{
				modifyEnergy(val);
				// If the gain reached max, modifyEnergy has already stamped regenEnergy with now,
				// so the advance is skipped.
				if (energy < energyConfig.max)
				{
					regenEnergy += gains * energyConfig.regenTime;
				}
			}
		}

		int maxValue = condConfig.max;
		// The cap is computed the same way as in modifyCondition, so regen here stops at the
		// injured limit.
		if (injury.state > -1)
		{
			int limit = UtilInjury.GetMaxCondition(injury.type);

			if (limit > 0)
			{
				maxValue = limit;
			}
		}

		if (condition < maxValue)
		{
			timeElapse = currTime - regenCond;
			gains = Mathf.FloorToInt((float)timeElapse / (float)condConfig.regenTime);
			val = gains * condConfig.regenInc;
			if (val > 0)
			{
				modifyCondition(val);
				if (condition < maxValue)
				{
					regenCond += gains * condConfig.regenTime;
				}
			}
		}
	}

	public void checkInjuryRecovery()
	{
		int currTime = UtilTime.GetCurrentTimestamp();
		checkInjuryRecovery(currTime);
	}
	public void checkInjuryRecovery(int currTime)
	{
		// Reaching the recovery timestamp exactly counts as recovered, and the three fields go
		// back to -1, -1 and 0.
		if (injury.state > -1)
		{
			if (currTime >= injury.recovery)
			{
				injury.state = -1;
				injury.type = -1;
				injury.recovery = 0;
			}
		}
	}

	public void checkCardSlots()
	{
		int currTime = UtilTime.GetCurrentTimestamp();
		checkCardSlots(currTime);
	}
	public void checkCardSlots(int currTime)
	{
		// Frees active slots whose activeTime has passed or that are no longer available, then
		// shifts the remaining active cards to the front of cardSlots.
		List<UserCardSlot> cards = new List<UserCardSlot>();
		UserCardSlot defaultData = GetDefaultCardSlotData();
		int origLength = cardSlots.Count;
		int count = 0;

		foreach (UserCardSlot slot in cardSlots)
		{
			if (slot.active)
			{
				count++;
				// An activeTime equal to currTime counts as expired here, unlike the strict
				// comparison used for training.
				if (slot.details.activeTime <= currTime || ! slot.available)
				{
					// uses card slot into default
					slot.active = defaultData.active;
					// The slot keeps its own available flag; only active and details are reset.
					slot.details = defaultData.details;
				}
			}

			if (slot.active)
			{
				cards.Add(slot);
			}
		}

		int newLength = cards.Count;
		// Rewrites the list only when at least one active slot was freed. Example: [A active
		// expired, B active, C inactive] gives count 2 and cards [B], so slot 0 takes B's data and
		// slots 1 and 2 are reset.
		if (newLength < count)
		{
			// need to update card slots
			int i = 0;
			for (i = 0; i < newLength; i++)
			{
				// cards holds the same slot objects in index order, and each one sits at or after
				// the position it is copied to. Copying in ascending order therefore never
				// overwrites a slot that has not been read yet.
				cardSlots[i].active = cards[i].active;
				cardSlots[i].details = cards[i].details;
			}

			// Available flags stay tied to their positions; only active and details move.
			for (i = newLength; i < origLength; i++)
			{
				cardSlots[i].active = defaultData.active;
				cardSlots[i].details = defaultData.details;
			}

			// Freed cards change the total stats, so the recommended positions are rebuilt.
			recPos = getRecPos();
		}
	}

	public List<string> getRecPos()
	{
		List<string> retData = new List<string>();
		// Uses totals without the condition modifier, so recommendations do not shift as condition
		// changes.
		BaseStats stats = getTotalStats (false);
		float THRESHOLD = 0.75f;
		Dictionary<string, int> statMods = new Dictionary<string, int>();
		// Each position scores the sum of four stats, and some stats feed more than one position.
		statMods["GK"] = stats.han + stats.rfx + stats.con + stats.aer;
		statMods["CB"] = stats.tac + stats.mar + stats.phy + stats.aer;
		statMods["WB"] = stats.spd + stats.tac + stats.mar + stats.drb;
		statMods["MF"] = stats.sho + stats.pas + stats.con + stats.spc;
		statMods["MW"] = stats.spd + stats.pas + stats.drb + stats.con;
		statMods["ST"] = stats.rfx + stats.sho + stats.phy + stats.aer;

		// Check if all values are equal
		bool allEquals = true;
		// int.MinValue marks that no value has been seen yet.
		int initialValue = int.MinValue;
		foreach (KeyValuePair<string, int> pair in statMods)
		{
			if (initialValue == int.MinValue)
			{
				initialValue = pair.Value;
			}
			else if (initialValue != pair.Value)
			{
				allEquals = false;
				break;
			}
		}
		if (allEquals)
		{
			retData.Add("ANY");
			return retData;
		}

		// Keys are sorted by score descending and values are sorted the same way separately, so
		// keys[i] pairs with values[i]. List.Sort does not keep a fixed order among equal scores,
		// so ties are resolved through RecPosHelper.
		List<string> keys = new List<string>(statMods.Keys);
		keys.Sort (delegate(string keyA, string keyB) {
			return -1 * statMods[keyA].CompareTo(statMods[keyB]);
		});
		List<int> values = new List<int>(statMods.Values);
		values.Sort ();
		values.Reverse ();
		// A single top score is always recommended, and a second is added when it reaches 75
		// percent of the top, rounded up. Example: a top of 40 gives threshold 30, so a second
		// score of 30 is added and 29 is not.
		if (values[0] > values[1])
		{
			retData.Add(keys[0]);
			
			int threshold = (int)Mathf.Ceil(THRESHOLD * values[0]);
			if (values[1] >= threshold)
			{
				if (values[1] > values[2])
				{
					retData.Add(keys[1]);
				}
				else
				{
					// Second place is shared with third, so the tied group starting at index 1 is
					// put in GK, CB, WB, MF, MW, ST order and its first entry taken.
					List<string> ties = RecPosHelper(keys, values, 1, statMods.Count);
					retData.Add(ties[0]);
				}
			}
		}
		else
		{
			// The top score is shared, so the tie group has at least two entries and the first two
			// in fixed position order are returned.
			List<string> ties = RecPosHelper(keys, values, 0, statMods.Count);
			retData.Add(ties[0]);
			retData.Add(ties[1]);
		}

		return retData;
	}

	// Check things after match data retrieval
	public void checkAtMatchDataRetrieval(int currTime)
	{
		// Runs injury recovery, then card slot expiry, then condition regen, and leaves energy
		// alone. Condition is added directly rather than through modifyCondition, so regenCond
		// always moves forward by whole periods and is never reset to now, even at the cap.
		BaseSystemConfig.ConfigEnergy condConfig = SystemConfig.GetInstance().config.confCondition;
		int maxCond = condConfig.max;

		// check injury
		checkInjuryRecovery(currTime);

		// check card slots
		checkCardSlots(currTime);

		// update condition
		int timeElapse = 0;
		int condGains = 0;
		
		// condition
		timeElapse = currTime - regenCond;
		condGains = Mathf.FloorToInt((float)timeElapse / (float)condConfig.regenTime);
		int condVal = condGains * condConfig.regenInc;
		if (condVal > 0)
		{
			// Injury management part
			if (injury.state > -1)
			{
				int limit = UtilInjury.GetMaxCondition(injury.type);
				
				if (limit > 0)
				{
					maxCond = limit;
				}
			}
			
			condition += condVal;
			// The injury cap used here is computed after recovery was checked above.
			condition = Mathf.Clamp(condition, condConfig.min, maxCond);
			regenCond += condGains * condConfig.regenTime;
		}
	}

	private static List<string> RecPosHelper(List<string> arrPos, List<int> arrValues, int startIdx, int numIdx)
	{
		// Counts how many consecutive values from startIdx equal the value there (up to numIdx),
		// takes that range of keys and puts it in position order. Example: values [40, 30, 30, 20]
		// with startIdx 1 give a range of two keys.
		int tieValue = arrValues[startIdx];
		int tieIdx = 0;
		int i;
		for (i = startIdx; i < numIdx; i++)
		{
			if (arrValues[i] == tieValue)
			{
				tieIdx++;
			}
			else
			{
				break;
			}
		}

		List<string> arrRange = arrPos.GetRange(startIdx, tieIdx);
		arrRange.Sort(RecPosSort);
		return arrRange;
	}
	
	private static int RecPosSort(string a, string b)
	{
		// Returns -1 when a comes before b in GK, CB, WB, MF, MW, ST order, otherwise 1.
		List<string> posInOrder = new List<string> (new string[] {"GK","CB","WB","MF","MW","ST"});
		int ai = posInOrder.IndexOf(a);
		int bi = posInOrder.IndexOf(b);
		if (ai < bi)
		{
			return -1;
		}
		return 1;
	}

	public enum REC_TYPE
	{
		/// <summary>
		/// Twelve record kinds numbered 0 to 11; REC_NUMTYPES takes the next value, 12, and so
		/// gives the count.
		/// </summary>
		REC_APPS = 0,
		REC_GOALS = 1,
		REC_YCARDS = 2,
		REC_RCARDS = 3,
		REC_ASSISTS = 4,
		REC_CSHEETS = 5,
		REC_CONCEDED = 6,
		REC_KEEPERSAVE = 7,
		REC_TACKLE = 8,
		REC_MOM = 9,
		REC_SRATINGS = 10,
		REC_AVGRATINGS = 11,
		REC_NUMTYPES
	}
	
	public BaseUser()
	{
		// Every reference member starts non-null, so the timed checks and getTotalStats can run on
		// a user that was never synced.
		_avatar = new UserAvatar();
		_baseStats = new BaseStats();
		_cardSlots = new List<UserCardSlot>();
		_equipEquipments = new Dictionary<string, UserEquipEquipment>();
		_recPos = new List<string>();
		_challenge = new UserChallenge();
		_clubDetails = new UserClubDetail();
		_compCards = new UserCompCard();
		_injury = new UserInjury();
		_training = new UserTraining();
		_history = new List<UserHistory>();
		_trophies = new List<UserTrophy>();
	}

	public static BaseUser GetDefaultData(string collection)
	{
        BaseUser defaultData = new BaseUser ();

		// Only user_chardata gets extra setup; any other name returns the freshly constructed
		// user.
		switch (collection)
		{
		    case "user_chardata":
			{
				int numStartSlots = SystemConfig.GetInstance().config.confSkillCards.startingSlots;
				int numDefaultSlots = SystemConfig.GetInstance().config.confSkillCards.maxSlots;
				defaultData.cardSlots = new List<UserCardSlot>();
				for (int i = 0; i < numDefaultSlots; i++)
				{
					// Example: startingSlots 2 and maxSlots 5 give five slots, the first two
					// available and the rest not.
					bool isSlotAvailable = i < numStartSlots;
					defaultData.cardSlots.Add(GetDefaultCardSlotData(isSlotAvailable));
				}

				// A placeholder previous training supplies trainCount 0 and sunny weather, which
				// GetDefaultTrainingData carries over.
				UserTraining prevTraining = new UserTraining();
				prevTraining.trainCount = 0;
				prevTraining.trainWeather = "sunny";
				defaultData.training = GetDefaultTrainingData(prevTraining);
			}
			break;
		}
	
		return defaultData;
    }

	public static BaseStats GetDefaultBaseStats()
	{
		BaseStats stats = new BaseStats ();
		// Every stat named in StatString is set to 1.
		foreach (string stat in BaseStats.StatString)
		{
			stats[stat] = 1;
		}
		return stats;
	}

	public static UserTraining GetDefaultTrainingData(UserTraining prevTraining)
	{
		UserTraining td = new UserTraining ();
		
		// Progress and timestamps are zeroed, so the result counts as expired at any positive
		// time; count and weather carry over from prevTraining.
		td.trainProgress = 0;
		td.trainLast = 0;
		td.trainExpire = 0;
		td.trainCount = prevTraining.trainCount;
		td.trainWeather = prevTraining.trainWeather;
		
		return td;
	}

	public static UserCardSlot GetDefaultCardSlotData()
	{
		return GetDefaultCardSlotData(false);
	}

	public static UserCardSlot GetDefaultCardSlotData(bool isAvailable)
	{
		UserCardSlot cardData = new UserCardSlot ();
		cardData.available = isAvailable;
		// A default slot is inactive with null details. Availability is chosen by the caller and
		// is false for the parameterless form.
		cardData.active = false;
		cardData.details = null;
		return cardData;
	}
	
	public virtual void syncDataWithJSON(string collection, JToken data)
	{
	    // Collection names other than chardata and achievements leave the object unchanged.
	    switch(collection)
	    {
	        case "chardata":
	        {
                // Replaces every character field from the JSON, with nested objects built through
                // ToObject. rec_pos is taken from the data as it is, not recomputed.
                userID				= (string)data["user_id"];
                nameFirst			= (string)data["name_first"];
                nameLast			= (string)data["name_last"];
				regenEnergy			= (int)data["regen_energy"];
				regenCond   		= (int)data["regen_cond"];
	            energy				= (int)data["energy"];
	            condition			= (int)data["condition"];
				generation			= (int)data["generation"];
				level				= (int)data["level"];
				reputation			= (int)data["reputation"];
				spirit				= (int)data["spirit"];
				avatar              = data["avatar"].ToObject<UserAvatar>();
	            baseStats			= data["base_stats"].ToObject<BaseStats>();
	            cardSlots			= data["card_slots"].ToObject<List<UserCardSlot>>();
				equipEquipments		= data["equipments"].ToObject<Dictionary<string, UserEquipEquipment>>();
				recPos				= data["rec_pos"].ToObject<List<string>>();
				challenge			= data["challenge"].ToObject<UserChallenge>();
				clubDetails			= data["club_details"].ToObject<UserClubDetail>();
				compCards			= data["comp_cards"].ToObject<UserCompCard>();
				injury				= data["injury"].ToObject<UserInjury>();
	            training            = data["training"].ToObject<UserTraining>();
	            break;
	        }
			case "achievements":
			{
				// Only history and trophies change; every other field keeps its value.
				history = data["history"].ToObject<List<UserHistory>>();
				trophies = data["trophies"].ToObject<List<UserTrophy>>();
				break;
			}
	    }
	}
}
