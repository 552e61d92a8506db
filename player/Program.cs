// The start: does the Unity player's part and no more. It registers the scene table (each scene the code loads,
// with the root script(s) the scene holds; a scene whose screen is not in src/ loads empty), names
// Application.persistentDataPath, loads "0101 Splash Screen" and runs the frame loop until Application.Quit or
// the time limit. The engine stand-in prints each scene as it loads.
// Settings (environment variables):
//   GAME_SERVER_URL   the game server's base address, read by src/ConfigUrl.cs (default http://127.0.0.1:8080/)
//   GAME_DATA_DIR     Application.persistentDataPath, where PlayerPrefs and the user's files are kept
//                     (default ./playerdata)
//   GAME_RUN_SECONDS  time limit of the frame loop in seconds (default 60)
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using UnityEngine;

public static partial class Program
{
	public static int Main(string[] args)
	{
		RegisterScenes();
		Application.persistentDataPath = Path.GetFullPath(Setting("GAME_DATA_DIR", "playerdata"));
		double seconds = double.Parse(Setting("GAME_RUN_SECONDS", "60"), CultureInfo.InvariantCulture);
		Console.WriteLine("Server " + ConfigUrl.ServerURL + ", data " + Application.persistentDataPath + ", limit " + seconds + " s");

		Application.LoadLevel(ConstScene.SPLASH);
		Stopwatch watch = Stopwatch.StartNew();
		Engine.Run(() => false, seconds);
		string end = watch.Elapsed.TotalSeconds < seconds ? "Application.Quit" : "time limit";
		Console.WriteLine("Stopped (" + end + ") in scene: " + Application.loadedLevelName);
		return 0;
	}

	static string Setting(string name, string fallback)
	{
		string value = Environment.GetEnvironmentVariable(name);
		return string.IsNullOrEmpty(value) ? fallback : value;
	}

	public static void RegisterScenes()
	{
		Engine.RegisterScene(ConstScene.SPLASH, typeof(MainLoader), typeof(GeneralTransition), typeof(SplashScreen), typeof(BGMControl));
		Engine.RegisterScene(ConstScene.LOGIN, typeof(LoginScreen));
		Engine.RegisterScene(ConstScene.LOADING, typeof(LoadingScreen));
		Engine.RegisterScene(ConstScene.CREATEAVATAR, typeof(RegistrationScreen));
		Engine.RegisterScene(ConstScene.TRANSITION, typeof(SceneTransition));
		Engine.RegisterScene(ConstScene.DOWNLOADING, typeof(DiskAssetsDownloadScreen));
		Engine.RegisterScene(ConstScene.HOME, typeof(HomeScreen), typeof(HomeHeaderNavi), typeof(CompactMenu));
		Engine.RegisterScene(ConstScene.CONTRACT, typeof(ContractScreen));
		Engine.RegisterScene(ConstScene.CLUB, typeof(ClubScreen));
		Engine.RegisterScene(ConstScene.MATCH, typeof(MatchController));
		Engine.RegisterScene(ConstScene.COMPETITION, typeof(CompetitionScreen));
		Engine.RegisterScene(ConstScene.PREVIEW, typeof(PreviewScreen), typeof(GeneralFooter));
		Engine.RegisterScene(ConstScene.PRESS_CONFERENCE, typeof(PressConferenceScreen), typeof(GeneralFooter));
		Engine.RegisterScene(ConstScene.QUEST, typeof(QuestScreen));
		Engine.RegisterScene(ConstScene.TRAINING, typeof(TrainingScreen));
		Engine.RegisterScene(ConstScene.CHALLENGE, typeof(ChallengeScreen), typeof(ChallengeCompactProfile));
		Engine.RegisterScene(ConstScene.CARD, typeof(SkillCardScreen));
		Engine.RegisterScene(ConstScene.LOTTERY, typeof(LotteryScreen));
		Engine.RegisterScene(ConstScene.EQUIPMENT, typeof(EquipmentScreen));
		Engine.RegisterScene(ConstScene.CONSUMABLES, typeof(GoodsScreen));
		Engine.RegisterScene(ConstScene.GIFTBOX, typeof(GiftBoxScreen));
		Engine.RegisterScene(ConstScene.PREMIUM, typeof(PremiumScreen));
		Engine.RegisterScene(ConstScene.SHOP_EQUIP, typeof(ShopEquipmentScreen));
		Engine.RegisterScene(ConstScene.SIDEJOB, typeof(SidejobScreen));
		Engine.RegisterScene(ConstScene.FAME, typeof(FameScreen));
		Engine.RegisterScene(ConstScene.INTRO_COMICPANELS, typeof(IntroComicSignal));
		Engine.RegisterScene(ConstScene.INTRO_LEVELUP);
		Engine.RegisterScene(ConstScene.INTRO_CUTSCENE, typeof(IntroCutsceneControl));
		Engine.RegisterScene("0014 Debug Match Viewer", typeof(DebugMatchViewer));
		Engine.RegisterScene("0015 Custom Match Viewer", typeof(CustomMatchViewer), typeof(MatchController));
		LayoutScenes();
	}
}
