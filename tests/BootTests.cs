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

	HomeScreen Boot()
	{
		StartPlayer();
		host.Wait(() => Application.loadedLevelName == ConstScene.HOME && !GeneralTransition.GetInstance().gameObject.activeSelf);
		Engine.Tick();
		return UnityEngine.Object.FindObjectOfType<HomeScreen>();
	}

	void Relaunch()
	{
		Engine.Reset();
		UtilGeneral.DestroyInstance();
		UtilGeneral.ResetInstance();
		ActionRequest.Destroy();
		LoginRequest.Destroy();
	}

	JObject Seed(string file)
	{
		return JObject.Parse(File.ReadAllText(Path.Combine(host.Server.Store.DataDir, file)));
	}

	[Fact]
	public void Boot_FirstStartReachesHomeShowingTheNewUsersSeedData()
	{
		HomeScreen home = Boot();
		JObject ch = (JObject)Seed("newuser.json")["chardata"];
		JObject world = Seed("world.json");
		string clubID = (string)ch["club_details"]["club_id"];
		BaseDailyLogin.DailyRewards daily = UserAccount.GetInstance().loginInfo.dailyrewards;
		JObject account = (JObject)host.Server.Store.Users.Values.Single()["account"];

		Assert.Contains((string)ch["name_first"] + " " + (string)ch["name_last"], home.itemLeaderboard.playerNameLabel.Select(l => l.text));
		Assert.Equal((string)world["clubs"].First(c => (string)c["club_id"] == clubID)["name"], home.clubNameLabel.text);
		Assert.Equal((string)world["competitions"].First(c => c["clubs"].Any(id => (string)id == clubID))["name"], home.compFullnameLabel.text);
		Assert.Equal(UtilTextFormat.FormatNumber((int)ch["level"] + daily.levelincr), home.header.levelLabel.text);
		Assert.Equal(UtilTextFormat.FormatNumber((int)ch["cash"] + (int)ch["club_details"]["salary"] + daily.slotData.reward.cash), home.header.cashLabel.text);
		Assert.Equal(UtilTextFormat.FormatNumber((int)ch["gold"] + daily.slotData.reward.gold), home.header.goldLabel.text);
		Assert.Equal(UtilTextFormat.FormatNumber((int)ch["spirit"]), UnityEngine.Object.FindObjectOfType<HomeCurrencyExt>().LabelSpirit.text);
		Assert.Equal((string)account["user_id"], UserPersistence.GetUserID());
		Assert.Equal((string)account["guid"], UserPersistence.GetGUID());
	}

	[Fact]
	public void Boot_RelaunchLogsInWithTheSavedUser()
	{
		Boot();
		string id = UserPersistence.GetUserID();
		Relaunch();

		Assert.NotNull(Boot());
		Assert.Equal(id, UserAccount.GetInstance().userID);
		Assert.Equal(id, UserSelf.GetInstance().userID);
		Assert.Single(host.Server.Store.Users);
	}

	[Fact]
	public void Boot_ServerDownShowsTheRetryPopupThatLogsInOnceItIsBack()
	{
		string live = ConfigUrl.ServerURL;
		TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
		closed.Start();
		ConfigUrl.SetServerURL("http://127.0.0.1:" + ((IPEndPoint)closed.LocalEndpoint).Port + "/");
		closed.Stop();

		StartPlayer();
		MainLoader loader = null;
		host.Wait(() => (loader = UnityEngine.Object.FindObjectOfType<MainLoader>()).titleLabel.text != "");
		Assert.Equal(ConstScene.SPLASH, Application.loadedLevelName);
		Assert.True(loader.systemPopup.activeSelf);
		Assert.Equal(Localization.Get("0000 Error - Title"), loader.titleLabel.text);
		Assert.Equal(Localization.Get("0000 Error - Loader Retry"), loader.infoLabel.text);
		Assert.Equal(Localization.Get("0000 Confirmation - Retry"), loader.buttonLabel.text);

		ConfigUrl.SetServerURL(live);
		UICamera.Notify(loader.tweenClose.gameObject, "OnClick", null);
		host.Wait(() => Application.loadedLevelName == ConstScene.LOADING);
		Assert.False(loader.systemPopup.activeSelf);
		Assert.Single(host.Server.Store.Users);
	}
}
