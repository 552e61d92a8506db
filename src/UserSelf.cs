/*
 * Extends the base user record with a single shared instance that is built on first request,
 * filled from the login payload and then queried for the player's state. syncAllData must run
 * first, because it captures the system config that most other methods read. Club data is loaded
 * separately through syncSelfClubData once a club ID is known. The queries combine the inherited
 * player fields with config tables and other shared stores for quests, equipment and fixtures.
 * From these they derive regeneration times, experience progress, item lookups, city quest
 * assignments and upcoming matches. A few methods, such as setNewEquipment and getRoutineQuests,
 * also change the inherited collections in place.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;

public class UserSelf : BaseUserSelf {
	/// <summary>
	/// Shared instance handed out by GetInstance; Destroy clears it, so the next GetInstance call
	/// builds a fresh, empty UserSelf.
	/// </summary>
	private static UserSelf Instance;
	/// <summary>
	/// Set only in syncAllData, so any method that reads it before that call gets a null reference.
	/// </summary>
	private BaseSystemConfig systemConfig;

	#region cached data
	// Club
	public BaseClubData clubData;
	#endregion


	#region callback delegates
	// Club
	private ClubDataGetter.GetterCallback mClubDataCallback;
	#endregion

	public UserSelf() {}

	#region Instance
	public static UserSelf GetInstance() {
		if (Instance == null) {
			Instance = new UserSelf();
		}
		return Instance;
	}

	public static void Destroy() {
		Instance = null;
	}
	#endregion

	#region Auth init process
	/// <summary>
	/// Each payload section goes to the inherited syncDataWithJSON under its own key, then the
	/// whole object goes to HomeHubGetter for home base data; the config is captured first so later
	/// queries can use it.
	/// </summary>
	public void syncAllData(JObject userData) {
		systemConfig = SystemConfig.GetInstance().config;

		syncDataWithJSON("chardata" , userData["chardata"]);
		syncDataWithJSON("equipments" , userData["equipments"]);
		syncDataWithJSON("consumables" , userData["consumables"]);
		syncDataWithJSON("cards" , userData["cards"]);
		syncDataWithJSON("achievements" , userData["achievements"]);
		syncDataWithJSON("quests" , userData["quests"]);
		syncDataWithJSON("contract" , userData["contract"]);

		HomeHubGetter.GetInstance().syncHomeBaseData(userData);
	}

	/// <summary>
	/// With no club ID, clubData is left as it was rather than cleared.
	/// </summary>
	public void syncSelfClubData() {
		if (!string.IsNullOrEmpty(clubDetails.clubID)) {
			clubData = ClubDataGetter.GetInstance().getClubDataById(clubDetails.clubID);
		}
	}
	#endregion

	//========================================================================//
	// Status Checking
	//========================================================================//

	public List<string> getUnlockedFeature() {
		List<string> ret = new List<string>();

		// Each entry maps a feature key to a level and a generation, and a feature is returned
		// only when both match exactly. The result is the set of features unlocked at exactly the
		// current level and generation, not every feature unlocked so far.
		foreach (KeyValuePair<string, int[]> kvp in systemConfig.confLockedFeature) {
			if (kvp.Value[0] == level && kvp.Value[1] == generation) {
				ret.Add(kvp.Key);
			}
		}

		return ret;
	}

	public int getEnergyRegenTime(int currTime) {
		// Adds the configured interval to regenEnergy and subtracts the current time; example:
		// regenEnergy 1000, interval 300 and currTime 1200 give 100. The result goes negative once
		// the point is overdue.
		return regenEnergy + systemConfig.confEnergy.regenTime - currTime;
	}

	public int getCondRegenTime(int currTime) {
		// Same arithmetic as the energy timer, using regenCond and the condition interval.
		return regenCond + systemConfig.confCondition.regenTime - currTime;
	}

	public bool isEnergyMax() {
		return energy >= systemConfig.confEnergy.max;
	}

	public bool isCondMax() {
		// Compares against the injury-adjusted cap from getMaxCondition, not the plain config
		// maximum.
		return condition >= getMaxCondition();
	}

	public BasePlaystyle getTotalPlaystyle() {
		BasePlaystyle retValue = new BasePlaystyle();

		// Adds up the playstyles of active slots only, through the + operator of BasePlaystyle;
		// with no active slot the result is a freshly constructed BasePlaystyle.
		foreach (UserCardSlot slot in cardSlots) {
			if (slot.active) {
				retValue += slot.details.playstyle;
			}
		}

		return retValue;
	}

	public int getMaxCondition() {
		// Check whether there's an injury
		if (injury.state > -1) {
			// An injury state above -1 lets the injury type set the cap; a cap of zero or less
			// falls through to the config maximum.
			int maxCond = UtilInjury.GetMaxCondition(injury.type);
			if (maxCond > 0) {
				return maxCond;
			}
		}

		return systemConfig.confCondition.max;
	}

	//=========================================================================
	// Exp
	//=========================================================================
	// get next level required exp
	public int getNextExp(int targetLevel) {
		// Levels past the configured maximum return 0, and the progress methods below test for
		// that 0 to detect the top level.
		int maxLvl = systemConfig.confCharExp.maxLvl;
		if (targetLevel > maxLvl) {
			return 0;
		}
		// expBase is indexed directly by level, so it needs an entry for every level up to maxLvl.
		int baseReqExp = systemConfig.confCharExp.expBase[targetLevel];
		float expMod = (float) getExpMod(generation);
		// Scales by the generation modifier and rounds up; example: base 101 with modifier 1.1
		// gives 111.1, which becomes 112.
		return Mathf.CeilToInt(expMod * baseReqExp);
	}
	/// <summary>
	/// getNextExp(level) serves as the total where the current level began, and getNextExp(level+1)
	/// as the total for the next level. The rate is the share of that span already earned; example:
	/// 200 and 500 with 350 experience give 150 / 300 = 0.5. At the top level the next value is 0
	/// and the rate stays 1.
	/// </summary>
	public float getNextExpRate() {
		int currExp = getNextExp(level);
		int nextExp = getNextExp(level+1);
		float currentRate = 1;
		if (nextExp > 0) {
			currentRate = (float) (experience - currExp) / (nextExp - currExp);
		}
		return currentRate;
	}
	/// <summary>
	/// Shows the same span as text, such as "150 / 300"; at the top level both sides show the
	/// current level's threshold.
	/// </summary>
	public string getNextExpRateString() {
		int currExp = getNextExp(level);
		int nextExp =getNextExp(level+1);
		if (nextExp > 0) {
			return (experience-currExp) + " / " + (nextExp - currExp);
		}
		else {
			return currExp + " / " + currExp;
		}
	}
	/// <summary>
	/// Experience still missing for the next level, or -1 when there is no next level.
	/// </summary>
	public int getNextExpAmmount() {
		int nextExp = getNextExp(level+1);

		if (nextExp == 0) {
			return -1;
		}

		return nextExp - experience;
	}

	//=========================================================================
	// GETTER FUNCTIONS
	//=========================================================================
	public int getCurrAvailableCardSlots() {
		int retCount = 0;
		foreach (UserCardSlot temp in cardSlots) {
			if (temp.available) {
				retCount++;
			}
		}
		return retCount;
	}
	/// <summary>
	/// Linear scans that return the first match or null; the two overloads differ only in whether
	/// the item ID must also match.
	/// </summary>
	public UserCard getCard(string uidx) {
		for (int i = 0; i < cards.Count; i++) {
			if (cards[i].uidx == uidx) {
				return cards[i];
			}
		}
		return null;
	}
	public UserCard getCard(string cardID, string uidx) {
		for (int i = 0; i < cards.Count; i++) {
			if (cards[i].itemID == cardID && cards[i].uidx == uidx) {
				return cards[i];
			}
		}
		return null;
	}
	/// <summary>
	/// Searches active slots only and returns the slot details, not the owned card.
	/// </summary>
	public UserCardSlotsDetail getActiveCard(string cardID, string uidx) {
		for (int i = 0; i < cardSlots.Count; i++) {
			if (cardSlots[i].active && 
			    cardSlots[i].details.itemID == cardID &&
			    cardSlots[i].details.uidx == uidx
			   ) {
				return cardSlots[i].details;
			}
		}
		return null;
	}
	/// <summary>
	/// index is not range-checked, so it must be a valid slot index; an active slot can still yield
	/// null if no owned card has its item ID and uidx.
	/// </summary>
	public UserCard getCardFromActiveCardIndex(int index) {
		if (cardSlots[index].active) {
			return getCard(cardSlots[index].details.itemID, cardSlots[index].details.uidx);
		} else {
			return null;
		}
	}
	public UserEquipment getEquipment(string itemID, string uidx) {
		// The category code is the fourth character of the item ID, mapped through the config. A
		// shorter ID throws on Substring, and an unknown code throws KeyNotFoundException from the
		// dictionary indexer.
		string catCode = itemID.Substring(3,1);
		string category = systemConfig.equipCategories[catCode];

		if (!equipments.ContainsKey(category)) return null;

		for (int i = 0; i < equipments[category].Count; i++) {
			if (
				equipments[category][i].itemID == itemID &&
				equipments[category][i].uidx == uidx
			) {
				return equipments[category][i];
			}
		}

		return null;
	}
	public UserConsumable getConsumable(string itemID) {
		for (int i = 0; i < consumables.Count; i++) {
			if (consumables[i].itemID == itemID) {
				return consumables[i];
			}
		}
		return null;
	}
	public UserToken getToken(string itemID) {
		for (int i = 0; i < tokens.Count; i++) {
			if (tokens[i].itemID == itemID) {
				return tokens[i];
			}
		}
		return null;
	}
	public int getTokenAmount(string itemID) {
		int amount = tokens.Count;
		if (amount == 0) {
			return 0;
		}
		for (int i = 0; i < amount; i++) {
			if (tokens[i].itemID == itemID) {
				return tokens[i].qty;
			}
		}
		return 0;
	}
	
	/// <summary>
	/// Here the category comes from the system equipment record, not from the item ID, and an
	/// unknown item is ignored. getEquipment finds the item only if both sources give the same
	/// category. A category's list is created on first use.
	/// </summary>
	public void addEquipment(BaseUserSelf.UserEquipment newEquipment) {
		BaseSystemEquipment equipData = SystemEquipment.GetInstance().getEquipmentById(newEquipment.itemID);
		if (equipData == null) return;
		string category = equipData.category;

		if (!equipments.ContainsKey(category)) {
			equipments[category] = new List<BaseUserSelf.UserEquipment>();
		}

		equipments[category].Add(newEquipment);
	}
	
	/// <summary>
	/// Replaces the owned copy that has the same itemID and uidx, or removes it when durability is
	/// zero or below. The change is then mirrored into the equipped item of that category. Nothing
	/// happens when no owned copy matches.
	/// </summary>
	public void setNewEquipment(BaseUserSelf.UserEquipment newEquipment) {
		bool done = false;

		foreach (KeyValuePair<string, List<UserEquipment>> equipType in equipments) {
			for (int i = 0; i < equipType.Value.Count; i++) {
				if (
					equipType.Value[i].itemID == newEquipment.itemID &&
					equipType.Value[i].uidx == newEquipment.uidx
				) {
					bool deleted = false;

					if (newEquipment.durability <= 0) {
						// Only the list is changed, not the dictionary being enumerated, and both
						// loops stop right after, so enumeration never resumes over the altered
						// list.
						equipments[equipType.Key].RemoveAt(i);
						deleted = true;
					}
					else {
						equipments[equipType.Key][i] = newEquipment;
					}

					done = true;

					//=============================================//
					// get the matching equipment from equip match
					UserSelf userSelf = UserSelf.GetInstance();
					string catCode = newEquipment.itemID.Substring(3,1);
					string category = systemConfig.equipCategories[catCode];

					// Only an equipped item with the same uidx is touched. A destroyed one is
					// cleared; otherwise only its used slots and total stats are copied over.
					// recPos is recomputed in both cases.
					if (userSelf.equipEquipments[category] != null &&
						userSelf.equipEquipments[category].uidx.Equals(newEquipment.uidx)
					   ) {
						if (deleted) {
							userSelf.equipEquipments[category] = null;
							userSelf.recPos = userSelf.getRecPos();
						}
						else {
							userSelf.equipEquipments[category].numUsedSlot = newEquipment.numUsedSlot;
							userSelf.equipEquipments[category].totalStats = newEquipment.totalStats;
							userSelf.recPos = userSelf.getRecPos();
						}
					}
					//=============================================//

					break;
				}
			}

			if (done) break;
		}
	}

	public void syncCityProgress(string cityID, QuestCity cityProgress) {
		// Overwrites any progress already stored for the city.
		progress[cityID] = cityProgress;
	}

	/// <summary>
	/// An empty list, or one with no progress at all, counts as not started. Not started is checked
	/// before completed, so conditions whose targets are all zero still report 0.
	/// </summary>
	public int getQuestState(List<QuestCondition> conditions) {
		bool isCompleted = true;
		bool isNotStarted = true;
		foreach (QuestCondition condition in conditions) {
			if (condition.current > 0) {
				isNotStarted = false;
			}

			if (condition.current < condition.target) {
				isCompleted = false;
			}
		}

		if (isNotStarted) {
			// not started
			return 0;
		}
		else if (isCompleted) {
			// unclaimed
			return 2;
		}
		else {
			// ongoing
			return 1;
		}
	}
	
	/// <summary>
	/// Looks only in the current city; a quest that is not active there reports 0, the same as not
	/// started.
	/// </summary>
	public int getQuestState(string questId) {
		if (progress.ContainsKey(currCityID)) {
			foreach (QuestActive questActive in progress[currCityID].active) {
				if (questActive.questID.Equals(questId)) {
					return getQuestState(questActive.conditions);
				}
			}
		}
		return 0;
	}
	
	/// <summary>
	/// For an active quest, the stored list itself is returned, so changes made through it alter
	/// the player's progress. Otherwise a fresh list is built from the system quest data, with zero
	/// progress and the configured targets.
	/// </summary>
	public List<QuestCondition> getQuestProgress(string questId) {
		if (progress.ContainsKey(currCityID)) {
			foreach (QuestActive questActive in progress[currCityID].active) {
				if (questActive.questID.Equals(questId)) {
					return questActive.conditions;
				}
			}
		}
		
		// return default
		var conditions = new List<QuestCondition>();
		foreach (BaseSystemQuestData.QuestCondition c in SystemQuest.GetInstance().getSystemQuestDataById(questId).conditions) {
			QuestCondition condition = new QuestCondition();
			condition.current = 0;
			condition.target = c.target;
			conditions.Add(condition);
		}
		return conditions;
	}
	
	public float getQuestCompletion(string questId) {
		return getQuestCompletion(getQuestProgress(questId));
	}
	
	/// <summary>
	/// Sums progress and targets across conditions, so larger targets weigh more; example: 2 of 4
	/// and 3 of 6 give 5 / 10 = 0.5. With no conditions, 0 / 0 in float gives NaN.
	/// </summary>
	public float getQuestCompletion(List<QuestCondition> conditions) {
		float currVal = 0;
		float currTarget = 0;
		foreach (QuestCondition c in conditions) {
			currVal += c.current;
			currTarget += c.target;
		}
		
		return currVal / currTarget;
	}

	/// <summary>
	/// Maps each of the spots A to G to a quest, filling spots from the city's active quests first.
	/// Each empty spot then gets the linear quest after the one last recorded. Once the linear
	/// chain is exhausted it gets the next side quest, wrapping back to the first. A spot with
	/// neither maps to null. Without stored progress, every spot starts from an empty QuestSpot.
	/// </summary>
	public Dictionary<string, QuestActive> getUserQuestData() {
		BaseSystemQuestCityData cityData = SystemQuest.GetInstance().getSystemQuestCityDataById(currCityID);
		
		Dictionary<string, QuestActive> currSpotsData = new Dictionary<string, QuestActive>();
		string[] spots = new string[]{"A","B","C","D","E","F","G"};
		Dictionary<string, QuestSpot> userSpotsData;
		if (progress.ContainsKey(currCityID)) {
			QuestCity cityProgress = progress[currCityID];
			foreach (QuestActive questData in cityProgress.active) {
				currSpotsData[questData.spot] = questData;
			}
			userSpotsData = cityProgress.spotsData;
		}
		else {
			userSpotsData = new Dictionary<string, QuestSpot>();
			foreach (string spot in spots) {
				userSpotsData[spot] = new QuestSpot();
			}
		}
		
		foreach (string spot in spots) {
			if (!currSpotsData.ContainsKey(spot)) {
				string questId = string.Empty;
				bool isLinear = true;
				
				List<string> linearSpot = cityData.spotsData[spot].linear;
				// IndexOf gives -1 when nothing is recorded, so the index becomes 0 and the first
				// linear quest is picked. Example: with three linear quests and the second
				// recorded, index 2 picks the third; with the third recorded, index 3 equals Count
				// and the side list is used.
				int linearIndex = linearSpot.IndexOf(userSpotsData[spot].linear) + 1;
				
				if (linearIndex != linearSpot.Count) {
					questId = linearSpot[linearIndex];
				}
				else {
					// get other quest
					List<string> sideSpot = cityData.spotsData[spot].side;
					if (sideSpot.Count > 0) {
						int sideIndex = sideSpot.IndexOf(userSpotsData[spot].side) + 1;
						if (sideIndex >= sideSpot.Count) {
							sideIndex = 0;
						}
						isLinear = false;
						questId = sideSpot[sideIndex];
					}
				}
				
				QuestActive questData = null;
				if (!string.IsNullOrEmpty(questId)) {
					BaseSystemQuestData systemQuestData = SystemQuest.GetInstance().getSystemQuestDataById(questId);
					
					questData = new QuestActive();
					questData.questID = questId;
					questData.type = (isLinear) ? "linear" : "side";
					questData.spot = spot;
					questData.conditions = new List<BaseUserSelf.QuestCondition>();
					foreach (BaseSystemQuestData.QuestCondition c in systemQuestData.conditions) {
						BaseUserSelf.QuestCondition condition = new BaseUserSelf.QuestCondition();
						condition.current = 0;
						condition.target = c.target;
						questData.conditions.Add(condition);
					}
				}
				
				// Generated entries exist only in the returned map and are not written back into
				// progress.
				currSpotsData[spot] = questData;
			}
		}
		
		return currSpotsData;
	}
	
	/// <summary>
	/// Each spot's finished linear quests are the recorded quest's position plus one, and the sum
	/// is divided by the city's total linear quests. Example: 14 linear quests, with positions 1
	/// and 0 recorded in two spots and none elsewhere, give (2 + 1) / 14, about 0.21. A city
	/// without progress reports 0.
	/// </summary>
	public float getQuestCityCompletion(string cityID) {
		if (progress.ContainsKey(cityID)) {
			string[] spots = new string[]{"A","B","C","D","E","F","G"};
			int totalQuestNum = 0;
			int completedQuestNum = 0;
			
			BaseSystemQuestCityData cityData = SystemQuest.GetInstance().getSystemQuestCityDataById(cityID);
			
			foreach (string spot in spots) {
				List<string> linearSpot = cityData.spotsData[spot].linear;
				
				int linearIndex = linearSpot.IndexOf(progress[cityID].spotsData[spot].linear);
				totalQuestNum += linearSpot.Count;
				completedQuestNum += linearIndex + 1;
			}
			
			return (float) completedQuestNum / (float) totalQuestNum;
		}
		return 0;
	}
	
	/// <summary>
	/// Counts active quests in the current city whose conditions have all reached their targets.
	/// </summary>
	public int getQuestCityUnclaimed() {
		int result = 0;
		if (progress.ContainsKey(currCityID)) {
			foreach (QuestActive repData in progress[currCityID].active) {
				if (getQuestState(repData.conditions) == 2) {
					result++;
				}
			}
		}
		return result;
	}
	
	/* dirty tagging of quest */
	public int getQuestCityNew() {
		// Counts displayed quests, including those getUserQuestData just generated, that are
		// started or open at the player's level and not yet marked viewed in UserPersistence.
		int result = 0;
		
		foreach (KeyValuePair<string, QuestActive> questData in getUserQuestData()) {
			QuestActive repData = questData.Value;
			if (repData != null) {
				string questId = repData.questID;
				int state = getQuestState(repData.conditions);
				int requiredLevel = SystemQuest.GetInstance().getSystemQuestDataById(questId).minLevel;
				if (state != 0 || level >= requiredLevel) {
					if (!UserPersistence.GetInstance().quest.isQuestViewed(questId)) {
						result++;
					}
				}
			}
		}
		
		return result;
	}
	
	/// <summary>
	/// Returns the stored list itself when the city has progress, otherwise a new empty list.
	/// </summary>
	public List<QuestActive> getOngoingQuestData() {
		if (progress.ContainsKey(currCityID)) {
			return progress[currCityID].active;
		}
		else {
			return new List<QuestActive>();
		}
	}

	public bool isAnyQuestCompleted() {
		if (progress.ContainsKey(currCityID)) {
			foreach (QuestActive questActive in progress[currCityID].active) {
				if (getQuestState(questActive.conditions).Equals(2)) {
					return true;
				}
			}
		}

		return false;
	}

	public bool isAnySidejobCompleted() {
		int currTime = UtilTime.GetCurrentTimestamp();

		foreach (QuestActiveJob job in activejobs) {
			// A job counts as done once its complete timestamp is strictly before now.
			if (job.complete < currTime) {
				return true;
			}
		}

		return false;
	}

	public bool isAnyRoutineCompleted() {
		foreach (KeyValuePair<string, QuestRoutine> tempRoutine in routinequests) {
			// Only unclaimed routines whose progress reached their target count.
			if (!tempRoutine.Value.claimed) {
				if (tempRoutine.Value.current >= tempRoutine.Value.target) {
					return true;
				}
			}
		}
		return false;
	}
	
	public Dictionary<string, QuestRoutine> getRoutineQuests() {
		// Reads the config from SystemConfig directly, not from the field set in syncAllData.
		BaseSystemConfig.ConfigRoutineQuest confRoutineQuest = SystemConfig.GetInstance().config.confRoutineQuests;

		// The fill runs only when the counts differ, adding a zeroed entry for each configured
		// quest the player lacks; the inherited dictionary is changed in place and returned.
		if (routinequests.Count != confRoutineQuest.questList.Count) {
			foreach (BaseSystemConfig.RoutineQuestData routineQuestData in confRoutineQuest.questList) {
				if (!routinequests.ContainsKey(routineQuestData.questid)) {
					// The target grows with generation in steps of modGen. Example: baseTarget 10,
					// incrTarget 5, modGen 3 and generation 7 give ceil(2.33) - 1 = 2 and a target
					// of 20. A modGen of 0 or less keeps the base target.
					int multiplier = (routineQuestData.modGen > 0) ? (int) Mathf.Ceil((float) generation/routineQuestData.modGen) - 1 : 0;
					int target = routineQuestData.baseTarget + (multiplier * routineQuestData.incrTarget);

					QuestRoutine retVal = new QuestRoutine();
					retVal.current = 0;
					retVal.target = target;
					retVal.claimed = false;
					retVal.stamp = 0;

					routinequests[routineQuestData.questid] = retVal;
				}
			}
		}
		
		return routinequests;
	}
	
	public bool isRoutineCompleted(string questid) {
		// Unlike isAnyRoutineCompleted, this ignores the claimed flag.
		return (routinequests.ContainsKey(questid)) && (routinequests[questid].current >= routinequests[questid].target);
	}

	public UserNegotiation getNegotiation(string clubID) {
		for (int i = 0; i < negotiations.Count; i++) {
			if (negotiations[i].clubID == clubID) {
				return negotiations[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Comparison for List.Sort that orders fixtures by ascending start timestamp.
	/// </summary>
	private static int SortMatchByTime(BaseCompetitionData.ClubFixturesData a, BaseCompetitionData.ClubFixturesData b) {
		return a.timestamp.CompareTo(b.timestamp);
	}

	#region Cup Contest Calculation
	
	
	//
	// Get next match AFTER total match end!
	// If match ongoing then it will count ongoing match too
	// But if already over it will find even after this match!
	//
	public BaseCompetitionData.ClubFixturesData getNextMatch() {
		if (string.IsNullOrEmpty(clubDetails.clubID)) {
			return null;
		}		

		ClubFixtureGetter fixtureGetter = ClubFixtureGetter.GetInstance();
		List<BaseCompetitionData.ClubFixturesData> clubFixtures = fixtureGetter.getFixtures();

		// if no fixtures
		if (clubFixtures == null || clubFixtures.Count == 0) {
			return null;
		}

		int timeStamp = UtilTime.GetCurrentTimestamp();
		int matchEnd = systemConfig.confPreMatch.liveend;

		// Sorted ascending, so the first fixture that qualifies is the earliest one.
		clubFixtures.Sort(SortMatchByTime);

		for (int i = 0; i < clubFixtures.Count; i++) {
			// A fixture qualifies until liveend after its start; example: a start of 1000 with
			// liveend 7200 still qualifies at 8000 but not at 8200.
			if (timeStamp < (clubFixtures[i].timestamp + matchEnd)) {
				return clubFixtures[i];
			}
		}

		return null;
	}

	//
	// This one get non-expired match after "timestamp".
	// So it will find important competition even if currently other competition on going
	//
	public BaseCompetitionData.ClubFixturesData getNextMatchNonActive() {
		if (string.IsNullOrEmpty(clubDetails.clubID)) {
			return null;
		}		

		ClubFixtureGetter fixtureGetter = ClubFixtureGetter.GetInstance();
		List<BaseCompetitionData.ClubFixturesData> clubFixtures = fixtureGetter.getFixtures();

		// if no fixtures
		if (clubFixtures == null || clubFixtures.Count == 0) {
			return null;
		}

		int timeStamp = UtilTime.GetCurrentTimestamp();

		clubFixtures.Sort(SortMatchByTime);

		for (int i = 0; i < clubFixtures.Count; i++) {
			// No end window here: only fixtures that have not started yet qualify.
			if (timeStamp < clubFixtures[i].timestamp) {
				return clubFixtures[i];
			}
		}

		return null;
	}

	#endregion

	/// <summary>
	/// Reads clubData, so syncSelfClubData must have loaded it; returns true when the player's
	/// userID appears among the club's prematch entries.
	/// </summary>
	public bool isTeamup() {
		foreach (BaseClubData.ClubPreMatch perticipant in clubData.prematch) {
			if (perticipant.userID.Equals(userID)) {
				return true;
			} 
		}
		return false;
	}
}
