/*
 * Drives three flows from their scenes with a logged-in user whose stored server record is edited
 * and reloaded first. The flows are the quest map's city change, a card evolve with too little
 * cash, and the competition list after signing with a pro club. Both refused purchases must show
 * the cost popup with the cost and owned cash, and leave the server's cash untouched.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// The quest map's change of city, a card's evolve with too little cash, and the competitions after a transfer,
// driven from their scenes as the player taps them.
[Collection("Game")]
public class CityEvolveCompetitionTests : IDisposable
{
	readonly GameTestHost host = new GameTestHost();
	UserSelf User { get { return UserSelf.GetInstance(); } }
	JObject Stored { get { return host.Server.Store.UserById(User.userID); } }

	public void Dispose() { host.Dispose(); }

	/// <summary>
	/// Runs one frame after the tap so the handler's popups and rows exist before the next step.
	/// </summary>
	static void Click(GameObject go) { UICamera.Notify(go, "OnClick", null); Engine.Tick(); }

	static string Text(GameObject row, string path) { return row.transform.Find(path).GetComponent<UILabel>().text; }

	// the cost popup is up with the cost and the cash owned, and a later request finds the user as before on the server
	void CostPopupShownAndNothingSent(int cost, int cash)
	{
		GeneralPopupCostNotEnough popup = UnityEngine.Object.FindObjectOfType<GeneralPopupCostNotEnough>();
		Assert.Equal(new[] { UtilTextFormat.FormatNumber(cost), UtilTextFormat.FormatNumber(cash) }, new[] { popup.labelCostAmount.text, popup.labelOwnedAmount.text });
		// Reloading from the server shows no purchase went through, since the cash must still be
		// what was stored.
		host.LoadUserData();
		Assert.Equal(cash, User.cash);
	}

	[Fact]
	public void Quest_ChangeCityListsTheCities_TooLittleCashShowsTheCostPopup()
	{
		Stored["chardata"]["cash"] = 100;
		// The level is set to the change-city feature's unlock level, so the footer's next button
		// reaches the city list.
		Stored["chardata"]["level"] = SystemConfig.GetInstance().config.confLockedFeature[ConstFeature.QUEST_CHANGECITY][0];
		host.LoadUserData();
		QuestScreen screen = host.Load<QuestScreen>(ConstScene.QUEST);
		Click(screen.footer.nextObject);

		Transform list = screen.popupConfirmation.popupChangeCity.GetComponent<QuestPopupChangeCity>().container;
		Assert.True(list.gameObject.activeInHierarchy);
		GameObject[] rows = list
			.Cast<Transform>().Select(t => t.gameObject).Where(r => r.activeSelf).ToArray();
		Assert.Equal(SystemQuest.GetInstance().getSystemQuestCityData().Select(c => c.cityName + " " + UtilTextFormat.FormatNumber(c.transferCost)),
			rows.Select(r => Text(r, "Label City") + " " + Text(r, "Label Cost")));
		// Only the third row shows a lock, and only the second row is tappable; that city costs
		// 500 against 100 cash.
		Assert.Equal(new[] { false, false, true }, rows.Select(r => r.transform.Find("Label Lock").gameObject.activeSelf));
		Assert.Equal(new[] { false, true, false }, rows.Select(r => r.GetComponent<UIButton>().isEnabled));
		Click(rows[1]);

		CostPopupShownAndNothingSent(500, 100);
		Assert.Equal("CTY001", User.currCityID);
	}

	[Fact]
	public void Card_EvolveWithTooLittleCashShowsTheCostPopup()
	{
		foreach (JObject stored in Stored["cards"]["cards"])
			stored["level"] = (string)stored["item_id"] == "CRD0001" ? 5 : 11;
		Stored["chardata"]["cash"] = 50;
		Stored["chardata"]["level"] = 3;
		host.LoadUserData();
		SkillCardScreen screen = host.Load<SkillCardScreen>(ConstScene.CARD);
		BaseUserSelf.UserCard card = User.cards.First(c => c.itemID == "CRD0001");
		GameObject block = screen.mainMenu.cardInventory.GetComponentsInChildren<SkillCardDetailMedium>().First(d => d.uidx == card.uidx).gameObject;
		// A press and a release on the card's block, as a tap delivers them.
		UICamera.Notify(block, "OnPress", true);
		UICamera.Notify(block, "OnPress", false);
		Click(screen.mainMenu.evolveButton.gameObject);
		Click(screen.footer.nextObject);

		Assert.False(screen.popupConfirmation.popupEvolve.gameObject.activeSelf);
		CostPopupShownAndNothingSent(SkillCardAction.GetInstance().getEvolveCost(card), 50);
		Assert.Contains(User.cards, c => c.itemID == "CRD0001");
	}

	// a new start of the user: home holds the club's competitions; signing goes home again
	[Fact]
	public void Competition_AfterSigningWithAnotherClubShowsItsCompetitionsOnly()
	{
		Stored["account"]["intro_phase"] = UtilTutorial.PHASE_HOME;
		// With the intro phase at home and the relogin flag set, the splash logs in again and goes
		// home.
		SplashScreen.FlagRelogin = true;
		Application.LoadLevel(ConstScene.SPLASH);
		Func<bool> home = () => Application.loadedLevelName == ConstScene.HOME && ActionRequest.GetInstance().isRequestDataReady();
		host.Wait(home);
		ContractScreen contract = host.Load<ContractScreen>(ConstScene.CONTRACT);
		host.Wait(() => contract.menuOffer.nameLabels[0].text != "");
		// Picks the random pro club offer by its label, then taps next twice to sign it.
		Click(contract.menuOffer.offerToggles[contract.menuOffer.nameLabels.FindIndex(l => l.text == "1401 Offer - Random Pro Club")].gameObject);
		Click(contract.footer.nextObject);
		Click(contract.footer.nextObject);
		host.Wait(home);

		CompetitionScreen screen = host.Load<CompetitionScreen>(ConstScene.COMPETITION);
		host.Wait(() => screen.menuMain.baseContent.activeSelf);
		string club = User.clubDetails.clubID;
		Assert.StartsWith("PRO", club);
		// Every stored competition that lists the new club must appear, and no other, compared as
		// sorted names with empty labels dropped.
		Assert.Equal(host.Server.Store.Comps.Where(c => c["clubs"].Any(id => (string)id == club)).Select(c => (string)c["name"]).OrderBy(n => n),
			screen.menuMain.labelName.Select(l => l.text).Where(n => n != "").OrderBy(n => n));
	}
}
