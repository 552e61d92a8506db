/*
 * Defines the game's system configuration as plain data classes nested in BaseSystemConfig, one
 * per area: energy, character experience, activities, skill cards, equipment, contracts, clubs,
 * spirit, tutorial, press conference, fame and routine quests. Most settings use one private
 * backing field with two properties: a write-only snake_case setter and a camelCase property that
 * reads and writes. A value assigned under either spelling therefore lands in the same field and
 * is read back only through the camelCase getter. Other classes expose public fields with
 * snake_case setters that assign those fields. The only logic is
 * ConfigSkillCard.getUnlockSlotCost, which reads startingSlots, maxSlots and costUnlockSlot.
 */
using System.Collections.Generic;

/// <summary>
/// Root configuration object: the top-level lists and maps sit beside one field per section, and
/// each section's class is nested below.
/// </summary>
public class BaseSystemConfig {

	public List<string> introPhases;
	public List<string> constStatTypes;
	/// <summary>
	/// Maps one string key to one string value; nothing in this class reads it.
	/// </summary>
	public Dictionary<string, string> equipCategories;

	// Player Energy
	public ConfigEnergy confEnergy;
	/// <summary>
	/// Condition reuses the ConfigEnergy shape, so it has the same min, max, regen and refill
	/// settings as energy, stored in a separate instance.
	/// </summary>
	public ConfigEnergy confCondition;
	public ConfigPreMatch confPreMatch;
	public ConfigCharExp confCharExp;
	public ConfigActivity confActivity;
	public ConfigSkillCard confSkillCards;
	public ConfigEquipments confEquipments;
	public ConfigContract confContracts;
	public ConfigProClub confProClubs;
	/// <summary>
	/// Amateur clubs reuse the ConfigProClub shape, with their own values in a separate instance.
	/// </summary>
	public ConfigProClub confAmtClubs;
	public ConfigRoutineQuest confRoutineQuests;
	public ConfigSpirit confSpirit;
	public ConfigIntroTutorial confIntroTutorial;
	public ConfigPressConference confPressConference;
	public ConfigFameProgress confFameProgress;

	/// <summary>
	/// Each string key maps to an int array; this class does not interpret the entries.
	/// </summary>
	public Dictionary<string, int[]> confLockedFeature;
	/// <summary>
	/// Each key maps to a list of IAPProduct entries, and each entry carries only a SKU id and an
	/// image file name.
	/// </summary>
	public Dictionary<string, List<IAPProduct>> confPayment;

	/// <summary>
	/// min and max are plain public fields, while the regen and refill values use the shared
	/// backing-field pattern.
	/// </summary>
	public class ConfigEnergy {
		public int min;
		public int max;			

		private int _regenTime;
		/// <summary>
		/// Write-only alias that stores into the same field as regenTime, so whichever of the two
		/// is assigned last wins; the same pairing repeats for every snake_case setter in this
		/// file.
		/// </summary>
		public int regen_time {set{_regenTime = value;}} 
		public int regenTime {
			get {return _regenTime;}
			set {_regenTime = value;}
		}
		
		private int _regenInc;
		public int regen_inc {set{_regenInc = value;}} 
		public int regenInc {
			get {return _regenInc;}
			set {_regenInc = value;}
		}
		
		private int _costRefill;
		public int cost_refill {set{_costRefill = value;}} 
		public int costRefill {
			get {return _costRefill;}
			set {_costRefill = value;}
		}

	}

	/// <summary>
	/// Character experience settings. List-typed backing fields have no initializer, so their
	/// getters return null until one of the two setters assigns them.
	/// </summary>
	public class ConfigCharExp {

		private int _maxLvl;
		public int max_lvl {set{_maxLvl = value;}} 
		public int maxLvl {
			get {return _maxLvl;}
			set {_maxLvl = value;}
		}

		private int _lvlupTp;
		public int lvlup_tp {set{_lvlupTp = value;}}
		public int lvlupTp {
			get {return _lvlupTp;}
			set {_lvlupTp = value;}
		}

		private int _regenLvl;
		public int regen_lvl {set{_regenLvl = value;}}
		public int regenLvl {
			get {return _regenLvl;}
			set {_regenLvl = value;}
		}

