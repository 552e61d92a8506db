/*
 * Each test edits the server's stored copy of the user (Stored), reloads the client from it with
 * LoadUserData, opens the scene, and presses widgets step by step. It then compares what the
 * client holds with the server store. Console.Error is redirected into a StringWriter for the
 * test's lifetime, so every test can end by checking that nothing logged the word Exception.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// The skill card and equipment screens driven from their scenes: a card levelled up, evolved and sold alone from its
// detail, equipment repaired (then worn) and fused, the client holding what the server holds after each.
[Collection("Game")]
public class CardEquipmentScreenTests : IDisposable
{
	readonly GameTestHost host = new GameTestHost();
	/// <summary>
	/// Keeps the real error writer so Dispose can put it back after the test has captured into log.
	/// </summary>
	readonly TextWriter stderr = Console.Error;
	readonly StringWriter log = new StringWriter();
	UserSelf User { get { return UserSelf.GetInstance(); } }
	JObject Stored { get { return host.Server.Store.UserById(User.userID); } }

	public CardEquipmentScreenTests() { Console.SetError(log); }

	public void Dispose()
	{
		Console.SetError(stderr);
		host.Dispose();
	}

	void NoExceptionLogged() { Assert.DoesNotContain("Exception", log.ToString()); }

	static void Click(GameObject go)
	{
		UICamera.Notify(go, "OnClick", null);
		// The Tick after each click lets the screen react before the next step looks at it.
		Engine.Tick();
	}

	static void Tap(Component block)
	{
		// A press followed by a release is the tap that selects an item in these inventories.
		UICamera.Notify(block.gameObject, "OnPress", true);
		UICamera.Notify(block.gameObject, "OnPress", false);
	}

	static void TapCard(SkillCardInventory inventory, BaseUserSelf.UserCard card)
	{
		Tap(inventory.GetComponentsInChildren<SkillCardDetailMedium>().First(d => d.uidx == card.uidx));
	}

	void ClientHoldsTheServersCards()
	{
		// Each card becomes a key of item id, uidx, level and experience, for example "CRD0001"
		// with uidx "12" at level 3 with 40 experience gives "CRD000112:3:40". Both sides are
		// sorted, so only their contents must match, not their order.
		Assert.Equal(Stored["cards"]["cards"].Select(c => (string)c["item_id"] + (string)c["uidx"] + ":" + (int)c["level"] + ":" + (int)c["experience"]).OrderBy(c => c),
			User.cards.Select(c => c.itemID + c.uidx + ":" + c.level + ":" + c.experience).OrderBy(c => c));
	}

	[Theory]
	[InlineData(ConstScene.CARD)]
	[InlineData(ConstScene.EQUIPMENT)]
	public void Scene_LoadsWithItsHeaderAtTheMainSubMenuAndLogsNoException(string scene)
	{
		host.Load<SubMenuMain>(scene);
		// The ten ticks give the scene time to build its header and menus before they are checked.
		for (int i = 0; i < 10; i++) Engine.Tick();

		SubMenuMain header = SubMenuMain.GetThis();
		Assert.NotNull(header);
		Assert.Same(header.mainSubMenu, SubMenuManager.GetInstance().getCurrentSubMenu());
		Assert.True(header.mainSubMenu.gameObject.activeInHierarchy);
		SkillCardScreen cards = UnityEngine.Object.FindObjectOfType<SkillCardScreen>();
		// Only the card scene has a SkillCardScreen, so the playstyle menu is opened there alone.
		if (cards != null)
		{
			Click(cards.mainMenu.activeCardObject.transform.Find("Button Playstyle").gameObject);
			Assert.True(cards.playstyleMenu.gameObject.activeInHierarchy);
		}
		NoExceptionLogged();
	}

	[Fact]
	public void Card_LevelledUpFromTheCardScreenByFeedingItTheOtherCards()
	{
		Stored["chardata"]["level"] = 2;
		// Edits to Stored reach the client only through LoadUserData, which must come before the
		// scene loads.
		host.LoadUserData();
		SkillCardScreen screen = host.Load<SkillCardScreen>(ConstScene.CARD);
		BaseUserSelf.UserCard card = User.cards.First(c => c.itemID == "CRD0001");
		TapCard(screen.mainMenu.cardInventory, card);
		Click(screen.mainMenu.levelupButton.gameObject);
		// Every other card is fed, so afterwards the levelled card must be the only one left, as
		// Single checks.
		foreach (BaseUserSelf.UserCard feed in User.cards.Where(c => c != card).ToList()) TapCard(screen.menuLevelUpCard.cardInventory, feed);

		Click(screen.footer.nextObject);
		Click(screen.popupConfirmation.popupLevelup.acceptButton.gameObject);
		host.Wait(() => screen.popupProgression.gameObject.activeSelf);
		Click(screen.popupProgression.gameObject);

		BaseUserSelf.UserCard levelled = User.cards.Single();
		Assert.Equal(card.uidx, levelled.uidx);
		Assert.True(levelled.level > card.level);
		Assert.Equal(string.Format(Localization.Get("0000 General - Level"), levelled.level), screen.popupResult.popupLevelup.currLevelLabel.text);
		Assert.True(screen.mainMenu.gameObject.activeSelf);
		ClientHoldsTheServersCards();
		NoExceptionLogged();
	}

	[Fact]
	public void Card_EvolvedFromTheCardScreenAtItsMaxLevel()
	{
		foreach (JObject stored in Stored["cards"]["cards"])
			stored["level"] = (string)stored["item_id"] == "CRD0001" ? 5 : 11;
		Stored["chardata"]["level"] = 3;
		host.LoadUserData();
		SkillCardScreen screen = host.Load<SkillCardScreen>(ConstScene.CARD);
		BaseUserSelf.UserCard card = User.cards.First(c => c.itemID == "CRD0001");
		int cash = User.cash - SkillCardAction.GetInstance().getEvolveCost(card);
		TapCard(screen.mainMenu.cardInventory, card);
		Click(screen.mainMenu.evolveButton.gameObject);
		foreach (BaseUserSelf.UserCard feed in User.cards.Where(c => c != card).Take(3).ToList()) TapCard(screen.menuEvolveCardSummary.cardInventory, feed);

		Click(screen.footer.nextObject);
		Click(screen.popupConfirmation.popupEvolve.acceptButton.gameObject);
		host.Wait(() => screen.popupProgression.gameObject.activeSelf);
		Click(screen.popupProgression.gameObject);

		// The card and its three feeds leave a single CRD0002. The sold test waits for three
		// stored cards, so the seed starts with four.
		Assert.Equal(new[] { "CRD0002" }, User.cards.Select(c => c.itemID));
		Assert.Equal("Quicker Feet", screen.popupResult.popupEvolve.currNameLabel.text);
		Assert.Equal(card.name, screen.popupResult.popupEvolve.prevNameLabel.text);
		Assert.Equal(cash, User.cash);
		Assert.Equal(cash, (int)Stored["chardata"]["cash"]);
		ClientHoldsTheServersCards();
		NoExceptionLogged();
	}

	[Fact]
	public void Card_SoldAloneFromTheCardDetail()
	{
		SkillCardScreen screen = host.Load<SkillCardScreen>(ConstScene.CARD);
		BaseUserSelf.UserCard card = User.cards.First(c => c.itemID == "CRD0003");
		// The expected cash is fixed before the sale. Until then, cash minus User.cash is the sell
		// price: 1000 owned plus a price of 250 gives 1250, and the popup must show 250.
		int cash = User.cash + SkillCardAction.GetInstance().getSellPrice(card);
		TapCard(screen.mainMenu.cardInventory, card);
		Click(screen.mainMenu.detailButton.gameObject);
		Assert.Same(card, screen.detailMenu.getSelectedCard());
		Click(screen.detailMenu.sellButton.gameObject);
		Assert.Equal(UtilTextFormat.FormatNumber(cash - User.cash), screen.popupConfirmation.popupSell.sellPriceLabel.text);
		Click(screen.popupConfirmation.popupSell.transform.Find("Button Sell").gameObject);
		// The wait ends when the store holds three cards, the seeded four minus the one sold.
		host.Wait(() => Stored["cards"]["cards"].Count() == 3);
		Assert.False(screen.popupConfirmation.gameObject.activeSelf);

		Assert.DoesNotContain(card, User.cards);
		ClientHoldsTheServersCards();
		Assert.Equal(cash, User.cash);
		Assert.Equal(cash, (int)Stored["chardata"]["cash"]);
		NoExceptionLogged();
	}

	static void TapEquipment(EquipmentMenuMain menu, BaseUserSelf.UserEquipment equipment)
	{
		Tap(menu.GetComponentsInChildren<EquipmentDetailMedium>().First(d => d.uidx == equipment.uidx));
	}

	[Fact]
	public void Equipment_RepairedThenWornFromItsScreen()
	{
		JObject stored = (JObject)Stored["equipments"]["head"][0];
		stored["durability"] = (int)stored["max_durr"] - 5;
		host.LoadUserData();
		EquipmentScreen screen = host.Load<EquipmentScreen>(ConstScene.EQUIPMENT);
		// Durability is five below the maximum, so the repair costs five times costRepair. At a
		// costRepair of 10, 50 gold comes off.
		int gold = User.gold - 5 * SystemConfig.GetInstance().config.confEquipments.costRepair;
		TapEquipment(screen.menuMain, User.equipments["head"][0]);
		Click(screen.menuMain.repairButton.gameObject);
		Click(screen.popupConfirmation.popupRepair.repairButton.gameObject);
		// Both the result popup and the stored durability must be back at the maximum before the
		// client is compared.
		host.Wait(() => screen.popupConfirmation.popupRepairResult.gameObject.activeSelf && (int)stored["durability"] == (int)stored["max_durr"]);

		Assert.Equal((int)stored["max_durr"], User.equipments["head"][0].durability);
		Assert.Equal(gold, User.gold);
		Assert.Equal(gold, (int)Stored["chardata"]["gold"]);
		Click(screen.popupConfirmation.popupRepairResult.transform.Find("Button Close").gameObject);
		Assert.False(screen.popupConfirmation.gameObject.activeSelf);
		Click(screen.footer.nextObject);
		// The footer's next wears the repaired head. The wait ends once the client's head slot is
		// filled, and the server's worn head must then have the same uidx.
		host.Wait(() => User.equipEquipments["head"] != null);
		Assert.Equal(User.equipments["head"][0].uidx, (string)Stored["chardata"]["equipments"]["head"]["uidx"]);
		NoExceptionLogged();
	}

	[Fact]
	public void Equipment_SoldFromItsDetailThenTheNextUntilTheListIsBack()
	{
		JArray heads = (JArray)Stored["equipments"]["head"];
		// A clone with uidx "99" gives two identical heads, so the cash gained is twice the first
		// one's sell price.
		heads.Add(heads[0].DeepClone());
		heads[1]["uidx"] = "99";
		host.LoadUserData();
		EquipmentScreen screen = host.Load<EquipmentScreen>(ConstScene.EQUIPMENT);
		int cash = User.cash + 2 * User.equipments["head"][0].sellPrice;
		TapEquipment(screen.menuMain, User.equipments["head"][0]);
		Click(screen.menuMain.detailButton.gameObject);
		Click(screen.menuDetail.sellButton.gameObject);
		Click(screen.popupConfirmation.popupSell.transform.Find("Button Sell").gameObject);
		host.Wait(() => heads.Count == 1);
		// After the first sale the detail menu is expected to move on to the remaining head, "99".
		Assert.Equal("99", screen.menuDetail.getSelectedEquipment().uidx);
		Click(screen.menuDetail.sellButton.gameObject);
		Click(screen.popupConfirmation.popupSell.transform.Find("Button Sell").gameObject);
		host.Wait(() => heads.Count == 0);

		Assert.Empty(User.equipments["head"]);
		Assert.Equal(cash, User.cash);
		Assert.Equal(cash, (int)Stored["chardata"]["cash"]);
		Assert.True(screen.menuMain.gameObject.activeInHierarchy);
		NoExceptionLogged();
	}

	[Fact]
	public void Equipment_FusedFromItsScreenWithACardOfItsElementAndMaterials()
	{
		// Only the composure card is left at its seeded rank and level. It serves as the fuse
		// card, and the others are raised to rank 5 and level 6.
		foreach (JObject stored in Stored["cards"]["cards"].Where(c => (string)c["element"] != "composure"))
		{
			stored["rank"] = 5;
			stored["level"] = 6;
		}
		Stored["chardata"]["level"] = 3;
		host.LoadUserData();
		EquipmentScreen screen = host.Load<EquipmentScreen>(ConstScene.EQUIPMENT);
		BaseUserSelf.UserEquipment head = User.equipments["head"][0];
		BaseUserSelf.UserCard card = User.cards.First(c => c.element == "composure");
		// The fuse cost is taken before fusing, for one slot at the head's level and grade.
		int cash = User.cash - EquipmentAction.GetInstance().getFuseCost(1, head.equipLvl, head.grade);
		TapEquipment(screen.menuMain, head);
		Click(screen.menuMain.fuseButton.gameObject);
		TapCard(screen.menuFuse.cardInventory, card);
		Click(screen.footer.nextObject);
		Click(screen.menuFuseSummary.materialAddButton.gameObject);
		foreach (BaseUserSelf.UserCard material in User.cards.Where(c => c != card).Take(2).ToList()) TapCard(screen.menuMaterial.cardInventory, material);
		Click(screen.footer.nextObject);
		Click(screen.footer.nextObject);
		EquipmentPopupFuseConfirmation confirmation = screen.popupConfirmation.popupFuseConfirmation;
		Assert.True(confirmation.gameObject.activeInHierarchy);
		Click(confirmation.transform.Find("Button Fuse").gameObject);
		host.Wait(() => screen.popupResult.gameObject.activeSelf);

		JObject fused = (JObject)Stored["equipments"]["head"][0];
		string stat = (string)fused["slot_details"][0]["stat"];
		Assert.True(screen.popupResult.popupUpgrade.activeSelf);
		Assert.Equal(stat, screen.popupResult.bonusStatLabel.text);
		Assert.Equal(card.name, screen.popupResult.fuseCardLabel.text);
		Assert.Equal(1, User.equipments["head"][0].numUsedSlot);
		Assert.Equal((int)fused["total_stats"][stat], User.equipments["head"][0].totalStats[stat]);
		// The fuse card and the two materials are used up, so only one of the four seeded cards
		// remains.
		Assert.Single(User.cards);
		ClientHoldsTheServersCards();
		Assert.Equal(cash, User.cash);
		Assert.Equal(cash, (int)Stored["chardata"]["cash"]);
		NoExceptionLogged();
	}
}
