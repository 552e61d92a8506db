/*
 * Keeps a player's device-local state in PlayerPrefs, split into sections that are each stored as
 * one JSON string under their own key. Each nested class loads itself through a static
 * GetPersistence, which deserializes its key or falls back to constructor defaults. Every setter
 * that changes state writes the whole section back and flushes PlayerPrefs at once. The outer
 * class loads all sections in its constructor and hands them out through a lazily created shared
 * instance, and Destroy drops that instance so the next access reloads from storage. The user id,
 * GUID and app-limit info skip the sections and are read and written as raw PlayerPrefs strings by
 * static methods.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public class UserPersistence 
{
	/// <summary>
	/// Holds the shared instance created by GetInstance and cleared by Destroy; it stays null until
	/// the first GetInstance call.
	/// </summary>
	private static UserPersistence Instance;
	
	/// <summary>
	/// Records which mails were read or deleted on this device, each with an expire timestamp,
	/// stored as JSON under "user_maildata".
	/// </summary>
	public class UserMail
	{
		public class PrefDetails
		{
			public string mailID;
			public int expire;

			public PrefDetails(string _mailID, int _expire)
			{
				mailID = _mailID;
				expire = _expire;
			}
		}

		/// <summary>
		/// Entries are kept this many seconds past their expire value, so an entry with expire 1000
		/// survives cleanPrefsData until the current timestamp passes 1000 + 172800 = 173800.
		/// </summary>
		public const int TIME_CLEANUP = 172800; // 2 days
		public List<PrefDetails> listHasRead;
		public List<PrefDetails> listDeleted;
		
		public UserMail()
		{
			listHasRead = new List<PrefDetails>();
			listDeleted = new List<PrefDetails>();
		}

		/// <summary>
		/// Json.NET runs the parameterless constructor and then fills in the fields found in the
		/// stored JSON, so a missing key or an absent field leaves the empty lists made by the
		/// constructor.
		/// </summary>
		public static UserMail GetPersistence()
		{
			if(PlayerPrefs.HasKey("user_maildata"))	
			{
				return JsonConvert.DeserializeObject<UserMail>(PlayerPrefs.GetString("user_maildata"));
			}
			return new UserMail();
		}

		/// <summary>
		/// Drops read and deleted entries whose expire plus TIME_CLEANUP is already in the past,
		/// and writes to storage only if something was removed, so a call with nothing aged out
		/// costs no write.
		/// </summary>
		public void cleanPrefsData()
		{
			int currentTimestamp = UtilTime.GetCurrentTimestamp();
			bool isNeedSave = false;

			// Walks backwards so that RemoveAt does not shift the entries still waiting to be
			// checked.
			for(int i = listHasRead.Count - 1; i >= 0; i--)
			{
				int expireCheck = listHasRead[i].expire + TIME_CLEANUP;
				if(expireCheck < currentTimestamp)
				{
					isNeedSave = true;
					Debug.LogWarning("clean readed : " + listHasRead[i].mailID);
					listHasRead.RemoveAt(i);
				}
			}

			for(int i = listDeleted.Count - 1; i >= 0; i--)
			{
				int expireCheck = listDeleted[i].expire + TIME_CLEANUP;
				if(expireCheck < currentTimestamp)
				{
					isNeedSave = true;
					Debug.LogWarning("clean delete : " + listDeleted[i].mailID);
					listDeleted.RemoveAt(i);
				}
			}

			if(isNeedSave)
				this.saveMail();
		}

		/// <summary>
		/// Copies just the ids out of listDeleted in insertion order; the result is a new list, so
		/// changing it leaves the stored data untouched.
		/// </summary>
		public List<string> getDeletedMailIds()
		{
			List<string> listResult = new List<string>();
			foreach(PrefDetails item in this.listDeleted)
			{
				listResult.Add(item.mailID);
			}

			return listResult;
		}

		/// <summary>
		/// Scans linearly for an exact string match; an id already removed by cleanPrefsData reads
		/// as unread again.
		/// </summary>
		public bool isMailReaded(string mailID)
		{
			foreach(PrefDetails item in this.listHasRead)
			{
				if(item.mailID == mailID)
				{
					return true;
				}
			}
			return false;
		}

		public bool isMailDeleted(string mailID)
		{
			foreach(PrefDetails item in this.listDeleted)
			{
				if(item.mailID == mailID)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// No duplicate check is made, so a repeated call appends a second entry, and each entry
		/// ages out on its own expire value.
		/// </summary>
		public void addDeletedMail(string mailID, int expire)
		{
			this.listDeleted.Add(new PrefDetails(mailID, expire));
			this.saveMail();	
		}

		public void addReadedMail(string mailID, int expire)
		{
			this.listHasRead.Add(new PrefDetails(mailID, expire));
			this.saveMail();	
		}

		/// <summary>
		/// Writes both lists as one JSON object and flushes PlayerPrefs, so the change is on disk
		/// when the calling add or cleanup returns.
		/// </summary>
		private void saveMail()
		{
			PlayerPrefs.SetString("user_maildata", JsonConvert.SerializeObject(this));
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Holds the music and effects settings under "user_sound"; volumes start at 1 and the mute
	/// flags start false.
	/// </summary>
	public class UserSound
	{
		public bool bgmMute;
		public bool sfxMute;
		public float bgmVolume;
		public float sfxVolume;
		
		public UserSound()
		{
			bgmMute = false;
			sfxMute = false;
			bgmVolume = 1f;
			sfxVolume = 1f;
		}

		public static UserSound GetPersistence()
		{
			if(PlayerPrefs.HasKey("user_sound"))	
			{
				return JsonConvert.DeserializeObject<UserSound>(PlayerPrefs.GetString("user_sound"));
			}
			return new UserSound();
		}

		private void saveSound()
		{
			PlayerPrefs.SetString("user_sound", JsonConvert.SerializeObject(this));
			PlayerPrefs.Save();
		}

		public float getBgmVolume()
		{
			return this.getBgmVolume(true);
		}

		/// <summary>
		/// With muteAdjust true a muted channel reports 0 while bgmVolume keeps its stored level,
		/// so unmuting brings back the earlier volume; passing false reads the raw stored value
		/// even while muted.
		/// </summary>
		public float getBgmVolume(bool muteAdjust)
		{
			if(muteAdjust && bgmMute)
				return 0;
			return bgmVolume;
		}

		public float getSfxVolume()
		{
			return this.getSfxVolume(true);
		}

		public float getSfxVolume(bool muteAdjust)
		{
			if(muteAdjust && sfxMute)
				return 0;
			return sfxVolume;
		}

		public bool isBgmMuted()
		{
			return bgmMute;
		}

		public bool isSfxMuted()
		{
			return sfxMute;
		}

		/// <summary>
		/// Sets volume and mute together and saves once; the volume is stored as given, with no
		/// clamping to a range.
		/// </summary>
		public void setBgm(float volume, bool mute)
		{
			this.bgmVolume = volume;
			this.bgmMute = mute;
			this.saveSound();
		}

		public void setSfx(float volume, bool mute)
		{
			this.sfxVolume = volume;
			this.sfxMute = mute;
			this.saveSound();
		}

		public void setBgmMute(bool mute)
		{
			this.bgmMute = mute;
			this.saveSound();
		}

		public void setSfxMute(bool mute)
		{
			this.sfxMute = mute;
			this.saveSound();	
		}
	}

	/// <summary>
	/// Keeps one flag per help screen under "user_tutorial"; all start false, so every screen
	/// counts as unseen on a fresh install.
	/// </summary>
	public class UserTutorial
	{
		public bool viewTutorial;
		public bool viewContractInvite;
		public bool viewChallengeHelp;
		public bool viewTrainingHelp;
		public bool viewMatchTutorial;

		public UserTutorial()
		{
			viewTutorial = false;
			viewContractInvite = false;
			viewChallengeHelp = false;
			viewTrainingHelp = false;
			viewMatchTutorial = false;
		}

		public static UserTutorial GetPersistence()
		{
			if(PlayerPrefs.HasKey("user_tutorial"))	
			{
				return JsonConvert.DeserializeObject<UserTutorial>(PlayerPrefs.GetString("user_tutorial"));
			}
			return new UserTutorial();
		}

		private void saveTutorial()
		{
			PlayerPrefs.SetString("user_tutorial", JsonConvert.SerializeObject(this));
			PlayerPrefs.Save();
		}

		public bool isTutorialViewed()
		{
			return this.viewTutorial;
		}

		/// <summary>
		/// The parameter is stored as is, so passing false marks the tutorial as not viewed again.
		/// </summary>
		public void setTutorialViewed(bool skip)
		{
			this.viewTutorial = skip;
			this.saveTutorial();
		}

		public bool isInviteViewed()
		{
			return this.viewContractInvite;
		}

		public void setInviteViewed(bool viewed)
		{
			this.viewContractInvite = viewed;
			this.saveTutorial();
		}

		public bool isChallengeHelpViewed()
		{
			return this.viewChallengeHelp;
		}

		public void setChallengeViewed(bool viewed)
		{
			this.viewChallengeHelp = viewed;
			this.saveTutorial();
		}

		public bool isTrainingHelpViewed()
		{
			return this.viewTrainingHelp;
		}

		public void setTrainingViewed(bool viewed)
		{
			this.viewTrainingHelp = viewed;
			this.saveTutorial();
		}

		public bool isMatchTutorialViewed()
		{
			return this.viewMatchTutorial;
		}

		public void setMatchViewed(bool viewed)
		{
			this.viewMatchTutorial = viewed;
			this.saveTutorial();
		}
	}

	/// <summary>
	/// Keeps viewed quest ids and watched cutscene ids as string lists under "user_quest"; the
	/// lists act as sets because adds skip ids already present.
	/// </summary>
	public class UserQuest
	{
		public List<string> viewedQuest;
		public List<string> watchedCutscene;

		public UserQuest()
		{
			viewedQuest = new List<string>();
			watchedCutscene = new List<string>();
		}

		public static UserQuest GetPersistence()
		{
			if(PlayerPrefs.HasKey("user_quest"))	
			{
				return JsonConvert.DeserializeObject<UserQuest>(PlayerPrefs.GetString("user_quest"));
			}
			return new UserQuest();
		}

		private void saveQuest()
		{
			PlayerPrefs.SetString("user_quest", JsonConvert.SerializeObject(this));
			PlayerPrefs.Save();
		}

		public bool isQuestViewed(string questid)
		{
			return this.viewedQuest.Contains(questid);
		}

		/// <summary>
		/// With viewed true the id is added and saved only when new; with viewed false it is
		/// removed and saved every time, even when the id was not in the list.
		/// </summary>
		public void setQuestViewed(string questid, bool viewed)
		{
			if(viewed)
			{
				if(!this.viewedQuest.Contains(questid))
				{
					this.viewedQuest.Add(questid);
					this.saveQuest();
				}
			}
			else
			{
				this.viewedQuest.Remove(questid);
				this.saveQuest();
			}
		}

		public bool isCutsceneWatched(string cutsceneid)
		{
			return this.watchedCutscene.Contains(cutsceneid);
		}

		/// <summary>
		/// Cutscenes can only be marked watched here; no method takes an id back out.
		/// </summary>
		public void setCutsceneWatched(string cutsceneid)
		{
			if(!this.watchedCutscene.Contains(cutsceneid))
			{
				this.watchedCutscene.Add(cutsceneid);
				this.saveQuest();
			}
		}
	}

	/// <summary>
	/// Remembers which matches were watched within one period named by dateTicks, stored under
	/// "user_match".
	/// </summary>
	public class UserMatch
	{
		public long dateTicks;
		public List<string> watchedMatch;
		public UserMatch()
		{
			this.dateTicks = 0;
			this.watchedMatch = new List<string>();
		}

		public static UserMatch GetPersistence()
		{
			if(PlayerPrefs.HasKey("user_match"))	
			{
				return JsonConvert.DeserializeObject<UserMatch>(PlayerPrefs.GetString("user_match"));
			}
			return new UserMatch();
		}

		private void saveMatch()
		{
			PlayerPrefs.SetString("user_match", JsonConvert.SerializeObject(this));
			PlayerPrefs.Save();
		}

		public bool isMatchWatched(string hashID)
		{
			return this.watchedMatch.Contains(hashID);
		}

		/// <summary>
		/// A tick that differs from the stored one clears the list first, so only ids of the
		/// current period are kept. For example, with stored tick 100, the call (200, "a") clears
		/// the list, adds "a", saves and returns true; calling (200, "a") again returns false with
		/// no write.
		/// </summary>
		public bool addWatchedMatch(long tick, string hashID)
		{
			bool isNew = false;
			bool isNeedSave = false;
			if(this.dateTicks != tick)
			{
				this.dateTicks = tick;
				this.watchedMatch.Clear();
				isNeedSave = true;
				Debug.Log("Different Date Tick: Clearing Watched Match");
			}

			if(!this.watchedMatch.Contains(hashID))
			{
				this.watchedMatch.Add(hashID);
				isNeedSave = true;
				isNew = true;
			}

			if(isNeedSave)
				this.saveMatch();
			return isNew;
		}
	}

	/// <summary>
	/// Keeps the feature codes the player has opened under "user_feature"; a code, once added,
	/// stays.
	/// </summary>
	public class UserFeature
	{
		public List<string> accessedFeature;
		public UserFeature()
		{
			accessedFeature = new List<string>();
		}

		public static UserFeature GetPersistence()
		{
			if(PlayerPrefs.HasKey("user_feature"))	
			{
				return JsonConvert.DeserializeObject<UserFeature>(PlayerPrefs.GetString("user_feature"));
			}
			return new UserFeature();
		}

		private void saveFeature()
		{
			PlayerPrefs.SetString("user_feature", JsonConvert.SerializeObject(this));
			PlayerPrefs.Save();
		}

		public bool isFeatureAccessed(string featureCode)
		{
			return this.accessedFeature.Contains(featureCode);
		}

		public void setAccessedFeature(string featureCode)
		{
			if(!this.isFeatureAccessed(featureCode))
			{
				this.accessedFeature.Add(featureCode);
				this.saveFeature();
			}
		}
	}

	public class UserDeviceBind
	{
		public string platform;
		public string authId;
		public string pushToken;

		/// <summary>
		/// The platform string is taken here only when nothing is stored; on load, Json.NET
		/// overwrites it with the stored value.
		/// </summary>
		public UserDeviceBind()
		{
			this.platform = UtilTextFormat.GetPlatformString();
			this.authId = string.Empty;
			this.pushToken = string.Empty;
		}

		public static UserDeviceBind GetPersistence()
		{
			if(PlayerPrefs.HasKey("user_device_bind"))	
			{
				return JsonConvert.DeserializeObject<UserDeviceBind>(PlayerPrefs.GetString("user_device_bind"));
			}
			return new UserDeviceBind();
		}

		/// <summary>
		/// Each setter changes one field and rewrites the whole record, so setting authId keeps the
		/// stored pushToken.
		/// </summary>
		public void setAuthId(string value)
		{
			this.authId = value;
			this.saveData();
		}

		public void setPushToken(string value)
		{
			this.pushToken = value;
			this.saveData();
		}

		private void saveData()
		{
			PlayerPrefs.SetString("user_device_bind", JsonConvert.SerializeObject(this));
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Holds assorted display and purchase state under "user_other"; lastFameLevelup starts at 1,
	/// and unConsumedIOSReceipt stays null until set.
	/// </summary>
	public class UserOther
	{
		public string lastShopId;
		public string lastMatchIdReduceDiffShown;
		public string unConsumedIOSReceipt;
		public bool isAuthConnectShown;
		public bool isLimitRamShown;
		public int lastFameLevelup;

		public UserOther()
		{
			this.lastShopId = string.Empty;
			this.lastMatchIdReduceDiffShown = string.Empty;
			this.lastFameLevelup = 1;
		}

		public static UserOther GetPersistence()
		{
			if(PlayerPrefs.HasKey("user_other"))	
			{
				return JsonConvert.DeserializeObject<UserOther>(PlayerPrefs.GetString("user_other"));
			}
			return new UserOther();
		}

		private void saveData()
		{
			PlayerPrefs.SetString("user_other", JsonConvert.SerializeObject(this));
			PlayerPrefs.Save();
		}

		/// <summary>
		/// Returns true only when a stored shop id exists and differs from shopID, and then stores
		/// the new one. For example, an empty store given "s1" saves "s1" and returns false; "s2"
		/// next saves and returns true; "s2" again returns false without a write.
		/// </summary>
		public bool isNewShopID(string shopID)
		{
			if(string.IsNullOrEmpty(this.lastShopId))
			{
				this.lastShopId = shopID;
				this.saveData();
				return false; //First time open shop
			}
			else
			{
				if(!this.lastShopId.Equals(shopID))
				{
					this.lastShopId = shopID;
					this.saveData();
					return true;
				}
				return false;
			}
		}

		public void setLastMatchIdSpiritDiffShown(string matchId)
		{
			this.lastMatchIdReduceDiffShown = matchId;
			this.saveData();
		}

		public void setIOSReceipt(string receiptData)
		{
			this.unConsumedIOSReceipt = receiptData;
			this.saveData();
		}

		/// <summary>
		/// Clears to an empty string rather than null, so a cleared receipt and a never-set one
		/// differ; string.IsNullOrEmpty treats both as absent.
		/// </summary>
		public void clearIOSReceipt()
		{
			this.unConsumedIOSReceipt = string.Empty;
			this.saveData();
		}

		public void setLimitRamShown(bool value)
		{
			this.isLimitRamShown = value;
			this.saveData();
		}

		public void setAuthConnectShown(bool value)
		{
			this.isAuthConnectShown = value;
			this.saveData();
		}

		/// <summary>
		/// Only ever raises the stored level: with 3 stored, passing 2 or 3 changes and writes
		/// nothing, while passing 5 stores 5 and saves.
		/// </summary>
		public void setLastFameLevelup(int fameLevel)
		{
			if(this.lastFameLevelup < fameLevel)
			{
				this.lastFameLevelup = fameLevel;
				this.saveData();
			}
		}
	}

	/// <summary>
	/// Holds analytics bookkeeping under "analytics_data": one-time event flags, the current
	/// cutscene reading, per-day watch-match actions and quest start times.
	/// </summary>
	public class AnalyticsData
	{
		/// <summary>
		/// Describes one cutscene viewing, timed in UtilTime.GetCurrentTimestamp units; startRead
		/// is taken when the object is built.
		/// </summary>
		public class CutsceneReadData
		{
			public string cutsceneID;
			public int startRead;
			public int endRead;
			public bool isSkipped;

			public CutsceneReadData(string _cutsceneID)
			{
				this.cutsceneID = _cutsceneID;
				this.startRead = UtilTime.GetCurrentTimestamp();
				this.isSkipped = false;
			}
		}


		public bool oneTimeCompletedIntro;
		public bool oneTimeSuggestLineup;
		public bool oneTimeFirstWatchClubMatch;
		public bool oneTimeRegeneration;
		public CutsceneReadData cutsceneReadData;

		/// <summary>
		/// Holds the last local date seen by checkDateChange and starts null.
		/// </summary>
		private string strDate;
		private Dictionary<string, bool> dictWatchMatchStandard;
		private Dictionary<string, int> dictQuestStartTime;

		public AnalyticsData()
		{
			this.strDate = null;
			this.oneTimeCompletedIntro = false;
			this.oneTimeSuggestLineup = false;
			this.oneTimeFirstWatchClubMatch = false;
			this.oneTimeRegeneration = false;
			this.cutsceneReadData = null;

			this.dictWatchMatchStandard = new Dictionary<string, bool>();
			this.dictQuestStartTime = new Dictionary<string, int>();
		}

		/// <summary>
		/// Unlike the other sections, a first load writes the fresh defaults straight away, so the
		/// key exists after this call.
		/// </summary>
		public static AnalyticsData GetPersistence()
		{
			if(PlayerPrefs.HasKey("analytics_data"))	
			{
				return JsonConvert.DeserializeObject<AnalyticsData>(PlayerPrefs.GetString("analytics_data"));
			}
			AnalyticsData newData = new AnalyticsData();
			newData.saveData();
			return newData;
		}

		public void setOneTimeCompletedIntro(bool value)
		{
			this.oneTimeCompletedIntro = value;
			this.saveData();
		}

		public void setOneTimeSuggestLineup(bool value)
		{
			this.oneTimeSuggestLineup = value;
			this.saveData();
		}

		public void setOneTimeFirstWatchClubMatch(bool value)
		{
			this.oneTimeFirstWatchClubMatch = value;
			this.saveData();
		}

		public void setOneTimeRegeneration(bool value)
		{
			this.oneTimeRegeneration = value;
			this.saveData();
		}

		/// <summary>
		/// Only the presence of the key matters; the stored bool value is never read.
		/// </summary>
		public bool hasDoneActionInWatchMatchStandard(string actionKey)
		{
			if(this.dictWatchMatchStandard.ContainsKey(actionKey))
				return true;
			return false;
		}
		
		public void setActionDoneInWatchMatchStandard(string actionKey)
		{
			if(!this.dictWatchMatchStandard.ContainsKey(actionKey))
			{
				this.dictWatchMatchStandard.Add(actionKey, true);
				this.saveData();
			}
		}

		/// <summary>
		/// Replaces any reading already in progress without reporting it, and nothing is saved
		/// here.
		/// </summary>
		public void startReadCutscene(string cutsceneID)
		{
			this.cutsceneReadData = new CutsceneReadData(cutsceneID);
		}

		/// <summary>
		/// Does nothing if no reading was started. For example, startRead 1000 and an end at 1012
		/// reports 12 with the skip flag, while a zero or negative span is not reported. The
		/// reading is cleared either way, so a second call does nothing.
		/// </summary>
		public void endReadCutscene(bool isSkipped)
		{
			if(this.cutsceneReadData != null)
			{
				this.cutsceneReadData.isSkipped = isSkipped;
				this.cutsceneReadData.endRead = UtilTime.GetCurrentTimestamp();
				int readTime = this.cutsceneReadData.endRead - this.cutsceneReadData.startRead;
				if(readTime > 0)
				{
					AnalyticsRequestHandler.TrackCutsceneReadTime(this.cutsceneReadData.cutsceneID, readTime, this.cutsceneReadData.isSkipped);
				}

				// Clean Data
				this.cutsceneReadData = null;
			}
		}


		/// <summary>
		/// Keeps the first start time, so a repeated call for the same quest leaves the earlier
		/// timestamp; neither this nor deleteTrackQuestTime saves.
		/// </summary>
		public void trackStartQuest(string questID)
		{
			if(!this.dictQuestStartTime.ContainsKey(questID))
			{
				this.dictQuestStartTime.Add(questID, UtilTime.GetCurrentTimestamp());
			}
		}

		public void deleteTrackQuestTime(string questID)
		{
			this.dictQuestStartTime.Remove(questID);
		}

		/// <summary>
		/// Returns 0 as the value for a quest with no recorded start.
		/// </summary>
		public int getQuestStartTime(string questID)
		{
			if(this.dictQuestStartTime.ContainsKey(questID))
				return this.dictQuestStartTime[questID];
			return 0;
		}

		/// <summary>
		/// Compares the formatted local date with the last one seen; on the first call strDate is
		/// null, so it always resets. A change empties the watch-match action set and saves, so
		/// each action counts once per local day.
		/// </summary>
		public void checkDateChange()
		{
			string currentDate = UtilTime.GetFormattedLocalTime(UtilTime.TimeFormat.DATE_MONTH_YEAR);
			if(currentDate != this.strDate) // if Date is changing
			{
				this.strDate = currentDate;
				this.dictWatchMatchStandard = new Dictionary<string, bool>();
				this.saveData();
			}
		}

		/// <summary>
		/// Serializes this object with Json.NET and flushes PlayerPrefs.
		/// </summary>
		private void saveData()
		{
			PlayerPrefs.SetString("analytics_data", JsonConvert.SerializeObject(this));
			PlayerPrefs.Save();
		}
	}	

	public UserTutorial tutorial;
	public UserQuest quest;
	public UserSound soundSetting;
  	public UserMail mail;
	public UserMatch matches;
	public UserFeature feature;
	public AnalyticsData analyticsData;
	public UserDeviceBind deviceBind;
	public UserOther other;
	 
	/// <summary>
	/// Loads every section from its own PlayerPrefs key; a section without stored data gets its
	/// defaults, and only the analytics section writes those defaults back at once.
	/// </summary>
	public UserPersistence()
	{
		this.tutorial = UserTutorial.GetPersistence();
		this.quest = UserQuest.GetPersistence();
		this.soundSetting = UserSound.GetPersistence();
		this.mail = UserMail.GetPersistence();
		this.matches = UserMatch.GetPersistence();
		this.feature = UserFeature.GetPersistence();
		this.analyticsData = AnalyticsData.GetPersistence();
		this.deviceBind = UserDeviceBind.GetPersistence();
		this.other = UserOther.GetPersistence();
	}

	/// <summary>
	/// Builds the shared instance on first use, so the sections are read from storage once and
	/// later calls return the same objects.
	/// </summary>
	public static UserPersistence GetInstance()
	{
		if(UserPersistence.Instance == null)
		{
			UserPersistence.Instance = new UserPersistence();
		}
		return UserPersistence.Instance;
	}

	/// <summary>
	/// Drops the shared instance without saving, which loses nothing because sections save on each
	/// change; the next GetInstance reloads everything from PlayerPrefs.
	/// </summary>
	public static void Destroy()
	{
		UserPersistence.Instance = null;
	}

	// GUID - START

	public static string GetGUID()
	{
		// Returns an empty string when no GUID has been stored yet.
		if(PlayerPrefs.HasKey("guid"))
		{
			return PlayerPrefs.GetString("guid");
		}
		return string.Empty;
	}

	public static string GetUserID()
	{
		// Reads its own plain key, outside every JSON section, and returns an empty string when
		// unset.
		if(PlayerPrefs.HasKey("user_id"))
		{
			return PlayerPrefs.GetString("user_id");
		}
		return string.Empty;
	}

	public static void SetGUID(string newGUID)
	{
		PlayerPrefs.SetString("guid", newGUID);
		PlayerPrefs.Save();
	}

	public static void SetUserIDAndGUID(string newUserID, string newGUID)
	{
		// Writes both keys before a single flush, so the user id and GUID are saved together.
		PlayerPrefs.SetString("user_id", newUserID);
		PlayerPrefs.SetString("guid", newGUID);
		PlayerPrefs.Save();
	}

	// GUID - END

	// Limit apps - START

	public static string GetAppsLimitInfo()
	{
		// Returns an empty string when nothing is stored.
		if(PlayerPrefs.HasKey("apps_limit_info"))
		{
			return PlayerPrefs.GetString("apps_limit_info");
		}

		return string.Empty;
	}

	public static void SaveAppsLimitInfo(string base64Info)
	{
		// Stores the string exactly as passed and flushes at once; no encoding or checking happens
		// here.
		PlayerPrefs.SetString("apps_limit_info", base64Info);
		PlayerPrefs.Save();
	}

	// Limit apps - END
}