		private int _regenTp;
		public int regen_tp {set{_regenTp = value;}}
		public int regenTp {
			get {return _regenTp;}
			set {_regenTp = value;}
		}

		/// <summary>
		/// Stays null if neither exp_base nor expBase is ever assigned.
		/// </summary>
		private List<int> _expBase;
		public List<int> exp_base {set{_expBase = value;}}
		public List<int> expBase {
			get {return _expBase;}
			set {_expBase = value;}
		}

		private int _genDynamicLimit;
		public int gen_dynamic_limit {set{_genDynamicLimit = value;}}
		public int genDynamicLimit{
			get {return _genDynamicLimit;}
			set {_genDynamicLimit = value;}
		}

		/// <summary>
		/// A single double, unlike the list-valued genExpModDynamic below; the two are stored
		/// independently.
		/// </summary>
		private double _genExpModStatic;
		public double gen_expmod_static {set{_genExpModStatic = value;}}
		public double genExpModStatic{
			get {return _genExpModStatic;}
			set {_genExpModStatic = value;}
		}

		private List<double> _genExpModDynamic;
		public List<double> gen_expmod_dynamic {set{_genExpModDynamic = value;}}
		public List<double> genExpModDynamic{
			get {return _genExpModDynamic;}
			set {_genExpModDynamic = value;}
		}
	}

	/// <summary>
	/// Groups the three activity sections: training, challenge and side jobs.
	/// </summary>
	public class ConfigActivity {
		public ActivityTraining training;
		public ActivityChallenge challenge;
		public ActivitySidejobs sidejobs;
	}

	/// <summary>
	/// Training lookups are three string-keyed dictionaries (train list, workload, weather) plus
	/// two int limits stored with the backing-field pattern.
	/// </summary>
	public class ActivityTraining {
		public Dictionary<string, TrainingData> trainlist;
		public Dictionary<string, TrainingWorkload> workload;
		public Dictionary<string, TrainingWeather> weather;

		private int _limitBase;
		public int limit_base {set{_limitBase = value;}}
		public int limitBase{
			get {return _limitBase;}
			set {_limitBase = value;}
		}
		
		private int _limitLvlinc;
		public int limit_lvlinc {set{_limitLvlinc = value;}}
		public int limitLvlinc{
			get {return _limitLvlinc;}
			set {_limitLvlinc = value;}
		}
	
	}
	
	/// <summary>
	/// One training entry: stat is an array, so one entry can name several stats alongside a single
	/// value and cost.
	/// </summary>
	public class TrainingData {
		public string type;
		public string[] stat;
		public int	   value;
		public int	   cost;
		public bool	   premium;
	}
	
	/// <summary>
	/// Workload entry with an int stat array and two int settings, cond and extend.
	/// </summary>
	public class TrainingWorkload {
		public int[] stat;
		public int   cond;
		public int   extend;
	}
	public class TrainingWeather {
		public int cond;
		public int count;
	}

	/// <summary>
	/// typelist has no snake_case alias because its name is the same under both spellings; the
	/// three cost values do have aliases.
	/// </summary>
	public class TrainStats {		

		private int _costEnergy;
		public int cost_energy {set{_costEnergy = value;}}
		public int costEnergy{
			get {return _costEnergy;}
			set {_costEnergy = value;}
		}

		private int _costCond;
		public int cost_cond {set{_costCond = value;}}
		public int costCond{
			get {return _costCond;}
			set {_costCond = value;}
		}

		private int _costGold;
		public int cost_gold {set{_costGold = value;}}
		public int costGold{
			get {return _costGold;}
			set {_costGold = value;}
		}

		private List<string> _typelist;
		public List<string> typelist {
			get {return _typelist;}
			set {_typelist = value;}
		}
	}

	/// <summary>
	/// Uses public fields instead of backing fields; the snake_case setters assign these fields
	/// directly. skills, weakness and categories have no alias and are set only under their own
	/// names.
	/// </summary>
	public class ActivityChallenge {

