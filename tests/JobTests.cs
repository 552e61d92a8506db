using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class JobTests : IDisposable
{
	readonly GameTestHost host = new GameTestHost();
	UserSelf User { get { return UserSelf.GetInstance(); } }

	public void Dispose() { host.Dispose(); }

	JObject Stored { get { return (JObject)host.Server.Store.UserById(User.userID)["chardata"]; } }

	void HeldBeforeAndAfterReload(Action check)
	{
		// Passing again after LoadUserData shows the server kept the change, not only the local
		// copy.
		check();
		host.LoadUserData();
		check();
	}

	[Fact]
	public void Match_PlayedFixtureLoadsWithItsResult()
	{
		int synced = -1;
		ClubFixtureGetter.GetInstance().getClubFixtures(User.clubDetails.clubID, t => synced = t);
		// The callback's argument is waited on until it is non-negative, which marks the fixtures
		// as synced.
		host.Wait(() => synced >= 0);
		// The last fixture with live 1 supplies the expected score; skipping the match must end on
		// that score.
		BaseCompetitionData.ClubFixturesData fixture = ClubFixtureGetter.GetInstance().getFixtures().Last(f => f.live == 1);

		MatchController.SetUpMatch(User.userID, fixture.hashID, true);
		Application.LoadLevel(ConstScene.MATCH);
		host.Wait(() => Application.loadedLevelName == ConstScene.MATCH);
		MatchController match = UnityEngine.Object.FindObjectOfType<MatchController>();
		host.Wait(() => !match.loadingObject.activeSelf);
		UICamera.Notify(match.header.viewNavigation.buttonSkip.gameObject, "OnClick", null);
		host.Wait(() => !match.header.viewNavigation.buttonSkip.isEnabled);

		Assert.Equal(new[] { fixture.scoreHome, fixture.scoreAway }, match.getScore());
	}

	[Fact]
	public void Contract_SignedOfferMovesThePlayerToItsClub()
	{
		JObject offers = host.Call(cb => ClubRequestHandler.GetContractOffers(cb));
		BaseClubContractOffer offer = offers["offers"].ToObject<List<BaseClubContractOffer>>().First(o => o.type != BaseClubContractOffer.TYPE_PRO_RANDOM);

		// signContract must answer #0 at once, and Call returns the data its callback later
		// receives, which must carry no error.
		JObject signed = host.Call(cb => Assert.Equal("#0", (string)ContractAction.GetInstance().signContract(offer, cb)["error"]));
		host.LoadUserData();

		Assert.Null(signed["error"]);
		Assert.Equal(offer.clubID, User.clubDetails.clubID);
		Assert.Equal(offer.clubID, User.contract.clubID);
	}

	[Fact]
	public void Equipment_RepairRestoresDurabilityForGold()
	{
		JObject stored = (JObject)host.Server.Store.UserById(User.userID)["equipments"]["head"][0];
		stored["durability"] = (int)stored["max_durr"] - 5;
		host.LoadUserData();
		BaseUserSelf.UserEquipment head = User.equipments["head"][0];
		// Durability was set 5 below its maximum, so the repair costs 5 times cost_repair in gold.
		int gold = User.gold - 5 * SystemConfig.GetInstance().config.confEquipments.costRepair;

		Assert.Equal("#0", (string)EquipmentAction.GetInstance().repairEquipment(head.itemID, head.uidx)["error"]);

		HeldBeforeAndAfterReload(() =>
		{
			Assert.Equal(head.maxDurr, User.equipments["head"][0].durability);
			Assert.Equal(gold, User.gold);
		});
	}

	[Fact]
	public void Equipment_SoldItemIsGoneAndItsPriceAddedToCash()
	{
		BaseUserSelf.UserEquipment head = User.equipments["head"][0];
		int cash = User.cash + head.sellPrice;

		Assert.Equal("#0", (string)EquipmentAction.GetInstance().sellEquipments(new List<BaseUserSelf.UserEquipment> { head })["error"]);

		HeldBeforeAndAfterReload(() =>
		{
			Assert.Empty(User.equipments["head"]);
			Assert.Equal(cash, User.cash);
		});
	}

	[Fact]
	public void Card_UsedCardFillsAnActiveSlot()
	{
		BaseUserSelf.UserCard card = User.cards[0];

		JObject used = SkillCardAction.GetInstance().useSkillCard(card.itemID, card.uidx);
		Assert.Equal("#0", (string)used["error"]);

		HeldBeforeAndAfterReload(() =>
		{
			BaseUser.UserCardSlot slot = User.cardSlots[(int)used["slot"]];
			Assert.True(slot.active);
			Assert.Equal(card.uidx, slot.details.uidx);
		});
	}

	[Fact]
	public void Card_ExpandedCapacityIsPaidInGold()
	{
		BaseSystemConfig.ConfigSkillCard conf = SystemConfig.GetInstance().config.confSkillCards;
		int max = User.maxCardQty + conf.maxQtyInc, gold = User.gold - conf.costQtyInc;

		Assert.Equal("#0", (string)SkillCardAction.GetInstance().expandMaxCardQty()["error"]);

		HeldBeforeAndAfterReload(() =>
		{
			Assert.Equal(max, User.maxCardQty);
			Assert.Equal(gold, User.gold);
		});
	}

	[Fact]
	public void Recovery_RefilledEnergyIsPaidPerPoint()
	{
		// 1000 gold covers the refill, whose cost is the missing energy points times costRefill.
		Stored["gold"] = 1000;
		host.LoadUserData();
		int max = SystemConfig.GetInstance().config.confEnergy.max;
		int gold = User.gold - (max - User.energy) * SystemConfig.GetInstance().config.confEnergy.costRefill;
		PopupRecovery.ShowPopupRefill(PopupRecovery.RecoverType.REFILL_ENERGY, () => { });

		UICamera.Notify(UnityEngine.Object.FindObjectOfType<PopupRecovery>().popupRecoverEnergy.btnBuy.gameObject, "OnClick", null);

		HeldBeforeAndAfterReload(() =>
		{
			Assert.Equal(max, User.energy);
			Assert.Equal(gold, User.gold);
		});
	}
}
