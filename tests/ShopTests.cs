/*
 * Opens shop screens the way the game does, through ChangeScene and the transition, clicks the
 * buttons a player would, and checks the labels, the server's stored JSON and the reloaded user.
 * Expected values are computed from UserSelf before the click. After the click, each test waits on
 * the server store, on UserSelf or on a label before asserting. BillingStore.Paid is a static flag
 * that the premium test sets, so Dispose resets it before the host goes away.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// The goods, gift box, sports lab, equipment shop and premium screens, each through its one action.
[Collection("Game")]
public class ShopTests : IDisposable
{
	readonly GameTestHost host = new GameTestHost();
	UserSelf User { get { return UserSelf.GetInstance(); } }

	/// <summary>
	/// Paid is static, so without this reset it would carry into the next test in the collection.
	/// </summary>
	public void Dispose() { BillingStore.Paid = false; host.Dispose(); }

	/// <summary>
	/// Reads one section of the user's JSON as the server holds it. The cash test writes through it
	/// and then reloads the user.
	/// </summary>
	JObject Stored(string key) { return (JObject)host.Server.Store.UserById(User.userID)[key]; }

	// The way the home screen and its popups go there: ChangeScene through the transition.
	T Open<T>(string scene) where T : Component
	{
		// Creates a transition object when none exists, because the wait below reads
		// GetInstance().gameObject and would throw on null.
		if (GeneralTransition.GetInstance() == null) new GameObject("Transition").AddComponent<GeneralTransition>();
		ChangeScene.Go(scene);
		// Waits for both the scene name and the transition going inactive, then ticks once before
		// looking the screen up.
		host.Wait(() => Application.loadedLevelName == scene && !GeneralTransition.GetInstance().gameObject.activeSelf);
		Engine.Tick();
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	static void Click(Component c) { UICamera.Notify(c.gameObject, "OnClick", null); }

	/// <summary>
	/// Passing false skips inactive children, so hidden rows are not counted.
	/// </summary>
	static string[] Labels(UIGrid grid) { return grid.GetComponentsInChildren<UILabel>(false).Select(l => l.text).ToArray(); }

	void HeldBeforeAndAfterReload(Action check)
	{
		check();
		host.LoadUserData();
		check();
	}

	[Fact]
	public void Goods_UsedGoodIsOneFewerAndRestoresCondition()
	{
		GoodsScreen screen = Open<GoodsScreen>(ConstScene.CONSUMABLES);
		GoodsDetailMedium icePack = screen.grid.GetComponentsInChildren<GoodsDetailMedium>(false).Single(d => d.nameLabel.text == "Ice Pack");
		// Expects one fewer CON0002 and a condition raised by 20 but capped at the maximum. For
		// example, condition 90 with a maximum of 100 gives 100, not 110.
		int qty = User.getConsumable("CON0002").qty - 1, condition = Math.Min(User.getMaxCondition(), User.condition + 20);

		Click(icePack.GetComponent<UIButton>());
		// Waits on the server store rather than on UserSelf, so the assertions start only after
		// the server holds the new quantity.
		host.Wait(() => (int)Stored("consumables")["consumables"].First(c => (string)c["item_id"] == "CON0002")["qty"] == qty);
		Engine.Tick();

		// The Ice Pack row is looked up again after the tick, and its quantity label must show the
		// new count.
		Assert.Equal(UtilTextFormat.FormatNumber(qty), screen.grid.GetComponentsInChildren<GoodsDetailMedium>(false).Single(d => d.nameLabel.text == "Ice Pack").labelQuantity.text);
		HeldBeforeAndAfterReload(() =>
		{
			Assert.Equal(qty, User.getConsumable("CON0002").qty);
			Assert.Equal(condition, User.condition);
		});
	}

	[Fact]
	public void GiftBox_ClaimedGiftAndThenAllGiftsMoveIntoTheInventory()
	{
		GiftBoxScreen screen = Open<GiftBoxScreen>(ConstScene.GIFTBOX);
		// The gift box starts with four active rows.
		host.Wait(() => Labels(screen.grid).Length == 4);
		// Claiming gives 500 cash from the single claim, plus one more card and one more pair of
		// socks from the rest.
		int cash = User.cash + 500, cards = User.cards.Count + 1, socks = User.equipments["socks"].Count + 1;

		Click(screen.grid.GetComponentsInChildren<UILabel>(false).Single(l => l.text == "Welcome Cash").GetComponent<UIButton>());
		// The single claim leaves three gifts, and the cash must already include the 500.
		host.Wait(() => User.gifts.Count == 3);
		Assert.Equal(cash, User.cash);
		Click(screen.buttonClaimAll);
		host.Wait(() => User.gifts.Count == 0);
		Engine.Tick();

		Assert.Empty(Labels(screen.grid));
		Assert.False(screen.buttonClaimAll.isEnabled);
		HeldBeforeAndAfterReload(() =>
		{
			Assert.Empty(User.gifts);
			Assert.Equal(cash, User.cash);
			// After claiming all, the user must hold two CON0003, the new card CRD0007 last in the
			// list, and the extra socks.
			Assert.Equal(2, User.getConsumable("CON0003").qty);
			Assert.Equal(cards, User.cards.Count);
			Assert.Equal("CRD0007", User.cards.Last().itemID);
			Assert.Equal(socks, User.equipments["socks"].Count);
		});
	}

	[Fact]
	public void Lottery_GearLabGivesEquipmentForItsTokenAndWithoutOneTheCostPopupComesUp()
	{
		LotteryScreen screen = Open<LotteryScreen>(ConstScene.LOTTERY);
		UIButton gearLab = screen.machineButtons.Single(b => b.GetComponentInChildren<UILabel>().text == "Gear Lab");
		// Counts equipment across every slot, plus the one item the lottery should give.
		int owned = User.equipments.Values.Sum(l => l.Count) + 1;

		Click(gearLab);
		host.Wait(() => !string.IsNullOrEmpty(screen.resultLabel.text));
		HeldBeforeAndAfterReload(() =>
		{
			Assert.Equal(owned, User.equipments.Values.Sum(l => l.Count));
			// The result label must show the name of an item the user now owns, and the user's
			// only TKN0001 must be spent.
			Assert.Contains(screen.resultLabel.text, User.equipments.Values.SelectMany(l => l).Select(e => e.name));
			Assert.Equal(0, User.getTokenAmount("TKN0001"));
		});

		// The second click has no token. There is no wait before FindObjectOfType, so the cost
		// popup must exist as soon as the click returns.
		Click(gearLab);
		GeneralPopupCostNotEnough popup = UnityEngine.Object.FindObjectOfType<GeneralPopupCostNotEnough>();
		Assert.Equal("general_icon_token_TKN0001", popup.iconCostRequired.spriteName);
		Assert.Equal(UtilTextFormat.FormatNumber(0), popup.labelOwnedAmount.text);
	}

	[Fact]
	public void ShopEquipment_BoughtItemIsPaidInCashAfterTheDiscount()
	{
		ShopEquipmentScreen screen = Open<ShopEquipmentScreen>(ConstScene.SHOP_EQUIP);
		EquipmentDetailLarge shirt = screen.grid.GetComponentsInChildren<EquipmentDetailLarge>(false).Single(d => d.shopItem.itemID == "EQPT0001");
		// The price is computed with the same discount helper from 2 * 250 and 10, and the shop's
		// label must show it formatted the same way.
		int price = UtilGeneral.GetDiscountedPrice(2 * 250, 10), cash = User.cash - price, shirts = User.equipments["shirt"].Count + 1;
		Assert.Equal(UtilTextFormat.FormatNumber(price), shirt.priceLabel.text);

		Click(shirt.actionButton);
		host.Wait(() => User.equipments["shirt"].Count == shirts);

		HeldBeforeAndAfterReload(() =>
		{
			Assert.Equal(cash, User.cash);
			Assert.Equal(shirts, User.equipments["shirt"].Count);
			// The new shirt is the last in the list and must have grade 2.
			Assert.Equal(2, User.equipments["shirt"].Last().grade);
		});
	}

	[Fact]
	public void ShopEquipment_WithoutTheCashTheCostPopupComesUpAndNothingIsBought()
	{
		// Sets the server's cash to 100 and reloads, so the user holds 100 before the shop opens.
		Stored("chardata")["cash"] = 100;
		host.LoadUserData();
		ShopEquipmentScreen screen = Open<ShopEquipmentScreen>(ConstScene.SHOP_EQUIP);
		EquipmentDetailLarge boots = screen.grid.GetComponentsInChildren<EquipmentDetailLarge>(false).Single(d => d.shopItem.itemID == "EQPF0002");
		int shoes = User.equipments["shoes"].Count;

		Click(boots.actionButton);
		Engine.Tick();

		GeneralPopupCostNotEnough popup = UnityEngine.Object.FindObjectOfType<GeneralPopupCostNotEnough>();
		// The popup must show the boots' listed price as the cost and 100 as the amount owned.
		Assert.Equal(boots.priceLabel.text, popup.labelCostAmount.text);
		Assert.Equal(UtilTextFormat.FormatNumber(100), popup.labelOwnedAmount.text);
		HeldBeforeAndAfterReload(() =>
		{
			Assert.Equal(100, User.cash);
			Assert.Equal(shoes, User.equipments["shoes"].Count);
		});
	}

	[Fact]
	public void Premium_PurchaseIsRefusedUnpaidAndByTheServerWhenPaidAndGivesNoGold()
	{
		PremiumScreen screen = Open<PremiumScreen>(ConstScene.PREMIUM);
		UIButton product = screen.grid.GetComponentsInChildren<UILabel>(false).Single(l => l.text == "gold_small").GetComponent<UIButton>();
		int gold = User.gold;

		Click(product);
		Engine.Tick();
		// With Paid false, the click must leave gold unchanged.
		Assert.Equal(gold, User.gold);

		BillingStore.Paid = true;
		// Setting gold to -1 marks when the server's answer has arrived. The reload then shows the
		// server left gold at its old value.
		User.gold = -1;
		Click(product);
		host.Wait(() => User.gold != -1);

		HeldBeforeAndAfterReload(() => Assert.Equal(gold, User.gold));
	}
}