		public  int 										minDamage;
		public  int 										limitTurns;
		public  int											costEnergy;
		public  ChallengeRulesOpponents						rulesOpponents;
		public  ChallengeRulesStamina						rulesStamina;
		public  Dictionary<string, ChallengeSkill>			skills;
		public  ChallengeWeakness							weakness;
		public  List<ChallengeCategories>					categories;

		public 	int min_damage {set{minDamage = value;}}
		public 	int limit_turns {set{limitTurns = value;}}
		public 	int cost_energy {set{costEnergy = value;}}
		public 	ChallengeRulesOpponents rules_opponents {set{rulesOpponents = value;}}
		public 	ChallengeRulesStamina rules_stamina {set{rulesStamina = value;}}
	}
	
	/// <summary>
	/// amountSkills is an int array and damageRate maps a string key to a float.
	/// </summary>
	public class ChallengeRulesOpponents {
		public int[] 										amountSkills;
		public Dictionary<string, float>					damageRate;
		
		public 	int[] 	amount_skills {set{amountSkills = value;}}
		public 	Dictionary<string, float> damage_rate {set{damageRate = value;}}
	}
	
	/// <summary>
	/// Stamina rules: two int amounts and a float action cost modifier, each with a snake_case
	/// setter alias.
	/// </summary>
	public class ChallengeRulesStamina {
		public int 											amountLevel;
		public int 											amountGen;
		public float 										costActionmod;
		
		public 	int amount_level {set{amountLevel = value;}}
		public 	int amount_gen {set{amountGen = value;}}
		public 	float cost_actionmod {set{costActionmod = value;}}
	}
	
	/// <summary>
	/// modpercent is a float array with no alias; effectType and extraData have snake_case aliases.
	/// </summary>
	public class ChallengeSkill {
		public string 										effectType;
		public string 										extraData;
		public float[] 										modpercent;
		
		public 	string effect_type {set{effectType = value;}}
		public 	string extra_data {set{extraData = value;}}
	}
	
	/// <summary>
	/// relations maps one string to another string; modDamage is a single float.
	/// </summary>
	public class ChallengeWeakness {
		public float 										modDamage;
		public Dictionary<string, string> 					relations;

		public 	float mod_damage {set{modDamage = value;}}
	}
	
	/// <summary>
	/// A challenge category with a code, an unlock value and its actions keyed by string.
	/// </summary>
	public class ChallengeCategories {
		public string										code;
		public int											unlockGen;
		public Dictionary<string, ChallengeActionData>		actions;

		public 	int unlock_gen {set{unlockGen = value;}}
	}
	
	/// <summary>
	/// stats is a string array, so one action can reference several stats.
	/// </summary>
	public class ChallengeActionData {
		public string										actCode;
		public string[]										stats;

		public 	string act_code {set{actCode = value;}}
	}

	// SideJobs
	public class ActivitySidejobs {
		/// <summary>
		/// This field is itself snake_case and has no camelCase counterpart, unlike the other
		/// fields in this class.
		/// </summary>
		public int 											progress_interval;
		public float 										bonusScorePerLvl;
		public float										rewardBonusPerLvl;
		public int 											bonusGoldHighScore;
		public int 											modNextJobLvl;
		
		/// <summary>
		/// Score dividers are keyed by string, and each entry pairs a divider with a precision.
		/// </summary>
		public Dictionary<string, SideJobScoreDivider>		scoreDividers;
		public List<SideJobData> 							sideJobList;
	}

	/// <summary>
	/// cost maps a string key to an int amount, so one job can carry several costs; name and code
	/// are separate strings.
	/// </summary>
	public class SideJobData {
		public string 										code;
		public int 											unlockGen;
		public string 										name;				
		public int											duration;			
		public string 										scoreFactor;
		public Dictionary<string, int> 						cost;

		public BaseReward 									baseRewards;
	}

	/// <summary>
	/// Two ints per entry, divider and precision; this class holds no rounding logic.
	/// </summary>
	public class SideJobScoreDivider {
		public int											divider;
		public int											precision;
	}

