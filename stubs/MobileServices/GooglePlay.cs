// Stand-in for the Google Play Games plug-in (sign-in and achievements): one local player, whose id comes from the
// PLAYER_AUTH_ID setting (environment variable), signs in at once; achievements are kept in memory.
using System;
using System.Collections.Generic;

/// <summary>
/// Connect sets the static connected flag and raises ActionConnectionResultReceived at once.
/// LoadAchievements fills the manager's list once from GPConst.All and reports success only after
/// Connect.
/// </summary>
public class GooglePlayConnectionResult {
	public bool IsSuccess;
	public int code;
}

public class GooglePlayResult {
	public bool IsSucceeded;
	public GooglePlayResult(bool succeeded) { IsSucceeded = succeeded; }
}

public enum GPAchievementState { STATE_UNLOCKED, STATE_REVEALED }

public class GPAchievement {
	public string Id;
	public GPAchievementState State = GPAchievementState.STATE_REVEALED;
	public int CurrentSteps;
}

public class GooglePlayPlayer {
	public string playerId;
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection> {
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;
	static bool connected;

	public static bool CheckState() { return connected; }

	public void Connect() {
		connected = true;
		if (ActionConnectionResultReceived != null) { ActionConnectionResultReceived(new GooglePlayConnectionResult { IsSuccess = true }); }
	}
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager> {
	public static event Action<GooglePlayResult> ActionAchievementsLoaded;

	public GooglePlayPlayer player = new GooglePlayPlayer { playerId = LocalPlayer.Id };
	public List<GPAchievement> Achievements = new List<GPAchievement>();

	public void LoadAchievements() {
		if (Achievements.Count == 0) {
			foreach (string id in GPConst.All) { Achievements.Add(new GPAchievement { Id = id }); }
		}
		if (ActionAchievementsLoaded != null) { ActionAchievementsLoaded(new GooglePlayResult(GooglePlayConnection.CheckState())); }
	}

	public GPAchievement GetAchievement(string id) { return Achievements.Find(a => a.Id == id); }

	public void UnlockAchievementById(string id) {
		GPAchievement ach = GetAchievement(id);
		if (ach != null) { ach.State = GPAchievementState.STATE_UNLOCKED; }
	}

	/// <summary>
	/// Steps only add up here: there is no step total, so reaching one never unlocks the
	/// achievement as Play Games does.
	/// </summary>
	public void IncrementAchievementById(string id, int steps) {
		GPAchievement ach = GetAchievement(id);
		if (ach != null) { ach.CurrentSteps += steps; }
	}

	public void ShowAchievementsUI() { Console.WriteLine("Achievements: " + Achievements.Count); }
}

public class GPConst {
	public const string BIND_NEW_KID_ON_THE_BLOCK = "new_kid_on_the_block";
	public const string BIND_WELCOME_TO_PRO_LIFE = "welcome_to_pro_life";
	public const string BIND_DECENT_PLAYER = "decent_player";
	public const string BIND_GOING_TO_STADIUM = "going_to_stadium";
	public const string BIND_THE_FORTUNE_BOY = "the_fortune_boy";
	public const string BIND_THE_NEW_LEGACY = "the_new_legacy";
	public const string BIND_DESCENDANT_OF_THE_STAR = "descendant_of_the_star";
	public const string BIND_COME_BACK_MISTER = "come_back_mister";
	public const string BIND_SHOPPING_SPREE = "shopping_spree";
	public const string BIND_NEW_STAR_ON_THE_RISE = "new_star_on_the_rise";
	public const string BIND_POWER_UP = "power_up";
	public const string BIND_ASSISTANT_MANAGER = "assistant_manager";

	public static readonly string[] All = {
		BIND_NEW_KID_ON_THE_BLOCK, BIND_WELCOME_TO_PRO_LIFE, BIND_DECENT_PLAYER, BIND_GOING_TO_STADIUM, BIND_THE_FORTUNE_BOY,
		BIND_THE_NEW_LEGACY, BIND_DESCENDANT_OF_THE_STAR, BIND_COME_BACK_MISTER, BIND_SHOPPING_SPREE, BIND_NEW_STAR_ON_THE_RISE,
		BIND_POWER_UP, BIND_ASSISTANT_MANAGER,
	};
}
