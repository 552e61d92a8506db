using System;
using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// The game on the engine stand-in against the server stand-in, fresh for each test:
//   new GameTestHost(login)  server on a free loopback port, ConfigUrl pointed at it, engine and game singletons reset,
//                            the player's scene and prefab tables, temp persistentDataPath, a MainLoader; with login, a new user (LoginCreateNewUser) and the
//                            loading scene's system tables and user data (LoadingScreen, sent on by DebugRedirect)
//   Server / Loader / DataPath  the server stand-in, the MainLoader (popup widgets), the temp data folder
//   ReturningUser()          a user of this device who has played the intro (a start from the splash goes home), in the
//                            seed club
//   Wait(done)               runs frames until done, fails after 10 s
//   Load<T>(scene)           loads a scene, runs its first frames, returns its T
//   Call(send)               sends a request through a handler with a callback, returns the data the callback got
//   LoadUserData()           profile.getuserselfalldata round trip into UserSelf (the loading screen's request)
public sealed class GameTestHost : IDisposable
{
	public const string TestScene = "Game Test";

	public GameServer.Server Server;
	public MainLoader Loader;
	public string DataPath;

	public GameTestHost(bool login = true)
	{
		Server = GameServer.Server.Start(0);
		ConfigUrl.SetServerURL("http://127.0.0.1:" + Server.Port + "/");
		Engine.Reset();
		Program.RegisterScenes();
		DataPath = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
		Application.persistentDataPath = DataPath;
		SplashScreen.FlagRelogin = false;
		UtilGeneral.DestroyInstance();
		UtilGeneral.ResetInstance();
		ActionRequest.Destroy();
		LoginRequest.Destroy();
		Loader = new GameObject("MainLoader").AddComponent<MainLoader>();
		Loader.hideSystemPopup();
		if (!login) return;

		string error = null;
		LoginRequestHandler.LoginCreateNewUser((type, data, err) => error = err);
		Wait(() => error != null);
		Assert.Equal("#0", error);
		JoinSeedClub();
		DebugRedirect.SetRedirect(() => true, TestScene);
		Application.LoadLevel(ConstScene.LOADING);
		Wait(() => Application.loadedLevelName == TestScene);
	}

	// A user of this device who has played the intro, so that a start from the splash logs in and goes home.
	public void ReturningUser()
	{
		string error = null;
		LoginRequestHandler.LoginCreateNewUser((type, data, err) => error = err);
		Wait(() => error != null);
		Server.Store.UserById(UserPersistence.GetUserID())["account"]["intro_phase"] = UtilTutorial.PHASE_HOME;
		JoinSeedClub();
	}

	// The login's and ReturningUser's user signed to the seed club on the server (a new user starts as a free agent).
	void JoinSeedClub()
	{
		GameServer.Store s = Server.Store;
		GameServer.ClubRules.Join(s, s.UserById(UserPersistence.GetUserID()), s.Club("AMT1001"), 50, GameServer.Store.Now(), false);
	}

	public void Wait(Func<bool> done)
	{
		Assert.True(Engine.Run(done, 10), "timed out");
	}

	public T Load<T>(string scene) where T : UnityEngine.Object
	{
		Application.LoadLevel(scene);
		Wait(() => Application.loadedLevelName == scene);
		for (int i = 0; i < 5; i++) Engine.Tick();
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	public JObject Call(Action<ActionRequest.RequestCallback> send)
	{
		JObject got = null;
		send((type, data) => got = data);
		Wait(() => got != null);
		return got;
	}

	public void LoadUserData()
	{
		Call(cb => ProfileRequestHandler.GetUserSelfAllData(cb));
	}

	public void Dispose()
	{
		Engine.Reset();
		Server.Stop();
		try { Directory.Delete(DataPath, true); } catch (IOException) { }
	}
}