	// skill card 
	public class ConfigSkillCard {
		/// <summary>
		/// Skill card settings. Most per-rank or per-level values are lists whose indexing is left
		/// to callers; only costUnlockSlot's indexing is fixed here, by getUnlockSlotCost.
		/// </summary>
		private int _maxQtyInc;
		public int maxqty_inc {set{_maxQtyInc = value;}}
		public int maxQtyInc {
			get {return _maxQtyInc;}
			set {_maxQtyInc = value;}
		}

		private int _costQtyInc;
		public int cost_qtyinc {set{_costQtyInc = value;}}
		public int costQtyInc {
			get {return _costQtyInc;}
			set {_costQtyInc = value;}
		}

		private int _startingSlots;
		public int starting_slots {set{_startingSlots = value;}}
		public int startingSlots {
			get {return _startingSlots;}
			set {_startingSlots = value;}
		}

		private int _maxSlots;
		public int max_slots {set{_maxSlots = value;}}
		public int maxSlots {
			get {return _maxSlots;}
			set {_maxSlots = value;}
		}

		/// <summary>
		/// Entry i is the cost at the point where startingSlots + i slots are available, as
		/// getUnlockSlotCost reads it.
		/// </summary>
		private List<int> _costUnlockSlot;
		public List<int> cost_unlockslot {set{_costUnlockSlot = value;}}
		public List<int> costUnlockSlot {
			get {return _costUnlockSlot;}
			set {_costUnlockSlot = value;}
		}

		private int _minRank;
		public int min_rank {set{_minRank = value;}}
		public int minRank {
			get {return _minRank;}
			set {_minRank = value;}
		}

		private int _maxRank;
		public int max_rank {set{_maxRank = value;}}
		public int maxRank {
			get {return _maxRank;}
			set {_maxRank = value;}
		}

		private int _maxExpMat;
		public int max_exp_mat {set{_maxExpMat = value;}}
		public int maxExpMat {
			get {return _maxExpMat;}
			set {_maxExpMat = value;}
		}

		private int _maxEvolveMat;
		public int max_evolve_mat {set{_maxEvolveMat = value;}}
		public int maxEvolveMat {
			get {return _maxEvolveMat;}
			set {_maxEvolveMat = value;}
		}
		private List<int> _addexpRank;
		public List<int> addexp_rank {set{_addexpRank = value;}}
		public List<int> addexpRank {
			get {return _addexpRank;}
			set {_addexpRank = value;}
		}

		private int _addexpLevel;
		public int addexp_level {set{_addexpLevel = value;}}
		public int addexpLevel {
			get {return _addexpLevel;}
			set {_addexpLevel = value;}
		}

		private List<int> _maxLevel;
		public List<int> max_level {set{_maxLevel = value;}}
		public List<int> maxLevel {
			get {return _maxLevel;}
			set {_maxLevel = value;}
		}
		private List<double> _modStats;
		public List<double> mod_stats {set{_modStats = value;}}
		public List<double> modStats {
			get {return _modStats;}
			set {_modStats = value;}
		}

		private List<int> _cooldownDec;
		public List<int> cooldown_dec {set{_cooldownDec = value;}}
		public List<int> cooldownDec {
			get {return _cooldownDec;}
			set {_cooldownDec = value;}
		}
		private List<int> _durationInc;
		public List<int> duration_inc {set{_durationInc = value;}}
		public List<int> durationInc {
			get {return _durationInc;}
			set {_durationInc = value;}
		}
		private List<int> _maxlevelBonus;
		public List<int> maxlevel_bonus {set{_maxlevelBonus = value;}}
		public List<int> maxlevelBonus {
			get {return _maxlevelBonus;}
			set {_maxlevelBonus = value;}
		}
		private List<int> _sellPrice;
		public List<int> sell_price {set{_sellPrice = value;}}
		public List<int> sellPrice {
			get {return _sellPrice;}
			set {_sellPrice = value;}
		}
		
		/// <summary>
		/// evolve has no snake_case alias; the nested SkillCardEvolve uses the same backing-field
		/// pattern.
		/// </summary>
		private SkillCardEvolve _evolve;
		public SkillCardEvolve evolve {
			get {return _evolve;}
			set {_evolve = value;}
		}
		private List<int> _expRate;
		public List<int> exp_rate {set{_expRate = value;}}
		public List<int> expRate {
			get {return _expRate;}
			set {_expRate = value;}
		}

