/*
 * Runs skill-card actions for the local user against shared singleton state: the user's card list
 * and card slots, plus the skill-card section of the system config. Actions that change state
 * (using, selling, expanding capacity, unlocking slots) edit the local user first, then tell
 * CardRequestHandler. They return a JObject whose "error" code is "#0" on success. The getter
 * methods only read config tables indexed by card rank or level, and never change the user.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class SkillCardAction {

	/// <summary>
	/// Created lazily by GetInstance; Destroy clears it so the next GetInstance builds a new one.
	/// </summary>
	static SkillCardAction Instance;

	BaseSystemConfig systemConfig;
	UserSelf user;

	/// <summary>
	/// The config and the user are read once here, so after those singletons are replaced, Destroy
	/// must run before this class sees the new ones.
	/// </summary>
	public SkillCardAction()
	{
		this.systemConfig = SystemConfig.GetInstance().config;
		this.user = UserSelf.GetInstance();
	}

	public static SkillCardAction GetInstance()
	{
	        if (Instance == null)
	            Instance = new SkillCardAction();
	        return Instance;
	}

	public static void Destroy() 
	{
	        Instance = null;
	}

	public JObject useSkillCard(string cardID, string uidx)
	{
		JObject ret = new JObject();

		int current = UtilTime.GetCurrentTimestamp();

		// check error
		int cardListSize = user.cards.Count;
		// Only a card count strictly above maxCardQty is rejected; being exactly at capacity is
		// allowed.
		if (cardListSize > user.maxCardQty) {
			ret["error"] = "#7012";
			return ret;
		}

		// check if it's valid
		BaseUserSelf.UserCard target = null;
		int i;
		for (i=0; i<cardListSize; i++) {
			BaseUserSelf.UserCard tempCard = user.cards[i];
			// The first card with a matching itemID and uidx whose cooldown has ended is taken.
			// Its cooldown starts after the slot check below: cooldown is in minutes, so cooldown 5
			// gives availTime = current + 300 seconds.
			if (tempCard.itemID == cardID && tempCard.uidx == uidx && tempCard.availTime <= current) {
				target = user.cards[i];
				break;
			}
		}
		if (target == null) {
			ret["error"] = "#1002";
			return ret;
		}

		int slotCount = user.cardSlots.Count;
		int availCount = 0;
		int usedCount = 0;
		for (i=0; i<slotCount; i++) {
			if (user.cardSlots[i].available)
				availCount ++;
			if (user.cardSlots[i].active)
				usedCount ++;
		}
		
		// Counts every slot in the list, so active slots that are not marked available can make
		// usedCount exceed availCount.
		if (usedCount > availCount) {
			ret["error"] = "#1002";
			return ret;
		} 

		target.availTime = current + target.cooldown*60;
		
		BaseUser.UserCardSlot slot = new BaseUser.UserCardSlot();
		slot.available = true;
		slot.active = true;
		slot.details = new BaseUser.UserCardSlotsDetail();
		slot.details.itemID = cardID;
		slot.details.uidx = uidx;
		slot.details.name = target.name;
		slot.details.effStats = new BaseStats(target.totalStats);
		slot.details.playstyle = new BasePlaystyle(target.playstyle);

		slot.details.activeTime = current + target.duration*60;

		int finalIndex = -1;
		// Active slots are assumed to sit at the front of the list. If some are free, the new slot
		// fills index usedCount. If all are full, slot 0 is dropped and the others shift left.
		// Example: with 3 available and 3 active, slot 0 is removed, the new slot goes in at index
		// 2, and 2 is returned.
		if (usedCount < availCount) {
			user.cardSlots[usedCount] = slot;
			finalIndex = usedCount;
		} else {
			user.cardSlots.RemoveAt(0);
			user.cardSlots.Insert(usedCount-1, slot);
			finalIndex = usedCount-1;
		}
		
		// Recomputed after the slot list changes, so it reflects the new active card.
		user.recPos = user.getRecPos();

		// spirit
		user.modifySpirit(user.getSpiritIncrAmount("card.useskillcard"));

		// cardSlots
		CardRequestHandler.UseSkillCard(cardID, uidx, target.level, target.rank);

		// JObject ret
		ret["slot"] = finalIndex;
		ret["error"] = "#0";

		return ret;
	}

	public JObject sellCards(List<BaseUserSelf.UserCard> cards)
	{
		JObject ret = new JObject();

		BaseSystemConfig.ConfigSkillCard confSkillCards = systemConfig.confSkillCards;
		List<int> sellPrice = confSkillCards.sellPrice;

		if (cards == null || cards.Count == 0) {
			ret["error"] = "#1001";
			return ret;
		}
		
		foreach (BaseUserSelf.UserCard target in cards) {
			if (user.getCard(target.itemID, target.uidx) == null) {
				ret["error"] = "#1002";
				return ret;
			}
		}

		int totalGold = 0;
		foreach (BaseUserSelf.UserCard target in cards) {
			// takeCard removes each card as it goes; every card was found in the check above.
			BaseUserSelf.UserCard card = user.takeCard(target.itemID, target.uidx);
			if (card == null) {
				ret["error"] = "#1002";
				return ret;
			}
			int rank = card.rank;
			// The sell price depends only on rank, which is used as the index into sellPrice.
			totalGold += sellPrice[rank];
		}

		// gold
		user.modifyCash(totalGold);

		// cards
		CardRequestHandler.SellCards(cards); 

		ret["error"] = "#0";
		
		return ret;
	}

	public JObject expandMaxCardQty()
	{
		JObject ret = new JObject();
		
		BaseSystemConfig.ConfigSkillCard confSkillCards = systemConfig.confSkillCards;

		int inc = confSkillCards.maxQtyInc;
		int cost = confSkillCards.costQtyInc;

		// user
		user.maxCardQty += inc;
		// No balance check is made here, and capacity grows before the gold is deducted.
		user.modifyGold(-cost);

		// callback
		CardRequestHandler.ExpandMaxCardQty();
		
		ret["error"] = "#0";

		return ret;
	}

	/// <summary>
	/// The caller supplies both the slot index, which must be in range, and the cost. Nothing here
	/// checks that the slot is still locked.
	/// </summary>
	public JObject unlockCardSlot(int unlockedIdx, int costUnlock)
	{
		JObject ret = new JObject();

		user.cardSlots[unlockedIdx].available = true;
		user.modifyGold(-costUnlock);

		CardRequestHandler.UnlockCardSlot();

		ret["error"] = "#0";

		return ret;
	}

	public int getSellPrice(BaseUserSelf.UserCard card)
	{
		List<BaseUserSelf.UserCard> cards = new List<BaseUserSelf.UserCard>();
		cards.Add(card);
		return getSellPrice (cards);
	}

	/// <summary>
	/// Uses the same rank-indexed formula as sellCards, but leaves the inventory untouched, so it
	/// can preview a sale.
	/// </summary>
	public int getSellPrice(List<BaseUserSelf.UserCard> cards)
	{
		BaseSystemConfig.ConfigSkillCard confSkillCards = systemConfig.confSkillCards;
		List<int> sellPrice = confSkillCards.sellPrice;
		
		int totalGold = 0;
		foreach (BaseUserSelf.UserCard target in cards)  {
			int rank = target.rank;
			totalGold += sellPrice[rank];
		}
		
		return totalGold;
	}

	public int getMaxCardLevel(int rank)
	{
		BaseSystemConfig.ConfigSkillCard confSkillCards = systemConfig.confSkillCards;

		return confSkillCards.maxLevel[rank];
	}
	
	public int getMaterialExp(List<BaseUserSelf.UserCard> materials)
	{
		BaseSystemConfig.ConfigSkillCard confSkillCards = systemConfig.confSkillCards;

		int expExtra = 0;
		
		if (materials == null)
			return 0;
		
		for (int i = 0 ; i < materials.Count ; ++i)
		{
			// Each material is looked up again in the user's own cards by itemID and uidx.
			// Example: addexpRank[1]=10, level 4 and addexpLevel 2 give 16 exp.
			BaseUserSelf.UserCard card = user.getCard(materials[i].itemID, materials[i].uidx);

			int materialExp = confSkillCards.addexpRank[card.rank] + card.level + confSkillCards.addexpLevel;

			expExtra += materialExp;
		}
		
		return expExtra;
	}
	
	public float getMaterialRate(List<BaseUserSelf.UserCard> materials)
	{
		BaseSystemConfig.ConfigSkillCard confSkillCards = systemConfig.confSkillCards;

		float materialRate = 0;
		
		if (materials == null)
			return 0;
		
		for (int i = 0 ; i < materials.Count ; ++i)
		{

			BaseUserSelf.UserCard card = materials[i];
			double value = confSkillCards.evolve.addRank[card.rank];
			
			// Each addLevel row is [minLevel, maxLevel, bonus], both ends inclusive. Only the
			// first matching row counts: a level 5 card matching [1,10,0.5] adds 0.5.
			foreach (List<double> item in confSkillCards.evolve.addLevel) {
				if (card.level >= (int)item[0] && card.level <= (int)item[1]) {
					value += item[2];
					break;
				}
			}

			materialRate += (float)value;
		}
		
		return materialRate;
	}
	
	public float getEvolveChance(BaseUserSelf.UserCard card, List<BaseUserSelf.UserCard> materials)
	{
		BaseSystemConfig.ConfigSkillCard confSkillCards = systemConfig.confSkillCards;

		// Indexed at rank + 1, the rank the card would evolve into, and added to the summed
		// material bonuses.
		float baseRate = (float)confSkillCards.evolve.basePercent[card.rank + 1];
		return baseRate + getMaterialRate(materials);
	}

	public int getExpRate(int level)
	{
		BaseSystemConfig.ConfigSkillCard confSkillCards = systemConfig.confSkillCards;

		return (level < confSkillCards.expRate.Count) ? confSkillCards.expRate[level] : 0;
	}

	public int getExpToNextLevel(int rank, int level, int exp)
	{
		BaseSystemConfig.ConfigSkillCard confSkillCards = systemConfig.confSkillCards;

		int maxLevel = getMaxCardLevel(rank);
		// Returns 0 at the rank's max level or when the table has no entry for level + 1.
		// Otherwise expRate[level+1] - exp: expRate[4]=100, level 3 and exp 70 give 30.
		if (confSkillCards.expRate.Count <= level+1 || level == maxLevel)
			return 0;

		int expRate = getExpRate(level + 1);
		int diff = expRate - exp;
		
		return diff;
	}
	
	public int getExpToNextLevel(BaseUserSelf.UserCard card)
	{
		return getExpToNextLevel(card.rank, card.level, card.experience);
	}

	public int getEvolveCost(BaseUserSelf.UserCard card)
	{
		BaseSystemConfig.ConfigSkillCard confSkillCards = systemConfig.confSkillCards;

		// Cost is indexed by the target rank; 0 means the table has no next rank.
		if (confSkillCards.evolve.cost.Count <= card.rank + 1)
			return 0;
		return confSkillCards.evolve.cost[card.rank + 1];
	}

	public List<string> getPlaystyleSpriteName(BasePlaystyle playstyle)
	{
		return getPlaystyleSpriteName(playstyle, true);
	}

	public List<string> getPlaystyleSpriteName(BasePlaystyle playstyle, bool skipDefault)
	{
		string[] title = BasePlaystyle.PlaystyleString;
		string[][] options = BasePlaystyle.PlaystyleOption;
		int[] indicies = playstyle.getCurrentPlaystyleIndex();
		
		List<string> list = new List<string>();
		
		// Covers six playstyle categories. When skipDefault is set, a category whose value is 0 is
		// left out, and each remaining one yields "general_ps_{key}_{option}".
		for (int i=0; i<6; i++) {
			int option = indicies[i];
			string key = title[i];
			
			if (skipDefault && playstyle[key] == 0)
				continue;
			
			string optionString = options[i][option];
			string result = string.Format("general_ps_{0}_{1}", key, optionString);
			list.Add (result);
		}
		
		return list;
	}
}
