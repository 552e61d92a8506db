/*
 * Drives the whole client from the splash scene through login, registration, the intro and home,
 * against the test host's server with real scenes. Helpers chain scene waits: Reach blocks until a
 * scene is loaded and its transition has closed, and widgets are pressed by sending OnClick
 * through UICamera. Account state is checked on both sides, on the client's singletons and
 * persistence and on the server's store. Relaunch resets the engine and the singletons, so a test
 * can boot a second time in the same process.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class BootTests : IDisposable
{
	readonly GameTestHost host = new GameTestHost(false);

	public void Dispose() { host.Dispose(); }

	void StartPlayer()
	{
		Program.RegisterScenes();
		Application.LoadLevel(ConstScene.SPLASH);
	}

	T Reach<T>(string scene) where T : UnityEngine.Object
	{
		// The wait also requires the transition object to be inactive, so widgets are not touched
		// while a scene change is still covering the screen. The extra Tick lets the new scene's
		// objects start before FindObjectOfType looks them up.
		host.Wait(() => Application.loadedLevelName == scene && !GeneralTransition.GetInstance().gameObject.activeSelf);
		Engine.Tick();
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	HomeScreen Boot()
	{
		StartPlayer();
		return Reach<HomeScreen>(ConstScene.HOME);
	}

	static void Click(Component widget) { UICamera.Notify(widget.gameObject, "OnClick", null); }

	// taps the cutscene's text on until the next scene loads
	void TapThrough(IntroCutsceneControl cutscene, string next)
	{
		// Each poll taps the popup only while the cutscene scene is loaded. The wait ends as soon
		// as the named next scene has taken over.
		host.Wait(() => { if (Application.loadedLevelName == ConstScene.INTRO_CUTSCENE) Click(cutscene.popupCutscene); return Application.loadedLevelName == next; });
	}

	// start on the login screen, the intro comic, then a name on the registration screen
	RegistrationScreen EnterName(string first, string last)
	{
		StartPlayer();
		Click(Reach<LoginScreen>(ConstScene.LOGIN).buttonStart);
		Reach<IntroComicSignal>(ConstScene.INTRO_COMICPANELS);
		RegistrationScreen reg = Reach<RegistrationScreen>(ConstScene.CREATEAVATAR);
		reg.inputNameFirst.value = first;
		reg.inputNameLast.value = last;
		Click(reg.buttonNext);
		return reg;
	}

	// a first start as the player goes: start on the login screen, the intro comic, name, avatar (the third hair) and
	// position (FW), the coach's cutscene, the intro match (run fast), its result popups, the cutscene to Brazil, home
	HomeScreen FirstStart(string first, string last)
	{
		RegistrationScreen reg = EnterName(first, last);
		host.Wait(() => reg.menuAvatar.activeSelf);
		Click(reg.toggleHair[2]);
		Click(reg.togglePosition[3]);
		Click(reg.buttonComplete);
		TapThrough(Reach<IntroCutsceneControl>(ConstScene.INTRO_CUTSCENE), ConstScene.MATCH);

		MatchController match = Reach<MatchController>(ConstScene.MATCH);
		UIPlayTween accept = match.popupPerformance.transform.Find("Content Performance Rewards/Button Accept").GetComponent<UIPlayTween>();
		UIPlayTween bonus = match.popupWinBonus.transform.Find("Content Match Rewards/Button Accept").GetComponent<UIPlayTween>();
		// The match runs at a hundred times speed only until the performance popup appears. Time
		// is set back to normal before any button is clicked, so the reward popups behave at
		// normal time.
		Time.timeScale = 100;
		host.Wait(() => match.popupPerformance.gameObject.activeSelf);
		Time.timeScale = 1;
		Click(accept);
		Assert.False(match.popupPerformance.gameObject.activeSelf);
		// The win bonus popup shows only in some outcomes, so it is closed only when it is active.
		if (match.popupWinBonus.gameObject.activeSelf) Click(bonus);
		TapThrough(Reach<IntroCutsceneControl>(ConstScene.INTRO_CUTSCENE), ConstScene.HOME);
		return Reach<HomeScreen>(ConstScene.HOME);
	}

	void Relaunch()
	{
		// Clears the engine and the client singletons that hold the logged-in user. A following
		// StartPlayer then boots as a fresh launch, reading only what was saved to disk.
		Engine.Reset();
		UtilGeneral.DestroyInstance();
		UtilGeneral.ResetInstance();
		ActionRequest.Destroy();
		LoginRequest.Destroy();
	}

	// no server at the client's address: a request sent brings up the retry popup
	internal static void ServerDown()
	{
		// Binding to port 0 makes the system pick a free port. Stopping the listener leaves that
		// port with nothing listening, so any request to the new address fails to connect.
		TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
		closed.Start();
		ConfigUrl.SetServerURL("http://127.0.0.1:" + ((IPEndPoint)closed.LocalEndpoint).Port + "/");
		closed.Stop();
	}

	PopupInputTransferCode OpenTransferCode()
	{
		StartPlayer();
		Click(Reach<LoginScreen>(ConstScene.LOGIN).buttonTransferCode);
		return UnityEngine.Object.FindObjectOfType<PopupInputTransferCode>();
	}

	// a player on another device registers a name (and, when done, finishes the intro and makes a transfer code);
	// then this test goes on as a new device: a fresh start with a data folder of its own
	string OtherDevice(string first, string last, bool done)
	{
		string error = null;
		// The login callback's third argument is kept, and the wait below ends once it is not
		// null.
		LoginRequestHandler.LoginCreateNewUser((type, data, err) => error = err);
		host.Wait(() => error != null);
		if (done) ProfileRequestHandler.UpdateIntroPhase(UtilTutorial.PHASE_HOME);
		host.Call(cb => ProfileRequestHandler.RegisterName(first, last, cb));
		// host.Call returns the answer as JSON, and the code is read from its transfer_code field.
		// No code is made when done is false.
		string code = done ? (string)host.Call(cb => ProfileRequestHandler.GenerateTransferCode(cb))["transfer_code"] : null;
		Relaunch();
		// Runs after Relaunch, so the next boot looks for saved data in an empty subfolder of the
		// host's data path.
		Application.persistentDataPath = Path.Combine(host.DataPath, "new device");
		return code;
	}

	JObject Seed(string file)
	{
		// Reads the seed JSON the server store loads from its data folder, so the expected numbers
		// come from the same files the server used.
		return JObject.Parse(File.ReadAllText(Path.Combine(host.Server.Store.DataDir, file)));
	}

	[Fact]
	public void Boot_FirstStartRegistersAndPlaysTheIntroToHome()
	{
		HomeScreen home = FirstStart("Rui", "Costa");
		JObject ch = (JObject)Seed("newuser.json")["chardata"];
		JObject done = (JObject)Seed("system.json")["configgamepublic"]["confIntroTutorial"]["completion_rewards"];
		BaseDailyLogin.DailyRewards daily = UserAccount.GetInstance().loginInfo.dailyrewards;
		JObject user = host.Server.Store.Users.Values.Single();

		Assert.Contains("Rui Costa", home.itemLeaderboard.playerNameLabel.Select(l => l.text));
		Assert.Equal("", home.clubNameLabel.text);
		Assert.True(home.contractButton.gameObject.activeSelf);
		// Each header value is the seeded start value plus that day's login reward, and cash and
		// gold also add the intro completion reward. With a seed of 100 cash, a daily 50 and a
		// completion 200, the label must read the formatted 350.
		Assert.Equal(UtilTextFormat.FormatNumber((int)ch["level"] + daily.levelincr), home.header.levelLabel.text);
		Assert.Equal(UtilTextFormat.FormatNumber((int)ch["cash"] + daily.slotData.reward.cash + (int)done["cash"]), home.header.cashLabel.text);
		Assert.Equal(UtilTextFormat.FormatNumber((int)ch["gold"] + daily.slotData.reward.gold + (int)done["gold"]), home.header.goldLabel.text);
		Assert.Equal(UtilTutorial.PHASE_HOME, (string)user["account"]["intro_phase"]);
		// FirstStart clicked the third hair toggle, index 2, which is expected to be stored as
		// hair 3. The fourth position toggle is expected to be stored as FW.
		Assert.Equal(3, UserSelf.GetInstance().avatar.hair);
		Assert.Equal("FW", (string)user["chardata"]["extra_data"]["start_pos"]);
		Assert.Equal((string)user["account"]["user_id"], UserPersistence.GetUserID());
		Assert.Equal((string)user["account"]["guid"], UserPersistence.GetGUID());
	}

	// a first start with no club: home's start popups tapped closed (the daily reward drawn), the contract invite opens
	// the contract screen, where an offer picked and signed is his club
	[Fact]
	public void Boot_FreeAgentSignsAClubFromHomesContractInvite()
	{
		FirstStart("Rui", "Costa");
		PopupContractInvite invite = null;
		// Each poll presses the daily reward button if it is enabled, first checking that its
		// confirm popup is hidden. It then closes every active popup's Close button, and it ends
		// once a contract invite exists.
		host.Wait(() =>
		{
			DailyRewardPopup daily = UnityEngine.Object.FindObjectOfType<DailyRewardPopup>();
			if (daily != null && daily.actionButton.isEnabled)
			{
				Assert.False(daily.popupConfirm.activeSelf);
				Click(daily.actionButton);
			}
			foreach (UIButton close in UnityEngine.Object.FindObjectsOfType<UIButton>().Where(b => b.name == "Button Close" && b.gameObject.activeInHierarchy))
				Click(close);
			return (invite = UnityEngine.Object.FindObjectOfType<PopupContractInvite>()) != null;
		});
		Assert.Null(UnityEngine.Object.FindObjectOfType<DailyRewardPopup>());
		Click(invite.transform.Find("Button Contract"));
		ContractScreen contract = Reach<ContractScreen>(ConstScene.CONTRACT);
		// An empty first name label means the offers have not yet arrived from the server.
		host.Wait(() => contract.menuOffer.nameLabels[0].text != "");
		Click(contract.menuOffer.offerToggles[0]);
		string club = contract.menuOffer.getSelected().clubID;
		Click(contract.footer.nextObject.transform);
		Click(contract.footer.nextObject.transform);
		HomeScreen home = Reach<HomeScreen>(ConstScene.HOME);

		Assert.Equal(club, (string)host.Server.Store.Users.Values.Single()["chardata"]["club_details"]["club_id"]);
		Assert.Equal((string)host.Server.Store.Club(club)["name"], home.clubNameLabel.text);
		Assert.True(home.itemComp.gameObject.activeSelf);
	}

	[Fact]
	public void Boot_RelaunchLogsInWithTheSavedUserStraightToHome()
	{
		FirstStart("Rui", "Costa");
		string id = UserPersistence.GetUserID();
		Relaunch();

		Assert.NotNull(Boot());
		Assert.Equal(id, UserAccount.GetInstance().userID);
		Assert.Equal(id, UserSelf.GetInstance().userID);
		// A relaunch with a saved user must log that user in rather than make a second account.
		Assert.Single(host.Server.Store.Users);
	}

	[Fact]
	public void Boot_ServerDownShowsTheRetryPopupThatLogsInOnceItIsBack()
	{
		string live = ConfigUrl.ServerURL;
		ServerDown();

		StartPlayer();
		Click(Reach<LoginScreen>(ConstScene.LOGIN).buttonStart);
		MainLoader loader = null;
		// The title label stays empty until the loader's popup is filled in, so a non-empty title
		// marks the failed request's popup.
		host.Wait(() => (loader = UnityEngine.Object.FindObjectOfType<MainLoader>()).titleLabel.text != "");
		Assert.Equal(ConstScene.LOGIN, Application.loadedLevelName);
		Assert.True(loader.systemPopup.activeSelf);
		Assert.Equal(Localization.Get("0000 Error - Title"), loader.titleLabel.text);
		Assert.Equal(Localization.Get("0000 Error - Loader Retry"), loader.infoLabel.text);
		Assert.Equal(Localization.Get("0000 Confirmation - Retry"), loader.buttonLabel.text);

		ConfigUrl.SetServerURL(live);
		UICamera.Notify(loader.tweenClose.gameObject, "OnClick", null);
		// After the retry with the live address, login is expected to reach the loading scene and
		// create exactly one user.
		host.Wait(() => Application.loadedLevelName == ConstScene.LOADING);
		Assert.False(loader.systemPopup.activeSelf);
		Assert.Single(host.Server.Store.Users);
	}

	[Fact]
	public void Boot_TransferCodeOnANewDeviceRestoresTheOldAccount()
	{
		string code = OtherDevice("Old", "Hand", true);
		string oldID = host.Server.Store.Users.Keys.Single();

		PopupInputTransferCode input = OpenTransferCode();
		input.inputCode.value = code;
		Click(input.btnLoad);
		PopupConfirmLoadExistingAccount confirm = null;
		host.Wait(() => (confirm = UnityEngine.Object.FindObjectOfType<PopupConfirmLoadExistingAccount>()) != null);
		Click(confirm.btnConfirm);
		HomeScreen home = Reach<HomeScreen>(ConstScene.HOME);

		Assert.Contains("Old Hand", home.itemLeaderboard.playerNameLabel.Select(l => l.text));
		Assert.Equal(oldID, UserSelf.GetInstance().userID);
		Assert.Equal(oldID, UserPersistence.GetUserID());
		Assert.Equal((string)host.Server.Store.UserById(oldID)["account"]["guid"], UserPersistence.GetGUID());
		// Restoring by code must reuse the account registered on the other device, not add a new
		// one.
		Assert.Single(host.Server.Store.Users);
	}

	[Fact]
	public void Boot_EmptyTransferCodeIsNotSent()
	{
		PopupInputTransferCode input = OpenTransferCode();
		// The server is taken down only after the popup is open. Any request sent by the empty
		// load would then fill the loader's title, so a title still empty shows that none was
		// sent.
		ServerDown();
		Click(input.btnLoad);
		Engine.Run(() => false, 1);

		Assert.Equal("", UnityEngine.Object.FindObjectOfType<MainLoader>().titleLabel.text);
		Assert.Null(UnityEngine.Object.FindObjectOfType<PopupConfirmLoadExistingAccount>());
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<PopupInputTransferCode>());
	}

	[Fact]
	public void Boot_RegistrationRefusesANameAnotherPlayerHas()
	{
		OtherDevice("Rui", "Costa", false);

		// The other device registered "Rui Costa", so the lowercase "rui costa" is expected to be
		// refused as the same name, leaving the name menu open.
		RegistrationScreen reg = EnterName("rui", "costa");
		string refused = Localization.Get(ConstLocalization.REGIS_ERROR_NAME);
		host.Wait(() => UnityEngine.Object.FindObjectsOfType<UILabel>().Any(l => l.text == refused));

		Assert.True(reg.menuName.activeSelf);
		Assert.False(reg.menuAvatar.activeSelf);
	}
}