		//additional methods
		public int getUnlockSlotCost(int currAvailableSlots){
			int res = 0;
			// Offset of the current slot count past the starting slots; it goes negative when
			// fewer than startingSlots are available.
			int posId = (currAvailableSlots - this.startingSlots);

			// The posId >= 0 test is evaluated first, so a negative offset short-circuits before
			// costUnlockSlot.Count is read. For a non-negative offset, costUnlockSlot must be
			// assigned or Count throws NullReferenceException.
			if( posId >= 0 && posId < costUnlockSlot.Count && currAvailableSlots <= this.maxSlots){
				res = costUnlockSlot[posId];
			}
			return res;
		}
	}

	/// <summary>
	/// Evolve settings: cost, basePercent and addRank are flat lists, while addLevel is a list of
	/// lists.
	/// </summary>
	public class SkillCardEvolve {
		private List<int> _cost;
		public List<int> cost {
			get {return _cost;}
			set {_cost = value;}
		}
		private List<double> _basePercent;
		public List<double> base_percent {set{_basePercent = value;}}
		public List<double> basePercent {
			get {return _basePercent;}
			set {_basePercent = value;}
		}

		private List<double> _addRank;
		public List<double> add_rank {set{_addRank = value;}}
		public List<double> addRank {
			get {return _addRank;}
			set {_addRank = value;}
		}

		/// <summary>
		/// Nested list with two indices, read as addLevel[a][b]; the inner lists may differ in
		/// length.
		/// </summary>
		private List<List<double>> _addLevel;
		public List<List<double>> add_level {set{_addLevel = value;}}
		public List<List<double>> addLevel {
			get {return _addLevel;}
			set {_addLevel = value;}
		}
	}

	/// <summary>
	/// Equipment settings covering repair cost, minimum equip level, fuse rules and the grade
	/// modifiers held in gradeMod.
	/// </summary>
	public class ConfigEquipments {
		private int _costRepair;
		public int cost_repair {set{_costRepair = value;}}
		public int costRepair {
			get {return _costRepair;}
			set {_costRepair = value;}
		}
		private int _minEquipLvl;
		public int min_equiplvl {set{_minEquipLvl = value;}}
		public int minEquipLvl {
			get {return _minEquipLvl;}
			set {_minEquipLvl = value;}
		}
		private int _fuseMaxSlot;
		public int fuse_maxslot {set{_fuseMaxSlot = value;}}
		public int fuseMaxSlot {
			get {return _fuseMaxSlot;}
			set {_fuseMaxSlot = value;}
		}

		/// <summary>
		/// Fuse cost keyed by string, so a fuse can have several cost components.
		/// </summary>
		private Dictionary<string, int> _fuseCost;
		public Dictionary<string, int> fuse_cost {set{_fuseCost = value;}}
		public Dictionary<string, int> fuseCost {
			get {return _fuseCost;}
			set {_fuseCost = value;}
		}

		private List<int> _fuseStatInc;
		public List<int> fuse_statinc {set{_fuseStatInc = value;}}
		public List<int> fuseStatInc {
			get {return _fuseStatInc;}
			set {_fuseStatInc = value;}
		}
		private List<double> _fuseBaseChance;
		public List<double> fuse_basechance {set{_fuseBaseChance = value;}}
		public List<double> fuseBaseChance {
			get {return _fuseBaseChance;}
			set {_fuseBaseChance = value;}
		}
		private List<double> _fuseRankChance;
		public List<double> fuse_rankchance {set{_fuseRankChance = value;}}
		public List<double> fuseRankChance {
			get {return _fuseRankChance;}
			set {_fuseRankChance = value;}
		}
		/// <summary>
		/// Two-level list, in the same nested shape as SkillCardEvolve.addLevel.
		/// </summary>
		private List<List<double>> _fuseLvlChance;
		public List<List<double>> fuse_lvlchance {set{_fuseLvlChance = value;}}
		public List<List<double>> fuseLvlChance {
			get {return _fuseLvlChance;}
			set {_fuseLvlChance = value;}
		}

