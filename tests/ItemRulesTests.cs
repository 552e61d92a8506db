/*
 * Checks card, slot and equipment rules against a small config and a hand-built UserSelf, with no
 * server. Every refused action must answer error #1002 and leave cash, gold, cards and durability
 * as they were.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Xunit;

[Collection("Game")]
public class ItemRulesTests
{
	const string Config = @"{
		'equipCategories': { 'H': 'head', 'T': 'shirt' },
		'confSkillCards': {
			'starting_slots': 2, 'max_slots': 4, 'cost_unlockslot': [10, 20],
			'max_level': [0, 5, 10], 'exp_rate': [0, 0, 20, 50, 90, 140, 200], 'sell_price': [0, 50, 100],
			'evolve': { 'cost': [0, 0, 100], 'base_percent': [0, 0, 0.5, 0.4], 'add_rank': [0, 0.1, 0.15],
				'add_level': [[1, 5, 0.0], [6, 10, 0.05], [1, 25, 1.0]] }
		},
		'confEquipments': { 'cost_repair': 5 }
	}";

	UserSelf User { get { return UserSelf.GetInstance(); } }

	public ItemRulesTests()
	{
		UtilGeneral.DestroyInstance();
		// Each test reloads the config below into SystemConfig after clearing the singletons.
		SystemConfig.GetInstance().syncSystemConfigWithJSON(JObject.Parse(Config));
	}

	static BaseUserSelf.UserCard Card(string uidx, int rank, int level)
	{
		return new BaseUserSelf.UserCard { itemID = "CRD001", uidx = uidx, rank = rank, level = level };
	}

	/// <summary>
	/// Rank 1 caps at level 5 by max_level, so level 5 needs nothing. Rank 2 at level 6 runs past
	/// the end of the seven-entry exp_rate table. Level 3 with 30 exp expects 60, which is 90 from
	/// the table less 30.
	/// </summary>
	[Theory]
	[InlineData(1, 3, 30, 60)]
	[InlineData(1, 5, 0, 0)]
	[InlineData(2, 6, 0, 0)]
	public void Card_ExpToNextLevelStopsAtMaxLevelAndTableEnd(int rank, int level, int exp, int expected)
	{
		Assert.Equal(expected, SkillCardAction.GetInstance().getExpToNextLevel(rank, level, exp));
	}

	[Fact]
	public void Card_EvolveChanceAddsRankAndFirstMatchingLevelBonusOfEachMaterial()
	{
		List<BaseUserSelf.UserCard> materials = new List<BaseUserSelf.UserCard> { Card("m1", 1, 7), Card("m2", 2, 3) };

		// m1 adds 0.1 for rank 1 and 0.05 from the 6 to 10 level row. m2 adds 0.15 for rank 2 and
		// 0.0, because its level 3 first matches the 1 to 5 row, ahead of the 1 to 25 row. The
		// base is 0.4.
		Assert.Equal(0.4f + 0.1f + 0.05f + 0.15f, SkillCardAction.GetInstance().getEvolveChance(Card("c", 2, 5), materials), 5);
	}

	/// <summary>
	/// With two starting slots, unlocking past 2 or 3 available slots costs 10 or 20; at 1 slot and
	/// at max_slots 4 the cost is 0.
	/// </summary>
	[Theory]
	[InlineData(1, 0)]
	[InlineData(2, 10)]
	[InlineData(3, 20)]
	[InlineData(4, 0)]
	public void Card_UnlockSlotCostStartsAfterTheStartingSlots(int availableSlots, int expected)
	{
		Assert.Equal(expected, SystemConfig.GetInstance().config.confSkillCards.getUnlockSlotCost(availableSlots));
	}

	[Fact]
	public void Card_SellingAListWithACardNotOwnedPaysNothing()
	{
		User.cash = 0;
		User.cards = new List<BaseUserSelf.UserCard> { Card("a", 1, 1), Card("b", 2, 1) };

		JObject result = SkillCardAction.GetInstance().sellCards(new List<BaseUserSelf.UserCard> { Card("a", 1, 1), Card("x", 2, 1) });

		Assert.Equal("#1002", (string)result["error"]);
		Assert.Equal(0, User.cash);
		Assert.Equal(2, User.cards.Count);
	}

	[Fact]
	public void Card_UseRefusedForWantOfASlotLeavesTheCardOffCooldown()
	{
		BaseUserSelf.UserCard card = Card("a", 1, 1);
		card.cooldown = 5;
		User.cards = new List<BaseUserSelf.UserCard> { card };
		User.maxCardQty = 10;
		User.cardSlots = new List<BaseUser.UserCardSlot> { new BaseUser.UserCardSlot { available = false, active = true } };

		// The only slot is unavailable, so the use is refused and the card's cooldown of 5 must
		// not reach availTime.
		Assert.Equal("#1002", (string)SkillCardAction.GetInstance().useSkillCard(card.itemID, card.uidx)["error"]);
		Assert.Equal(0, card.availTime);
	}

	[Fact]
	public void Card_ExpiredSlotIsFilledByTheNextActiveCard()
	{
		User.cardSlots = new List<BaseUser.UserCardSlot> { ActiveSlot("old", 100), ActiveSlot("kept", 300), BaseUser.GetDefaultCardSlotData(true) };

		// At time 200 the first slot's activeTime 100 has passed, so the second slot's card moves
		// up and the second slot empties.
		User.checkCardSlots(200);

		Assert.True(User.cardSlots[0].active);
		Assert.Equal("kept", User.cardSlots[0].details.uidx);
		Assert.False(User.cardSlots[1].active);
	}

	static BaseUser.UserCardSlot ActiveSlot(string uidx, int activeTime)
	{
		return new BaseUser.UserCardSlot { available = true, active = true, details = new BaseUser.UserCardSlotsDetail { uidx = uidx, activeTime = activeTime, effStats = new BaseStats() } };
	}

	[Fact]
	public void Equipment_RepairIsRefusedWhenGoldIsShortOfTheFullRepairCost()
	{
		BaseUserSelf.UserEquipment helmet = new BaseUserSelf.UserEquipment { itemID = "EQPH01", uidx = "e1", maxDurr = 100, durability = 70 };
		User.equipments = new Dictionary<string, List<BaseUserSelf.UserEquipment>> { { "head", new List<BaseUserSelf.UserEquipment> { helmet } } };
		User.gold = 149;

		// 30 missing durability at cost_repair 5 comes to 150, one more than the 149 gold.
		Assert.Equal(150, EquipmentAction.GetInstance().getRepairCost(helmet));
		Assert.Equal("#1002", (string)EquipmentAction.GetInstance().repairEquipment("EQPH01", "e1")["error"]);
		Assert.Equal(70, helmet.durability);
		Assert.Equal(149, User.gold);
	}
}
