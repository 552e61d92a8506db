using UnityEngine;

using System;

public class UtilAchievement {
	public static bool IsAchievementsLoaded = false;
	
	public static void Reset () {
		IsAchievementsLoaded = false;
	}

	public static void UpdateAchievement(ConfigAchievement.Achievements achievement) {
		switch (achievement) {
			case ConfigAchievement.Achievements.NEW_KID_ON_THE_BLOCK:
				UpdateAchievement(GPConst.BIND_NEW_KID_ON_THE_BLOCK, IOSConst.BIND_NEW_KID_ON_THE_BLOCK);
				break;
			case ConfigAchievement.Achievements.WELCOME_TO_PRO_LIFE:
				UpdateAchievement(GPConst.BIND_WELCOME_TO_PRO_LIFE, IOSConst.BIND_WELCOME_TO_PRO_LIFE);
				break;
			case ConfigAchievement.Achievements.DECENT_PLAYER:
				UpdateAchievement(GPConst.BIND_DECENT_PLAYER, IOSConst.BIND_DECENT_PLAYER);
				break;
			case ConfigAchievement.Achievements.GOING_TO_THE_STADIUM:
				UpdateAchievement(GPConst.BIND_GOING_TO_STADIUM, IOSConst.BIND_GOING_TO_STADIUM);
				break;
			case ConfigAchievement.Achievements.THE_FORTUNE_BOY:
				UpdateAchievement(GPConst.BIND_THE_FORTUNE_BOY, IOSConst.BIND_THE_FORTUNE_BOY);
				break;
			case ConfigAchievement.Achievements.THE_NEW_LEGACY:
				UpdateAchievement(GPConst.BIND_THE_NEW_LEGACY, IOSConst.BIND_THE_NEW_LEGACY);
				break;
			case ConfigAchievement.Achievements.DESCENDANT_OF_THE_STAR:
				UpdateAchievement(GPConst.BIND_DESCENDANT_OF_THE_STAR, IOSConst.BIND_DESCENDANT_OF_THE_STAR);
				break;
			case ConfigAchievement.Achievements.COME_BACK_MISTER:
				UpdateAchievement(GPConst.BIND_COME_BACK_MISTER, IOSConst.BIND_COME_BACK_MISTER);
				break;
			case ConfigAchievement.Achievements.SHOPPING_SPREE:
				UpdateAchievement(GPConst.BIND_SHOPPING_SPREE, IOSConst.BIND_SHOPPING_SPREE);
				break;
			case ConfigAchievement.Achievements.NEW_STAR_ON_THE_RISE:
				UpdateAchievement(GPConst.BIND_NEW_STAR_ON_THE_RISE, IOSConst.BIND_NEW_STAR_ON_THE_RISE);
				break;
			case ConfigAchievement.Achievements.POWER_UP:
				UpdateAchievement(GPConst.BIND_POWER_UP, IOSConst.BIND_POWER_UP);
				break;
			case ConfigAchievement.Achievements.ASSISTANT_MANAGER:
				UpdateAchievement(GPConst.BIND_ASSISTANT_MANAGER, IOSConst.BIND_ASSISTANT_MANAGER);
				break;
			default:
				Debug.LogWarning("Unknown Achievement");
				break;
		}
	}

	public static void Android_AdjustAchievements () {
		if (!GooglePlayConnection.CheckState ()) {
			return;
		}
		IsAchievementsLoaded = true;
		UserSelf us = UserSelf.GetInstance ();
		foreach (GPAchievement ach in SA_Singleton<GooglePlayManager>.Instance.Achievements) {
			if (ach.State == GPAchievementState.STATE_UNLOCKED) {
				continue;
			}
			switch (ach.Id) {
				case GPConst.BIND_WELCOME_TO_PRO_LIFE:
					if (!string.IsNullOrEmpty (us.clubDetails.clubID)) {
						SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById (ach.Id);
					}
					break;
				case GPConst.BIND_DECENT_PLAYER:
					if (us.level > ach.CurrentSteps){
						SA_Singleton<GooglePlayManager>.Instance.IncrementAchievementById (ach.Id, us.level - ach.CurrentSteps);
					}
					break;
				case GPConst.BIND_DESCENDANT_OF_THE_STAR:
				case GPConst.BIND_THE_NEW_LEGACY:
					if (us.generation > ach.CurrentSteps) {
						SA_Singleton<GooglePlayManager>.Instance.IncrementAchievementById (ach.Id, us.generation - ach.CurrentSteps);
					}
					break;
			}
		}
	}

	public static void IOS_AdjustAchievements () {
		if (!GameCenterManager.IsPlayerAuthenticated) {
			return;
		}
		IsAchievementsLoaded = true;
		UserSelf us = UserSelf.GetInstance ();
		foreach (GK_AchievementTemplate ach in GameCenterManager.Achievements) {
			if (ach.Progress >= 100f) {
				continue;
			}
			switch (ach.Id) {
				case IOSConst.BIND_WELCOME_TO_PRO_LIFE:
					if (!string.IsNullOrEmpty (us.clubDetails.clubID)) {
						GameCenterManager.SubmitAchievement (100f, ach.Id, true);
					}
					break;
				case IOSConst.BIND_DECENT_PLAYER:
					GameCenterManager.SubmitAchievement (us.level * 100f / 15f, ach.Id, true);
					break;
				case IOSConst.BIND_DESCENDANT_OF_THE_STAR:
					GameCenterManager.SubmitAchievement (us.generation * 100f / 2f, ach.Id, true);
					break;
				case IOSConst.BIND_THE_NEW_LEGACY:
					GameCenterManager.SubmitAchievement (us.generation * 100f / 3f, ach.Id, true);
					break;
			}
		}
	}

	static void UpdateAchievement (string androidId, string iosId) {
#if UNITY_IPHONE
		IOS_UpdateAchievement (iosId);
#else
		Android_UpdateAchievement (androidId);
#endif
	}

	static void Android_UpdateAchievement (string achievementId) {
		if (string.IsNullOrEmpty (achievementId) || !GooglePlayConnection.CheckState ()) {
			return;
		}
		GPAchievement ach = SA_Singleton<GooglePlayManager> .Instance.GetAchievement (achievementId);
		if (ach == null || ach.State == GPAchievementState.STATE_UNLOCKED) {
			return;
		}
		switch (achievementId) {
			case GPConst.BIND_WELCOME_TO_PRO_LIFE:
			case GPConst.BIND_DECENT_PLAYER:
			case GPConst.BIND_DESCENDANT_OF_THE_STAR:
			case GPConst.BIND_THE_NEW_LEGACY:
				Android_AdjustAchievements ();
				break;
			default:
				SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById (achievementId);
				break;
		}
	}

	static void IOS_UpdateAchievement (string achievementId) {
		if (string.IsNullOrEmpty (achievementId) || !GameCenterManager.IsPlayerAuthenticated) {
			return;
		}
		GK_AchievementTemplate ach = GameCenterManager.GetAchievement(achievementId);
		if (ach == null || ach.Progress >= 100f) {
			return;
		}
		switch (achievementId) {
			case IOSConst.BIND_WELCOME_TO_PRO_LIFE:
			case IOSConst.BIND_DECENT_PLAYER:
			case IOSConst.BIND_DESCENDANT_OF_THE_STAR:
			case IOSConst.BIND_THE_NEW_LEGACY:
				IOS_AdjustAchievements ();
				break;
			default:
				GameCenterManager.SubmitAchievement (100f, achievementId, true);
				break;
		}
	}
}