		/// <summary>
		/// Each key maps to a list of strings.
		/// </summary>
		private Dictionary<string, List<string>> _fuseElements;
		public Dictionary<string, List<string>> fuse_elements {set{_fuseElements = value;}}
		public Dictionary<string, List<string>> fuseElements {
			get {return _fuseElements;}
			set {_fuseElements = value;}
		}

		private ConfigEquipmentGrade _gradeMod;
		public ConfigEquipmentGrade grade_mod {set{_gradeMod = value;}}
		public ConfigEquipmentGrade gradeMod {
			get {return _gradeMod;}
			set {_gradeMod = value;}
		}
	}

	/// <summary>
	/// Four lists of grade data; durability has no snake_case alias because its name is the same
	/// under both spellings.
	/// </summary>
	public class ConfigEquipmentGrade {
		private List<int> _equipLvl;
		public List<int> equip_lvl {set{_equipLvl = value;}}
		public List<int> equipLvl {
			get {return _equipLvl;}
			set {_equipLvl = value;}
		}
		private List<int> _durability;
		public List<int> durability {
			get {return _durability;}
			set {_durability = value;}
		}
		private List<int> _numSlots;
		public List<int> num_slots {set{_numSlots = value;}}
		public List<int> numSlots {
			get {return _numSlots;}
			set {_numSlots = value;}
		} 
		private List<double> _sellPrice;
		public List<double> sell_price {set{_sellPrice = value;}}
		public List<double> sellPrice {
			get {return _sellPrice;}
			set {_sellPrice = value;}
		}
	}

	/// <summary>
	/// Contract settings: two int limits and two int lists.
	/// </summary>
	public class ConfigContract {
		private int _maxOffers;
		public int max_offers {set{_maxOffers = value;}}
		public int maxOffers {
			get {return _maxOffers;}
			set {_maxOffers = value;}
		}
		private int _numPatience;
		public int num_patience {set{_numPatience = value;}}
		public int numPatience {
			get {return _numPatience;}
			set {_numPatience = value;}
		}
		private List<int> _salaryRaise;
		public List<int> salary_raise {set{_salaryRaise = value;}}
		public List<int> salaryRaise {
			get {return _salaryRaise;}
			set {_salaryRaise = value;}
		}
		private List<int> _patienceReduce;
		public List<int> patience_reduce {set{_patienceReduce = value;}}
		public List<int> patienceReduce {
			get {return _patienceReduce;}
			set {_patienceReduce = value;}
		}
	}

	/// <summary>
	/// Public fields, some with snake_case setters that assign through this; start, end, liveend,
	/// motivation and boost have no alias.
	/// </summary>
	public class ConfigPreMatch { 
		public int start;
		public int end;
		public int liveend;
		public List<int> motivation;
		public List<int> boost;
		public int postponeCheck;
		public int postponePrepare;
		public int getterDelayGeneral;
		public int getterDelayPostpone;
		public int postpone_check {set{this.postponeCheck = value;}}
		public int postpone_prepare {set{this.postponePrepare = value;}}
		public int getter_delay_general {set{this.getterDelayGeneral = value;}}
		public int getter_delay_postpone {set{this.getterDelayPostpone = value;}}
	}

	/// <summary>
	/// Club settings with the backing-field pattern. formations has no alias, and defaultFormation
	/// is a separate string that nothing here checks against formations.
	/// </summary>
	public class ConfigProClub {
		private int _maxMembers;
		public int max_members {set{_maxMembers = value;}}
		public int maxMembers {
			get {return _maxMembers;}
			set {_maxMembers = value;}
		}
		private int _numLineup;
		public int num_lineup {set{_numLineup = value;}}
		public int numLineup {
			get {return _numLineup;}
			set {_numLineup = value;}
		}
		private int _timeDismiss;
		public int time_dismiss {set{_timeDismiss = value;}}
		public int timeDismiss {
			get {return _timeDismiss;}
			set {_timeDismiss = value;}
		}
		private int _votingLength;
		public int voting_length {set{_votingLength = value;}}
		public int votingLength {
			get {return _votingLength;}
			set {_votingLength = value;}
		}
		private int _intervalSuggest;
		public int interval_suggest {set{_intervalSuggest = value;}}
		public int intervalSuggest {
			get {return _intervalSuggest;}
			set {_intervalSuggest = value;}
		}
		private int _shirtNameLimit;
		public int shirt_name_limit {set{_shirtNameLimit = value;}}
		public int shirtNameLimit {
			get {return _shirtNameLimit;}
			set {_shirtNameLimit = value;}
		}
		private List<int> _shirtNumbers;
		public List<int> shirt_numbers {set{_shirtNumbers = value;}}
		public List<int> shirtNumbers {
			get {return _shirtNumbers;}
			set {_shirtNumbers = value;}
		}

