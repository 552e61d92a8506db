// Stand-in for the iOS Game Center plug-in (sign-in and achievements): one local player, whose id comes from the
// PLAYER_AUTH_ID setting (environment variable), signs in at once; achievement progress is kept in memory.
using System;
using System.Collections.Generic;

/// <summary>
/// Init marks the player signed in and raises OnAuthFinished before it returns. LoadAchievements
/// fills the list once from IOSConst.All and reports IsPlayerAuthenticated as its success.
/// SubmitAchievement keeps the highest percent, capped at 100, and only for known ids.
/// </summary>
public class ISN_Result {
	public bool IsSucceeded;
	public ISN_Result(bool succeeded) { IsSucceeded = succeeded; }
}

public class GK_AchievementTemplate {
	public string Id;
	public float Progress;
}

public class GK_Player {
	public string Id;
}

public class GameCenterManager {
	public static event Action<ISN_Result> OnAuthFinished;
	public static event Action<ISN_Result> OnAchievementsLoaded;

	public static bool IsPlayerAuthenticated;
	public static GK_Player Player;
	public static List<GK_AchievementTemplate> Achievements = new List<GK_AchievementTemplate>();

	public static void Init() {
		IsPlayerAuthenticated = true;
		Player = new GK_Player { Id = LocalPlayer.Id };
		if (OnAuthFinished != null) { OnAuthFinished(new ISN_Result(true)); }
	}

	public static void LoadAchievements() {
		if (Achievements.Count == 0) {
			foreach (string id in IOSConst.All) { Achievements.Add(new GK_AchievementTemplate { Id = id }); }
		}
		if (OnAchievementsLoaded != null) { OnAchievementsLoaded(new ISN_Result(IsPlayerAuthenticated)); }
	}

	public static GK_AchievementTemplate GetAchievement(string id) { return Achievements.Find(a => a.Id == id); }

	public static void SubmitAchievement(float percent, string id, bool showNotification) {
		GK_AchievementTemplate ach = GetAchievement(id);
		if (ach != null) { ach.Progress = Math.Min(100f, Math.Max(ach.Progress, percent)); }
	}

	/// <summary>
	/// Prints the count instead of opening the Game Center achievements screen.
	/// </summary>
	public static void ShowAchievements() { Console.WriteLine("Achievements: " + Achievements.Count); }
}

public class IOSConst {
	public const string BIND_NEW_KID_ON_THE_BLOCK = "ios.new_kid_on_the_block";
	public const string BIND_WELCOME_TO_PRO_LIFE = "ios.welcome_to_pro_life";
	public const string BIND_DECENT_PLAYER = "ios.decent_player";
	public const string BIND_GOING_TO_STADIUM = "ios.going_to_stadium";
	public const string BIND_THE_FORTUNE_BOY = "ios.the_fortune_boy";
	public const string BIND_THE_NEW_LEGACY = "ios.the_new_legacy";
	public const string BIND_DESCENDANT_OF_THE_STAR = "ios.descendant_of_the_star";
	public const string BIND_COME_BACK_MISTER = "ios.come_back_mister";
	public const string BIND_SHOPPING_SPREE = "ios.shopping_spree";
	public const string BIND_NEW_STAR_ON_THE_RISE = "ios.new_star_on_the_rise";
	public const string BIND_POWER_UP = "ios.power_up";
	public const string BIND_ASSISTANT_MANAGER = "ios.assistant_manager";

	public static readonly string[] All = {
		BIND_NEW_KID_ON_THE_BLOCK, BIND_WELCOME_TO_PRO_LIFE, BIND_DECENT_PLAYER, BIND_GOING_TO_STADIUM, BIND_THE_FORTUNE_BOY,
		BIND_THE_NEW_LEGACY, BIND_DESCENDANT_OF_THE_STAR, BIND_COME_BACK_MISTER, BIND_SHOPPING_SPREE, BIND_NEW_STAR_ON_THE_RISE,
		BIND_POWER_UP, BIND_ASSISTANT_MANAGER,
	};
}
