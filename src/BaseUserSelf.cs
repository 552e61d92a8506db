/*
 * Holds a user's own profile on top of BaseUser: currency, experience and fame, spirit, equipment
 * grouped by category, cards, consumables, tokens, gifts, quest and side-job progress, club
 * contract data, mail and notices. syncDataWithJSON fills this state from server JSON one
 * collection at a time and replaces whole lists and maps. The action methods change the same state
 * locally, reading their tables and limits from SystemConfig and the item catalogs, and
 * claimRewards chains them to apply one reward bundle. The nested classes are plain records whose
 * snake_case setter-only properties let Newtonsoft's ToObject write JSON keys into the same fields
 * that the camelCase properties expose.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Newtonsoft.Json.Linq;

public class BaseUserSelf : BaseUser
{
	// ========================================================================
	// Class Definition
	// ========================================================================

	#region Class Definition

	public class CardTypes
	{
		/// <summary>
		/// Aliases the card-type constant from SkillCardDetailBase, so code working with this
		/// user's cards can refer to it as CardTypes.Own.
		/// </summary>
		public const int Own = SkillCardDetailBase.CARD_USER;
	}

	/// <summary>
	/// Filled from the chardata collection's extra_data object. The constructor creates an empty
	/// one so it is non-null before any sync.
	/// </summary>
	public class UserExtraData
	{
		public BaseUser.UserLoginRewards	loginRewards;
		public string						start_pos;
	}

	//
	public class UserSpiritReduce
	{
		/// <summary>
		/// Filled from chardata's spirit_reduce object. The fields are public, so Newtonsoft maps
		/// the match_id and amount keys onto them by name.
		/// </summary>
		public string	match_id;
		public int		amount;
	}

	/// <summary>
	/// One owned equipment piece. It comes either from server JSON, where the snake_case setters
	/// receive the keys, or from a catalog entry through the second constructor. takeEquipment
	/// finds a piece by itemID and uidx together.
	/// </summary>
	public class UserEquipment
	{
		private string	_itemID;
		private string	_uidx;
		private string	_name;
		private int		_durability		= 0;
		private int		_maxDurr		= 0;
		private int		_equipLvl		= 0;
		private int		_grade			= 0;
		private int		_numSlots		= 0;
		private int		_numUsedSlot	= 0;
		private int		_sellPrice		= 0;
		private List<UserEquipmentSlotDetail>	_slotDetails	= null;
		private BaseStats						_totalStats;
		private BaseSystemEquipment.SkillData	_skill;

		public UserEquipment()
		{
		}

		/// <summary>
		/// Builds a fresh piece from a catalog entry. durability and maxDurr both take the catalog
		/// durability, so the piece starts full, and no slot is used yet. uidx, grade and
		/// slotDetails stay unset for the caller or the server to supply.
		/// </summary>
		public UserEquipment(BaseSystemEquipment sysEqp)
		{
			itemID			= sysEqp.itemID;
			name			= sysEqp.name;
			durability		= sysEqp.durability;
			maxDurr			= sysEqp.durability;
			equipLvl		= sysEqp.equipLvl;
			numSlots		= sysEqp.numSlots;
			numUsedSlot		= 0;
			sellPrice		= sysEqp.sellPrice;
			totalStats		= sysEqp.stats;
			skill			= sysEqp.skill;
		}

		// json parse
		public string item_id				{ set { _itemID = value; } }
		/// <summary>
		/// The setter-only item_id above and this property write the same field, so the JSON key
		/// and code using itemID see one value. The same pairing repeats for max_durr, equip_lvl,
		/// num_slots, num_usedslot, sell_price, slot_details and total_stats.
		/// </summary>
		public string itemID				{ get { return _itemID; } set { _itemID = value; } }
		public string uidx					{ get { return _uidx; } set { _uidx = value; } }
		public string name					{ get { return _name; } set { _name = value; } }
		public int durability				{ get { return _durability; } set { _durability = value; } }
		public int max_durr					{ set { _maxDurr = value; } }
		public int maxDurr					{ get { return _maxDurr; } set { _maxDurr = value; } }
		public int equip_lvl				{ set { _equipLvl = value; } }
		public int equipLvl					{ get { return _equipLvl; } set { _equipLvl = value; } }
		public int grade					{ get { return _grade; } set { _grade = value; } }
		public int num_slots				{ set { _numSlots = value; } }
		public int numSlots					{ get { return _numSlots; } set { _numSlots = value; } }
		public int num_usedslot				{ set { _numUsedSlot = value; } }
		public int numUsedSlot				{ get { return _numUsedSlot; } set { _numUsedSlot = value; } }
		public int sell_price				{ set { _sellPrice = value; } }
		public int sellPrice				{ get { return _sellPrice; } set { _sellPrice = value; } }
		public List<UserEquipmentSlotDetail> slot_details
											{ set { _slotDetails = value; } }
		public List<UserEquipmentSlotDetail> slotDetails
											{ get { return _slotDetails; } set { _slotDetails = value; } }
		public BaseStats total_stats		{ set { _totalStats = value; } }
		public BaseStats totalStats			{ get { return _totalStats; } set { _totalStats = value; } }
		public BaseSystemEquipment.SkillData skill	
											{ get { return _skill; } set { _skill = value; } }
	}

	/// <summary>
	/// One entry of an equipment piece's slot_details list, read from JSON with item_id routed
	/// through the setter-only property.
	/// </summary>
	public class UserEquipmentSlotDetail
	{
		private string _itemID;
		private int _rank				= 0;
		private int _level				= 0;
		private string _stat;
		private int _value				= 0;

		public UserEquipmentSlotDetail()
		{
		}

		// json parse
		public string item_id			{ set { _itemID = value; } }
		public string itemID			{ get { return _itemID; } set { _itemID = value; } }
		public int rank					{ get { return _rank; } set { _rank = value; } }
		public int level				{ get { return _level; } set { _level = value; } }
		public string stat				{ get { return _stat; } set { _stat = value; } }
		public int value				{ get { return _value; } set { _value = value; } }
	}

	/// <summary>
	/// A stackable consumable. modifyConsumables adds to an existing entry with the same itemID
	/// before it creates a new one, and it removes the entry when the quantity would fall to zero
	/// or below.
	/// </summary>
	public class UserConsumable
	{
		private string _itemID;
		private string _name;
		private int _qty				= 0;

		public UserConsumable()
		{
		}

		// json parse
		public string item_id				{ set { _itemID = value; } }
		public string itemID				{ get { return _itemID; } set { _itemID = value; } }
		public string name					{ get { return _name; } set { _name = value; } }
		public int qty						{ get { return _qty; } set { _qty = value; } }
	}

	/// <summary>
	/// Same shape as UserConsumable. It is kept by modifyTokens and resolved against the
	/// SystemToken catalog instead.
	/// </summary>
	public class UserToken
	{
		private string _itemID;
		private string _name;
		private int _qty				= 0;

		public UserToken()
		{
		}

		// json parse
		public string item_id				{ set { _itemID = value; } }
		public string itemID				{ get { return _itemID; } set { _itemID = value; } }
		public string name					{ get { return _name; } set { _name = value; } }
		public int qty						{ get { return _qty; } set { _qty = value; } }
	}

	/// <summary>
	/// A pending gift, read either from the consumables collection's gifts array or from the gifts
	/// collection. Nothing in this class changes it after deserialization.
	/// </summary>
	public class UserGift
	{
		private string _giftID;
		private string _name;
		private string _type;
		private string _message;
		private int _amount				= 0;
		private int _stamp				= 0;
		private string _strtime;
		private string _itemID;
		private int _level				= 0;
		private int _grade				= 0;

		public UserGift()
		{
		}

		// json parse
		public string gift_id				{ set { _giftID = value; } }
		public string giftID				{ get { return _giftID; } set { _giftID = value; } }
		public string name					{ get { return _name; } set { _name = value; } }
		public string type					{ get { return _type; } set { _type = value; } }
		public string message				{ get { return _message; } set { _message = value; } }
		public int amount					{ get { return _amount; } set { _amount = value; } }
		public int stamp					{ get { return _stamp; } set { _stamp = value; } }
		public string strtime				{ get { return _strtime; } set { _strtime = value; } }
		public string item_id				{ set { _itemID = value; } }
		public string itemID				{ get { return _itemID; } set { _itemID = value; } }
		public int level					{ get { return _level; } set { _level = value; } }
		public int grade					{ get { return _grade; } set { _grade = value; } }
	}

	/// <summary>
	/// One owned card. takeCard matches on itemID and uidx together, so two cards with the same
	/// itemID are told apart by uidx.
	/// </summary>
	public class UserCard
	{
		private string			_itemID;
		private string			_uidx;
		private string			_name;
		private string			_element;
		private int				_seed		= 0;
		private int				_rank		= 0;
		private int				_level		= 0;
		private int				_experience	= 0;
		private int				_duration	= 0;
		private int				_cooldown	= 0;
		private int				_availTime	= 0;
		private double			_statPoints	= 0.0;
		private BaseStats		_totalStats;
		private BasePlaystyle	_playstyle;

		public UserCard()
		{
		}

		/// <summary>
		/// Copies every field. It builds new BaseStats and BasePlaystyle objects from the source's
		/// instead of assigning the source's references.
		/// </summary>
		public UserCard(UserCard clone)
		{
			itemID			= clone.itemID;
			uidx			= clone.uidx;
			name			= clone.name;
			element			= clone.element;
			seed			= clone.seed;
			rank			= clone.rank;
			level			= clone.level;
			experience		= clone.experience;
			duration		= clone.duration;
			cooldown		= clone.cooldown;
			availTime		= clone.availTime;
			statPoints		= clone.statPoints;
			totalStats		= new BaseStats(clone.totalStats);
			playstyle		= new BasePlaystyle(clone.playstyle);
		}

		/// <summary>
		/// Starts a card from a catalog entry with availTime 0. uidx, seed, level, experience and
		/// statPoints keep their defaults (null or zero) until something else sets them.
		/// </summary>
		public UserCard(BaseSystemCard sysCard)
		{
			itemID			= sysCard.itemID;
			name			= sysCard.name;
			element			= sysCard.element;
			rank			= sysCard.rank;
			duration		= sysCard.duration;
			cooldown		= sysCard.cooldown;
			availTime		= 0;
			totalStats		= new BaseStats(sysCard.stats);
			playstyle		= new BasePlaystyle(sysCard.playstyle);
		}

		// json parse
		public string item_id				{ set { _itemID = value; } }
		public string itemID				{ get { return _itemID; } set { _itemID = value; } }
		public string uidx					{ get { return _uidx; } set { _uidx = value; } }
		public string name					{ get { return _name; } set { _name = value; } }
		public string element				{ get { return _element; } set { _element = value; } }
		public int seed						{ get { return _seed; } set { _seed = value; } }
		public int rank						{ get { return _rank; } set { _rank = value; } }
		public int level					{ get { return _level; } set { _level = value; } }
		public int experience				{ get { return _experience; } set { _experience = value; } }
		public int duration					{ get { return _duration; } set { _duration = value; } }
		public int cooldown					{ get { return _cooldown; } set { _cooldown = value; } }
		public int avail_time				{ set { _availTime = value; } }
		public int availTime				{ get { return _availTime; } set { _availTime = value; } }
		public double stat_points			{ set { _statPoints = value; } }
		public double statPoints			{ get { return _statPoints; } set { _statPoints = value; } }
		public BaseStats total_stats		{ set { _totalStats = value; } }
		public BaseStats totalStats			{ get { return _totalStats; } set { _totalStats = value; } }
		public BasePlaystyle playstyle		{ get { return _playstyle; } set { _playstyle = value; } }
	}

	/// <summary>
	/// Per-city quest state, stored in the user's progress map. spots_data from JSON and spotsData
	/// in code share one field.
	/// </summary>
	public class QuestCity
	{
		private Dictionary<string, QuestSpot> _spotsData;

		public List<QuestActive> active;

		public Dictionary<string, QuestSpot> spotsData			{ get { return _spotsData; } set { _spotsData = value; } }
		public Dictionary<string, QuestSpot> spots_data			{ set { _spotsData = value; } }
	}

	public class QuestSpot
	{
		public string linear;
		public string side;
	}

	/// <summary>
	/// A quest in progress. Each QuestCondition pairs a current count with its target.
	/// </summary>
	public class QuestActive
	{
		private string _questID;

		public string questID	{ get { return _questID; } set { _questID = value; } }
		public string quest_id { set { _questID = value; } }

		public string type;
		public string spot;
		public List<QuestCondition> conditions;
	}

	public class QuestCondition
	{
		public int current;
		public int target;
	}

	/// <summary>
	/// A routine quest entry, keyed by string in routinequests. The quests sync or the
	/// routinequests sync replaces it whole.
	/// </summary>
	public class QuestRoutine
	{
		public int current;
		public int target;
		public bool claimed;
		public int stamp;
	}

	/// <summary>
	/// A running side job. finalScore and progressSeed have no setters of their own, so their
	/// values arrive only through the final_score and progress_seed JSON keys.
	/// </summary>
	public class QuestActiveJob
	{
		public string code;
		public int start;
		public int complete;
		private int _finalScore;
		private int _progressSeed;

		public int final_score				{ set { _finalScore = value; } }
		public int finalScore				{ get { return _finalScore; } }
		public int progress_seed			{ set { _progressSeed = value; } }
		public int progressSeed				{ get { return _progressSeed; } }
	}

	public class QuestSidejob
	{
		public int level;
		public int hscore;
		public int numdone;

		/// <summary>
		/// Newtonsoft calls this constructor before it writes the JSON fields. Any field absent
		/// from the data keeps these defaults, with level starting at 1.
		/// </summary>
		public QuestSidejob()
		{
			level	= 1;
			hscore	= 0;
			numdone	= 0;
		}
	}

	/// <summary>
	/// Club contract record, filled from the contract collection. contract_id and club_id feed the
	/// same fields as contractID and clubID.
	/// </summary>
	public class UserContract
	{
		private string _contractID;
		private string _clubID;
		private string _type;
		private int _salary;
		private int _signed;
		private int _transfer;

		public UserContract()
		{
		}

		public string contract_id									{ set { _contractID = value; } }
		public string contractID									{ get { return _contractID; } set{ _contractID = value; } }
		public string club_id										{ set { _clubID = value; } }
		public string clubID										{ get { return _clubID; } set { _clubID = value; } }
		public string type											{ get { return _type; } set { _type = value; } }
		public int salary											{ get { return _salary; } set { _salary = value; } }
		public int signed											{ get { return _signed; } set { _signed = value; } }
		public int transfer											{ get { return _transfer; } set { _transfer = value; } }
	}

	/// <summary>
	/// Filled from the contract collection's info_news object.
	/// </summary>
	public class UserInfoNews
	{
		private bool _exists;
		private int _timestamp;

		public UserInfoNews()
		{
		}

		public bool	exists					{ get { return _exists; } set { _exists = value; } }
		public int timestamp				{ get { return _timestamp; } set { _timestamp = value; } }
	}

	public class UserNegotiation
	{
		/// <summary>
		/// Values that the status field can be compared against. status itself is a free string
		/// taken from JSON.
		/// </summary>
		public const string STATUS_ACTIVE	= "active";
		public const string STATUS_FAILED	= "failed";

		private string _clubID;
		private string _status;
		private int _basic;
		private int _current;
		private int _patience;
		private int _start;
		private int _updated;
		
		public UserNegotiation()
		{
		}

		public string club_id										{ set { _clubID = value; } }
		public string clubID										{ get { return _clubID; } set { _clubID = value; } }
		public string status										{ get { return _status; } set { _status = value; } }
		public int basic											{ get { return _basic; } set { _basic = value; } }
		public int current											{ get { return _current; } set { _current = value; } }
		public int patience											{ get { return _patience; } set { _patience = value; } }
		public int start											{ get { return _start; } set { _start = value; } }
		public int updated											{ get { return _updated; } set { _updated = value; } }
	}

	/// <summary>
	/// A mail entry from the mail collection. mail_id and mailID share one field.
	/// </summary>
	public class UserMail
	{
		private string _mailID;
		private string _subject;
		private string _content;
		private int _timestamp;

		public UserMail()
		{
		}

		public string mail_id										{ set { _mailID = value; } }
		public string mailID										{ get { return _mailID; } set { _mailID = value; } }
		public string subject										{ get { return _subject; } set { _subject = value; } }
		public string content										{ get { return _content; } set { _content = value; } }
		public int timestamp										{ get { return _timestamp; } set { _timestamp = value; } }
	}

	/// <summary>
	/// A notice entry from the notice collection. notice_id and noticeID share one field.
	/// </summary>
	public class UserNotice
	{
		private string _noticeID;
		private string _subject;
		private string _content;
		private string _image;
		private int _timestamp;

		public UserNotice()
		{
		}

		public string notice_id						{ set { _noticeID = value; } }
		public string noticeID						{ get { return _noticeID; } set { _noticeID = value; } }
		public string subject						{ get { return _subject; } set { _subject = value; } }
		public string content						{ get { return _content; } set { _content = value; } }
		public string image							{ get { return _image; } set { _image = value; } }
		public int timestamp						{ get { return _timestamp; } set { _timestamp = value; } }
	}

	#endregion

	#region Variables

	// basic attribute ===================================
	private string							_nameShirt;
	private int								_lastRegen;
	private int								_experience;
	private int								_fameLevel;
	private int								_cash;
	private int								_gold;
	private int								_trainPoints;
	private int								_maxCardQty;
	private UserExtraData					_extraData;
	private UserSpiritReduce				_spiritReduce;
	/// <summary>
	/// Title progress values keyed by string. The achievements sync replaces the whole map.
	/// </summary>
	private Dictionary<string, double>		_titleTrackers		= new Dictionary<string, double>();

	// device ============================================
	private string							_deviceToken;

	// equipments ========================================
	private int								_equipmentCounter	= 0;
	/// <summary>
	/// Equipment lists keyed by category name. claimRewards and the equipments sync create
	/// categories on demand. takeEquipment derives the key from the item ID through the config's
	/// equipCategories map.
	/// </summary>
	private Dictionary<string, List<UserEquipment>>	_equipments	= new Dictionary<string, List<UserEquipment>>();

	// cards =============================================
	private int								_cardCounter		= 0;
	/// <summary>
	/// Owned cards in insertion order. claimRewards appends to this list and takeCard removes by
	/// itemID and uidx.
	/// </summary>
	private List<UserCard>					_cards				= new List<UserCard>();

	// items =============================================
	private List<UserConsumable>			_consumables		= new List<UserConsumable>();
	private List<UserToken>					_tokens				= new List<UserToken>();
	private List<UserGift>					_gifts				= new List<UserGift>();

	// quests starters ===================================
	private string							_currCityID;
	private string							_currCityName;
	/// <summary>
	/// Quest progress per key, taken from the quests collection's progress object.
	/// </summary>
	private Dictionary<string, QuestCity>	_progress			= new Dictionary<string, QuestCity>();

	// routinequests
	private Dictionary<string, QuestRoutine>	_routinequests	= new Dictionary<string, QuestRoutine>();

	// sidejobs
	private Dictionary<string, QuestSidejob>	_recordjobs		= new Dictionary<string, QuestSidejob>();
	/// <summary>
	/// Written by both the quests sync and the sidejob sync, whichever arrives last.
	/// </summary>
	private List<QuestActiveJob>			_activejobs			= new List<QuestActiveJob>();

	// clubs -------------
	private UserContract					_contract;
	/// <summary>
	/// Like the contract field, this stays null until the contract collection is synced, because
	/// the constructor creates only extraData and spiritReduce.
	/// </summary>
	private UserInfoNews					_infoNews;
	private List<UserNegotiation>			_negotiations		= new List<UserNegotiation>();

	// mail --------------
	private List<UserMail>					_mail				= new List<UserMail>();

	// notice ------------
	private List<UserNotice>				_notice				= new List<UserNotice>();

	#endregion

	// ========================================================================
	// Constructor
	// ========================================================================

	#region Constructor

	public BaseUserSelf() : base()
	{
		// Only these two objects are created here. They give chardata readers non-null values
		// before the first sync, which then replaces them.
		_extraData			= new UserExtraData();
		_spiritReduce		= new UserSpiritReduce();
	}

	#endregion

	// ========================================================================
	// Action
	// ========================================================================

	#region Action

	public int getSpiritIncrAmount(string action)
	{
		// Looks up the spirit gain for an action name in the config table. Actions the table lacks
		// return 0 instead of throwing.
		BaseSystemConfig.ConfigSpirit confSpi = SystemConfig.GetInstance().config.confSpirit;
		if (confSpi.incr_list.ContainsKey(action) == false)
			return 0;

		return confSpi.incr_list[action];
	}
	public int getSpiritBonusStatsAmount()
	{
		BaseSystemConfig.ConfigSpirit confSpi = SystemConfig.GetInstance().config.confSpirit;
		// Integer division counts whole tiers only. For example, spirit 45 with matchboost_mod 10
		// is tier 4, and with matchboost_incr 2 the bonus is 8. Spirit below the mod gives 0.
		int tier		= spirit / confSpi.matchboost_mod;
		int stats		= tier * confSpi.matchboost_incr;
		return stats;
	}
	public string getSpiritTierCode()
	{
		// spirit tier list data
		BaseSystemConfig.ConfigSpirit confSpi = SystemConfig.GetInstance().config.confSpirit;
		// Returns the code of the first tier in list order whose min the current spirit reaches.
		// The list must run from highest min to lowest for the highest qualifying tier to win. The
		// result is null when spirit is below every min.
		for (int i = 0; i < confSpi.tier_list.Count; i++)
		{
			BaseSystemConfig.ConfigSpirit.SpiritTiersInfo curTier = confSpi.tier_list[i];
			if (spirit >= curTier.min)
				return curTier.code;
		}

		return null;
	}

	/// <summary>
	/// Adds a signed amount with no bound check and always returns true. modifyGold below does the
	/// same for gold.
	/// </summary>
	public bool modifyCash(int amount)
	{
		cash += amount;
		return true;
	}

	public bool modifyGold(int amount)
	{
		gold += amount;
		return true;
	}

	/// <summary>
	/// Adds to reputation and floors it at 0. For positive amounts it raises fameLevel to the
	/// highest level whose target the new total reaches. Fame never drops, even when reputation
	/// falls below the current level's target.
	/// </summary>
	public AddExperienceReturnData modifyReputation(int amount)
	{
		AddExperienceReturnData returnData	= new AddExperienceReturnData(); 
		returnData.achievenewlevel			= false;

		reputation += amount;
		if (reputation < 0)
			reputation = 0;
		
		if (amount > 0)
		{
			int nextLevel = 0;
			BaseSystemConfig.ConfigFameProgress confFame = SystemConfig.GetInstance().config.confFameProgress;
			List<int> repTarget	= confFame.fameTarget;

			// Counting down from maxLvl makes the first match the highest reachable level, so one
			// large gain can skip several levels. Example: fameLevel 2, targets 100, 250 and 500
			// for levels 3 to 5, and reputation 300. The loop stops at i 4, giving newlevel 4 and
			// levelinc 2. fameTarget needs an entry at every index up to maxLvl.
			for (int i = confFame.maxLvl; i > fameLevel ; i--)
			{
				int checkAmount = repTarget[i];
				if (reputation >= checkAmount)
				{
					if (i > fameLevel)
						nextLevel = i;
					break;
				}
			}

			if (nextLevel > 0)
			{
				int	incValue		= nextLevel - fameLevel;
				fameLevel			= nextLevel;

				returnData.achievenewlevel	= true;
				returnData.newlevel	= nextLevel;
				returnData.levelinc	= incValue;
			}
		}

		// Called on every path, whether or not the fame level changed.
		HomeScreen.CheckFame();

		return returnData;
	}

	public void modifySpirit(int amount)
	{
		// modifier ---------------
		int spiritMin		= SystemConfig.GetInstance().config.confSpirit.min;
		// Adds the amount, then clamps to the configured range. For example, spirit 95 with max
		// 100 and amount 10 leaves spirit at 100.
		int spiritMax		= SystemConfig.GetInstance().config.confSpirit.max;
		spirit				+= amount;
		// The UI counter below receives the requested amount, not the change left after clamping,
		// so in the example above it still shows 10.
		spirit = Mathf.Clamp(spirit, spiritMin, spiritMax);
		// UI ---------------------
		HomeHubGetter.GetInstance().addSpiritCounter(amount);
	}

	// p = ( c + [(2 * n) * s1] + [(2 * n) * s2] + [(2 * n) * s3] + ... [(2 * n) * sm] )
	// @ vsStats		: parameter lawan
	// @ basePercent	: chance percent
	// @ usedStats		: ["tech", "stamina", ..]
	public float simulateChallenge(BaseStats vsStats,
												float basePercent,
												string[] usedStats)
	{
		// Sums this user's stat minus the opponent's for each named stat, doubles the sum and adds
		// basePercent. Example: base 50, tech 12 vs 10 and stamina 8 vs 9 give 50 + 2 × 1 = 52.
		// The result has no bounds, so large differences give values below 0 or above 100.
		BaseStats myStats			= getTotalStats();
		float multiplier			= 0.0f;

		// accumulate equation
		foreach (string statsName in usedStats)
		{
			multiplier			+= (myStats[statsName] - vsStats[statsName]);
		}
		multiplier				*= 2.0f;
		return basePercent + multiplier;
	}

	public bool isFeatureLocked(string featureCode)
	{
		// Each entry holds a level at index 0 and a generation at index 1. A feature is locked
		// while the user's generation is lower, or equal with a lower level. For example, [10, 2]
		// locks generation 2 at level 7 but unlocks generation 2 at level 10 and any generation 3.
		// Codes not in the table are never locked.
		Dictionary<string, int[]> chkData		= SystemConfig.GetInstance().config.confLockedFeature;
		if (chkData.ContainsKey(featureCode))
		{
			int[] curData = chkData[featureCode];
			return generation < curData[1] ||
				   (	generation == curData[1] &&
						level < curData[0]
				   );
		}

		return false;
	}

	// ----------------------------------------------------------------------------
	// Experience Info
	// ----------------------------------------------------------------------------

	public double getExpMod()
	{
		// Uses the user's own generation.
		return getExpMod(generation);
	}
	public double getExpMod(int generation)
	{
		BaseSystemConfig.ConfigCharExp confCharExp	= SystemConfig.GetInstance().config.confCharExp;

		// Up to genDynamicLimit the modifier is read straight from the table. Beyond it, the last
		// table value grows linearly. For example, limit 3, table[3] 1.4 and static step 0.1 give
		// generation 5 a modifier of 1.4 + 2 × 0.1 = 1.6. The table needs an entry at each
		// generation index up to the limit.
		int dynamicLimit				= confCharExp.genDynamicLimit;
		if (generation <= dynamicLimit)
			return confCharExp.genExpModDynamic[generation];
	   
		double value					= confCharExp.genExpModDynamic[dynamicLimit];
		value							+= (generation - dynamicLimit) *
										   confCharExp.genExpModStatic;
		return value;
	}

	public AddExperienceReturnData addExperience(int amount)
	{
		AddExperienceReturnData returnData	= new AddExperienceReturnData(); 
		returnData.achievenewlevel			= false;

		List<int> expTarget					= SystemConfig.GetInstance().config.confCharExp.expBase;
		// The modifier scales the level thresholds, not the gained amount, which is added as
		// given.
		double multiplier					= getExpMod();
		int realAmount						= amount;
		int confCharExpMaxLvl				= SystemConfig.GetInstance().config.confCharExp.maxLvl;

		// At max level the amount is dropped entirely, and the returned data reports no new level.
		if (level < confCharExpMaxLvl)
		{
			experience					+= realAmount;

			// calculate level up
			int nextLevel		= 0;
			// Each threshold is expBase[i] times the modifier, rounded up, and the search runs
			// from the top so the highest reached level wins. Example: level 3, modifier 1.2, and
			// expBase 100 and 200 at levels 4 and 5 give thresholds 120 and 240. Experience 250
			// then moves straight to level 5. Experience is cumulative and is not reduced on level
			// up.
			for (int i = SystemConfig.GetInstance().config.confCharExp.maxLvl; i > level ; i--)
			{
				int checkAmount	= Mathf.CeilToInt((float) multiplier * expTarget[i]);
				if (experience >= checkAmount && i > level)
				{
					nextLevel	= i;
					break;
				}
			}

			if (nextLevel > 0)
			{
				int	incValue			= nextLevel - level;
				// Each level gained grants lvlupTp training points, so the two-level jump in the
				// example adds 2 × lvlupTp.
				int incTP				= incValue * SystemConfig.GetInstance().config.confCharExp.lvlupTp;
				level					= level + incValue;
				trainPoints				= trainPoints + incTP;

				returnData.achievenewlevel	= true;
				returnData.newlevel			= nextLevel;
				returnData.levelinc			= incValue;
			}
		}

		return returnData;
	}

	// ----------------------------------------------------------------------------
	// item modification
	// ----------------------------------------------------------------------------

	public bool modifyConsumables(string itemID, int amount)
	{
		// Finds the first entry with this itemID by linear search. An index of -1 means the user
		// holds none.
		int					curItemCount	= consumables.Count;
		int					curItemIndex	= -1;
		bool				isModified		= false;

		for (int i = 0; i < curItemCount; i++)
		{
			if (consumables[i].itemID == itemID)
			{
				curItemIndex	= i;
				break;
			}
		}

		// to add item(s)
		if (amount > 0)
		{
			// create new item : no item at all || empty item (item count = 0)
			if (curItemIndex == -1)
			{	
				// A new entry copies its id and name from the consumable catalog record, not from
				// the arguments.
				BaseSystemConsumable conData		= SystemConsumable.GetInstance().getConsumableById(itemID);
				UserConsumable newItem				= new UserConsumable();
				newItem.itemID						= conData.itemID;
				newItem.name						= conData.name;
				newItem.qty							= amount;
				consumables.Add(newItem);
				isModified							= true;
			}

			// add item : the item is exist
			else
			{
				consumables[curItemIndex].qty		+= amount;
				isModified							= true;
			}
		}
		// to reduce item(s)
		else
		{
			// A zero amount also lands in this branch. An existing entry is left unchanged but the
			// call still returns true. A missing entry makes any non-positive amount return false.
			if (curItemIndex >= 0)
			{
				// Only a result above zero keeps the entry. For example, qty 3 with amount -2
				// leaves 1, while -3 or -5 removes the entry instead of going negative.
				int qty								= consumables[curItemIndex].qty;

				// reduction is accepted
				if (qty + amount > 0)
				{
					consumables[curItemIndex].qty	+= amount;
					isModified						= true;
				}
				// reduction is rejected, wasting the item
				else
				{
					consumables.RemoveAt(curItemIndex);
					isModified						= true;
				}
			}
		}

		if (isModified)
			return true;

		return false;
	}

	public bool modifyTokens(string itemID, int amount)
	{
		// Follows modifyConsumables step for step, including the zero-amount and removal rules,
		// but works on tokens and resolves new entries through SystemToken.getKeyById.
		int					curItemCount	= tokens.Count;
		int					curItemIndex	= -1;
		bool				isModified		= false;

		for (int i = 0; i < curItemCount; i++)
		{
			if (tokens[i].itemID == itemID)
			{
				curItemIndex	= i;
				break;
			}
		}

		// to add item(s)
		if (amount > 0)
		{
			// create new item : no item at all || empty item (item count = 0)
			if (curItemIndex == -1)
			{	
				BaseSystemToken conData				= SystemToken.GetInstance().getKeyById(itemID);
				UserToken newItem					= new UserToken();
				newItem.itemID						= conData.itemID;
				newItem.name						= conData.name;
				newItem.qty							= amount;
				tokens.Add(newItem);
				isModified							= true;
			}

			// add item : the item is exist
			else
			{
				tokens[curItemIndex].qty			+= amount;
				isModified							= true;
			}
		}
		// to reduce item(s)
		else
		{
			if (curItemIndex >= 0)
			{
				int qty								= tokens[curItemIndex].qty;

				// reduction is accepted
				if (qty + amount > 0)
				{
					tokens[curItemIndex].qty		+= amount;
					isModified						= true;
				}
				// reduction is rejected, wasting the item
				else
				{
					tokens.RemoveAt(curItemIndex);
					isModified						= true;
				}
			}
		}

		if (isModified)
			return true;

		return false;
	}

	// ----------------------------------------------------------------------------
	// card modification
	// ----------------------------------------------------------------------------

	// give/take card
	public UserCard takeCard(string cardID, string uidx)
	{
		// Removes and returns the first card that matches both itemID and uidx, handing it to the
		// caller. When nothing matches, the result is null and the list is unchanged.
		for (int i = 0; i < cards.Count; i++)
		{
			if (cards[i].itemID == cardID &&
				cards[i].uidx == uidx)
			{
				UserCard takenCard					= cards[i];
				cards.RemoveAt(i);
				return takenCard;
			}
		}
		
		return null;
	}

	// give/take equipment
	public UserEquipment takeEquipment(string itemID, string uidx)
	{
		// The fourth character of the item ID is the category code, which the config maps to a
		// category name. An ID shorter than four characters makes Substring throw, and a code
		// missing from equipCategories makes the dictionary lookup throw.
		string categoryCode			= itemID.Substring(3, 1);
		string category				= SystemConfig.GetInstance().config.equipCategories[categoryCode];

		// A category that was never stored, or an item not found below, returns null without
		// changing anything.
		if (equipments.ContainsKey(category) == false)
			return null;

		for (int i = 0; i < equipments[category].Count; i++)
		{
			if (equipments[category][i].itemID == itemID &&
				equipments[category][i].uidx == uidx)
			{
				UserEquipment takenItem	= equipments[category][i];
				equipments[category].RemoveAt(i);
				return takenItem;
			}
		}

		return null;
	}

	// give rewards
	public void claimRewards(BaseReward rewardsData, 
							UserCard[] newCards,
							UserEquipment[] newEquipments,
							out AddExperienceReturnData addExpRetData,
							out AddExperienceReturnData addRepRetData)
	{
		// allocate exp & reputation
		addExpRetData			= addExperience(rewardsData.exp);
		// Experience goes first and reputation second, and each reports its own level-up result
		// through the out parameters. The reputation step also calls HomeScreen.CheckFame.
		addRepRetData			= modifyReputation(rewardsData.reputation);

		// allocate cash & gold
		modifyCash(rewardsData.cash);
		// Cash and gold are added unchecked, so negative reward values subtract.
		modifyGold(rewardsData.gold);

		// add tokens
		foreach (BaseReward.ItemReward itemTokens in rewardsData.tokens)
		{
			// Each token and consumable reward goes through the modify methods. Positive amounts
			// stack onto existing entries, and non-positive ones follow the reduction rules there.
			modifyTokens(itemTokens.itemId, itemTokens.amount);
		}

		// add consumables
		foreach (BaseReward.ItemReward itemConsumables in rewardsData.consumables)
		{
			modifyConsumables(itemConsumables.itemId, itemConsumables.amount);
		}

		// add cards
		cards.AddRange(newCards);	

		// add equipments
		SystemEquipment confEqp		= SystemEquipment.GetInstance();
		// Cards were appended above exactly as given. Each equipment piece is filed under the
		// category from its catalog record, creating the list on first use. This uses the
		// catalog's category, not the item-ID code that takeEquipment reads.
		foreach(UserEquipment newEqp in newEquipments)
		{
			BaseSystemEquipment confData	= confEqp.getEquipmentById(newEqp.itemID);
			if (equipments.ContainsKey(confData.category) == false)
				equipments[confData.category]	= new List<UserEquipment>();
			equipments[confData.category].Add(newEqp);
		}
	}

	#endregion

	#region Override

	public override void syncDataWithJSON(string collection,
										JToken data)
	{
		// BaseUser applies its own fields first, then this switch copies the fields for the named
		// collection. Unknown collection names change nothing here. Each case assigns new lists
		// and maps, so references obtained earlier keep the old data.
		base.syncDataWithJSON(collection, data);

		switch(collection)
		{
			// chardata ----------------------------------------------------------------
			case "chardata":
			{
				nameShirt				= (string) data["name_shirt"];
				// The int casts need each key present with a numeric value, or Newtonsoft throws.
				// The string cast on name_shirt yields null for a missing key.
				lastRegen				= (int) data["last_regen"];
				experience				= (int) data["experience"];
				fameLevel				= (int) data["fame_level"];
				cash					= (int) data["cash"];
				gold					= (int) data["gold"];
				trainPoints				= (int) data["train_points"];
				maxCardQty				= (int) data["max_cardqty"];

				extraData				= data["extra_data"].ToObject<UserExtraData>();
				spiritReduce			= data["spirit_reduce"].ToObject<UserSpiritReduce>();
				break;
			}

			// chardata.achievements ---------------------------------------------------
			case "achievements":
			{
				titleTrackers			= data["title_trackers"].ToObject<Dictionary<string, double>>();
				break;
			}
			// equipments --------------------------------------------------------------
			case "equipments":
			{
				equipmentCounter		= (int)	data["counter"];

				// Every top-level key other than user_id, _id and counter is treated as a category
				// name holding a list. Categories already in the map but absent from this data are
				// kept, because the map is written key by key and never cleared.
				Dictionary<string, JToken> eqpData = data.ToObject<Dictionary<string, JToken>>();
				foreach(KeyValuePair < string, JToken > curEqp in eqpData)
				{
					if (	curEqp.Key == "user_id" ||
							curEqp.Key == "_id" ||
							curEqp.Key == "counter")
						continue;
					equipments[curEqp.Key]	= curEqp.Value.ToObject< List<UserEquipment> >();
				}
				break;
			}
			// cards -------------------------------------------------------------------
			case "cards":
			{
				cardCounter				= (int) data["counter"];
				// The card list is replaced whole, so cards added locally since the last sync are
				// gone unless the server data includes them.
				cards					= data["cards"].ToObject< List<UserCard> >();
				break;
			}
			// consumables -------------------------------------------------------------
			case "consumables":
			{
				consumables				= data["consumables"].ToObject< List<UserConsumable> >();
				tokens					= data["tokens"].ToObject< List<UserToken> >();
				gifts					= data["gifts"].ToObject< List<UserGift> >();
				break;
			}
			// quests ------------------------------------------------------------------
			case "quests":
			{
				// Replaces the current city, progress and routine quests, and also the active and
				// recorded side jobs that the sidejob case sets. Whichever of the two syncs runs
				// last decides those two values.
				currCityID				= (string) data["curr_cityid"];
				currCityName			= (string) data["curr_cityname"];
				progress				= data["progress"].ToObject< Dictionary<string, QuestCity> >();
				routinequests			= data["routinequests"].ToObject< Dictionary<string, QuestRoutine> >();
				activejobs				= data["activejobs"].ToObject< List<QuestActiveJob> >();
				recordjobs				= data["recordjobs"].ToObject< Dictionary<string, QuestSidejob> >();
				break;
			}
			// clubs -------------------------------------------------------------------
			case "contract":
			{
				contract				= data["contract"].ToObject< UserContract >();
				infoNews				= data["info_news"].ToObject< UserInfoNews >();
				negotiations			= data["negotiations"].ToObject< List<UserNegotiation> >();
				break;
			}
			// mail --------------------------------------------------------------------
			case "mail":
			{
				mail					= data["mail"].ToObject< List<UserMail> >();
				break;
			}
			// notice ------------------------------------------------------------------
			case "notice":
			{
				notice					= data["notice"].ToObject< List<UserNotice> >();
				break;
			}

			// sidejob -----------------------------------------------------------------
			case "sidejob":
			{
				activejobs				= data["activejobs"].ToObject< List<QuestActiveJob> >();
				recordjobs				= data["recordjobs"].ToObject< Dictionary<string, QuestSidejob> >();
				break;
			}
			
			// routinequests -----------------------------------------------------------
			case "routinequests":
			{
				routinequests			= data["routinequests"].ToObject< Dictionary<string, QuestRoutine> >();
				break;
			}
			
			// gifts -----------------------------------------------------------
			case "gifts":
			{
				// Unlike the consumables case, this collection's payload is the gifts array
				// itself, so the whole token is converted.
				gifts					= data.ToObject< List<UserGift> >();
				break;
			}
		}
	}

	#endregion

	#region Properties

	/// <summary>
	/// Each snake_case member is setter-only and writes the same field as its camelCase partner,
	/// matching the server's key names. info_news differs: it exposes only a getter.
	/// </summary>
	public string name_shirt			{ set { _nameShirt = value; } }
	public string nameShirt				{ get { return _nameShirt; } set { _nameShirt = value; } }
	public int last_regen				{ set { _lastRegen = value; } }
	public int lastRegen				{ get { return _lastRegen; } set { _lastRegen = value; } }
	public int experience				{ get { return _experience; } set { _experience = value; } }
	public int fameLevel				{ get { return _fameLevel; } set { _fameLevel = value; } }
	public int fame_level				{ set { _fameLevel = value; } }
	public int cash						{ get { return _cash; } set { _cash = value; } }
	public int gold						{ get { return _gold; } set { _gold = value; } }
	public int train_points				{ set { _trainPoints = value; } }
	public int trainPoints				{ get { return _trainPoints; } set { _trainPoints = value; } }
	public int max_cardqty				{ set { _maxCardQty = value; } }
	public int maxCardQty				{ get { return _maxCardQty; } set { _maxCardQty = value; } }
	public UserExtraData extra_data		{ set { _extraData = value; } }
	public UserExtraData extraData		{ get { return _extraData; } set { _extraData = value; } }
	public UserSpiritReduce spirit_reduce
										{ set { _spiritReduce = value; } }
	public UserSpiritReduce spiritReduce
										{ get { return _spiritReduce; } set { _spiritReduce = value; } }
	public Dictionary<string, List<UserEquipment>> equipments
										{ get { return _equipments; } set { _equipments = value; } }
	public int equipmentCounter			{ get { return _equipmentCounter; } set { _equipmentCounter = value; } }
	public List<UserConsumable> consumables
										{ get { return _consumables; } set { _consumables = value; } }
	public List<UserToken> tokens		{ get { return _tokens; } set { _tokens = value; } }
	public List<UserGift> gifts			{ get { return _gifts; } set {_gifts = value; } }
	public List<UserCard> cards			{ get { return _cards; } set { _cards = value; } }
	public int cardCounter				{ get { return _cardCounter; } set { _cardCounter = value; } }
	public Dictionary<string, double> title_trackers
										{ set { _titleTrackers = value; } }
	public Dictionary<string, double> titleTrackers
										{ get { return _titleTrackers; } set { _titleTrackers = value; } }
	public string curr_cityid			{ set { _currCityID = value; } }
	public string currCityID			{ get { return _currCityID; } set { _currCityID = value; } }
	public string curr_cityname			{ set { _currCityName = value; } }
	public string currCityName			{ get { return _currCityName; } set { _currCityName = value; } }
	public Dictionary<string, QuestCity> progress
										{ get { return _progress; } set { _progress = value; } }
	public Dictionary<string, QuestRoutine> routinequests
										{ get { return _routinequests; } set { _routinequests = value; } }
	public List<QuestActiveJob> activejobs
										{ get { return _activejobs; } set { _activejobs = value; } }
	public Dictionary<string, QuestSidejob> recordjobs
										{ get { return _recordjobs; } set { _recordjobs = value; } }
	public UserContract contract		{ get { return _contract; } set { _contract = value; } }
	public UserInfoNews info_news		{ get { return _infoNews; } }
	public UserInfoNews infoNews		{ get { return _infoNews; } set { _infoNews = value; } }
	public List<UserNegotiation> negotiations
										{ get { return _negotiations; } set { _negotiations = value; } }
	public List<UserMail> mail			{ get { return _mail; } set { _mail = value; } }
	public List<UserNotice> notice		{ get { return _notice; } set { _notice = value; } }

	#endregion

	#region Return Data

	/// <summary>
	/// Returned by addExperience and modifyReputation. newlevel and levelinc stay 0 unless
	/// achievenewlevel is true, and levelinc counts every level crossed in one call.
	/// </summary>
	public class AddExperienceReturnData
	{
		public bool achievenewlevel = false;
		public int newlevel = 0;
		public int levelinc = 0;
	}

	#endregion
}