		private List<string> _formations;
		public List<string> formations {
			get {return _formations;}
			set {_formations = value;}
		} 


		private string _defaultFormation;
		public string default_formation {set{_defaultFormation = value;}}
		public string defaultFormation {
			get {return _defaultFormation;}
			set {_defaultFormation = value;}
		}
	}


	/// <summary>
	/// Every member is a snake_case public field with no camelCase alias, so callers read these
	/// names directly.
	/// </summary>
	public class ConfigSpirit {
		public float reduce_start;
		public float reduce_subs;
		public int matchboost_mod;
		public int matchboost_incr;
		public int min;
		public int max;
		public List<SpiritTiersInfo> tier_list;
		public Dictionary<string, int> incr_list;
		
		/// <summary>
		/// Nested inside ConfigSpirit, so code outside refers to it as
		/// ConfigSpirit.SpiritTiersInfo; each tier pairs an int min with a code.
		/// </summary>
		public class SpiritTiersInfo {
			public int min;
			public string code;
		}
	}

	/// <summary>
	/// Equipment rewards are keyed by string and use the type nested in BaseReward, alongside one
	/// BaseReward for completion.
	/// </summary>
	public class ConfigIntroTutorial {
		public Dictionary<string, BaseReward.EquipmentReward> reqistration_equipments;
		public BaseReward completion_rewards;
	}
	
	/// <summary>
	/// Press conference settings: two ints and two strings, all as public snake_case fields.
	/// </summary>
	public class ConfigPressConference {
		public int interval;
		public int max_characters;
		public string default_model;
		public string prefix_question;
	}

	public class IAPProduct {
		public string sku_id;
		public string image_file;
	}

	/// <summary>
	/// Public camelCase fields with snake_case setters that assign through this.
	/// </summary>
	public class ConfigFameProgress {
		public int maxLvl;
		public List<int> fameTarget;
		
		public int max_lvl {set{this.maxLvl = value;}}
		public List<int> fame_target {set{this.fameTarget = value;}}
	}

	/// <summary>
	/// Holds only the quest list, with a snake_case alias for it.
	/// </summary>
	public class ConfigRoutineQuest {
		private List<RoutineQuestData> _questList;
		public List<RoutineQuestData> quest_list {set{_questList = value;}}
		public List<RoutineQuestData> questList {
			get {return _questList;}
			set {_questList = value;}
		}
	}

	/// <summary>
	/// questid and reward have no alias; the four int values pair a snake_case setter with a
	/// camelCase property.
	/// </summary>
	public class RoutineQuestData {
		private string _questid;
		public string questid {
			get {return _questid;}
			set {_questid = value;}
		}

		private int _baseTarget;
		public int base_target { set{_baseTarget = value;}}
		public int baseTarget{ 
			get {return _baseTarget;}
			set {_baseTarget = value;}
		}
	
		private int _modGen;
		public int mod_gen { set{_modGen = value;}}
		public int modGen{ 
			get {return _modGen;}
			set {_modGen = value;}
		}

		private int _incrTarget;
		public int incr_target { set{_incrTarget = value;}}
		public int incrTarget{ 
			get {return _incrTarget;}
			set {_incrTarget = value;}
		}

		private int _bonusAmount;
		public int bonus_amount { set{_bonusAmount = value;}}
		public int bonusAmount{ 
			get {return _bonusAmount;}
			set {_bonusAmount = value;}
		}

		private BaseReward _reward;
		public BaseReward reward {
			get {return _reward;}
			set {_reward = value;}
		}
	}

}
