/*
 * Turns one player action into progress on the player's active quests in three steps. TrackQuest
 * collects active quests that have a condition in the action's category. Filter narrows each
 * condition by sub-condition values and may record an explicit amount. Apply adds the amounts to
 * the per-city progress and clears the list. BaseTrack carries the state between calls, so Reset
 * must run first, and a Track with leftovers logs an error, clears them and tracks nothing. Hold
 * keeps a reference to the current list, and ResetHold rebuilds BaseTrack from copies of it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class QuestBase
{
	/// <summary>
	/// One tracked quest. Per condition, updateValue is the amount to add, and updateState marks
	/// the condition untouched (STATE_NONE), excluded (STATE_INVALID) or holding an explicit amount
	/// (STATE_VALUE).
	/// </summary>
	public class BaseQuestTrack
	{
		public const int STATE_NONE = 0;
		public const int STATE_INVALID = -1;
		public const int STATE_VALUE = 1;

		public string questID;
		public int[] updateValue;
		public int[] updateState;
		public BaseSystemQuestData questData;

		public BaseQuestTrack(string questid, string category, BaseSystemQuestData data)
		{
			questID = questid;
			questData = data;

			// Both arrays are indexed like questData.conditions. For example, conditions in
			// categories [trackwatchmatchstandard, dochallenge] tracked for dochallenge start as
			// updateValue [0,1] and updateState [-1,0].
			updateValue = new int[questData.conditions.Count];
			updateState = new int[questData.conditions.Count];
			for (int i=0; i<updateValue.Length; i++)
			{
				if (data.conditions[i].category.Equals(category))
				{
					updateValue[i] = 1;
					updateState[i] = STATE_NONE;
				}
				else
				{
					updateValue[i] = 0;
					updateState[i] = STATE_INVALID;
				}
			}
		}

		public BaseQuestTrack(BaseQuestTrack data)
		{
			questID = data.questID;
			questData = data.questData;
			// The arrays are cloned so filtering a restored copy leaves the held entry unchanged;
			// questData is shared.
			updateValue = (int[])data.updateValue.Clone();
			updateState = (int[])data.updateState.Clone();
		}
	}

	private static List<BaseQuestTrack>		HoldTrack;
	private static List<BaseQuestTrack>		BaseTrack;

	private static UserSelf					User;
	private static SystemQuest				SysQuest;

	public static void Reset()
	{
		HoldTrack = new List<BaseQuestTrack>();
		BaseTrack = new List<BaseQuestTrack>();

		User = UserSelf.GetInstance();
		SysQuest = SystemQuest.GetInstance();
	}

	public static void TrackQuest(string action)
	{
		if (BaseTrack.Count > 0)
		{
			Debug.LogError("Invalid Base Quest Tracking: Previous Data Exists");
			BaseTrack.Clear();
			return;
		}

		// The category is the text after the first dot, so "card.useskillcard" gives
		// "useskillcard". An action with no dot throws IndexOutOfRangeException here.
		var category = action.Split('.')[1];
		
		foreach (var pair in User.getUserQuestData())
		{
			BaseUserSelf.QuestActive qact = pair.Value;
			if (qact != null)
			{
				var questId = qact.questID;
				var questData = SysQuest.getSystemQuestDataById(questId);
				
				if (IsQuestValid(questData, category))
				{
					BaseTrack.Add(new BaseQuestTrack(questId, category, questData));
				}
			}
		}
	}

	public static void Filter(string subcondCode, object value)
	{
		for (int i=0; i<BaseTrack.Count; i++)
		{
			var trackData = BaseTrack[i];

			bool isValid = false;
			var questData = trackData.questData;

			for (int ci=trackData.questData.conditions.Count, j=0; j<ci; j++)
			{
				var questcond = questData.conditions[j];
				
				if (trackData.updateState[j] != BaseQuestTrack.STATE_INVALID)
				{
					bool subcondValid = true;
					// A condition that does not define this sub-condition key passes; only
					// conditions defining it are tested.
					if (questcond.subcond.Count > 0 && questcond.subcond.ContainsKey(subcondCode))
					{
						// Keys starting with "min_" or "max_" are integer bounds: value 5 passes a
						// bound of 3 under min_ and fails a bound of 4 under max_. Any other key
						// compares the two values' string forms.
						var header = subcondCode.Substring(0, 4);
						switch (header)
						{
							case "min_" :
								subcondValid = (int)value >= (int)questcond.subcond[subcondCode];
								break;
							
							case "max_" :
								subcondValid = (int)value <= (int)questcond.subcond[subcondCode];
								break;
							
							default :
								subcondValid = value.ToString().Equals(questcond.subcond[subcondCode].ToString());
								break;
						}
					}
					
					
					if (subcondValid)
					{
						isValid = true;
						// When the condition tracks this key, the filter value becomes its amount,
						// so lvlupcount 3 adds 3. Otherwise the amount returns to 1 unless an
						// explicit amount was already recorded.
						if (questcond.tracking.Equals(subcondCode))
						{
							trackData.updateValue[j] = (int)value;
							trackData.updateState[j] = BaseQuestTrack.STATE_VALUE;
						}
						else if (trackData.updateState[j] != BaseQuestTrack.STATE_VALUE)
						{
							trackData.updateValue[j] = 1;
						}
					}
					else
					{
						// A failed check excludes the condition for the rest of this tracking run.
						trackData.updateValue[j] = 0;
						trackData.updateState[j] = BaseQuestTrack.STATE_INVALID;
					}
				}
				
				Debug.Log("Quest Filter [" + questData.questID + "] - Idx [" + j + "] - Value [" + trackData.updateValue[j] + "] - State [" + trackData.updateState[j] + "]");
			}

			// remove if no valid condition is left
			if (!isValid)
			{
				// A quest is dropped when none of its conditions passed in this call, including
				// when all were already excluded. i-- keeps the index on the element that slid
				// into place.
				BaseTrack.Remove(trackData);
				i--;
			}
		}
	}

	/// <summary>
	/// Keeps only the entry for the given quest ID and removes every other tracked quest.
	/// </summary>
	public static void FilterID(string questID)
	{
		for (int i=0; i<BaseTrack.Count; i++)
		{
			var trackData = BaseTrack[i];
			
			// remove if no valid condition is left
			if (!trackData.questID.Equals(questID))
			{
				BaseTrack.Remove(trackData);
				i--;
			}
		}
	}

	public static void Apply()
	{
		foreach (var trackData in BaseTrack)
		{
			UpdateQuestProgress(trackData);
		}
		BaseTrack.Clear();
	}

	public static List<string> GetTrackedQuests()
	{
		List<string> res = new List<string>();
		foreach (var trackData in BaseTrack)
		{
			res.Add (trackData.questID);
		}
		return res;
	}

	public static void Hold()
	{
		// Stores a reference, not a copy, to the current tracking list.
		HoldTrack = BaseTrack;
	}

	/// <summary>
	/// Rebuilds BaseTrack from fresh copies of the held entries, so repeated restores start from
	/// the same state.
	/// </summary>
	public static void ResetHold()
	{
		BaseTrack = new List<BaseQuestTrack>();
		foreach (var holdTrack in HoldTrack)
		{
			BaseTrack.Add(new BaseQuestTrack(holdTrack));
		}
	}

	public static void Release()
	{
		HoldTrack = null;
	}

	private static bool IsQuestValid(BaseSystemQuestData questData, string category)
	{
		if (User.level >= questData.minLevel)
		{
			foreach (var questcond in questData.conditions)
			{
				if (category.Equals(questcond.category))
				{
					return true;
				}
			}
		}
		
		return false;
	}

	/// <summary>
	/// Makes sure the quest has an active entry in the current city, then adds each positive
	/// amount; zero amounts are skipped.
	/// </summary>
	private static void UpdateQuestProgress(BaseQuestTrack trackData)
	{
		PrepareActiveQuestData(trackData.questData);

		var questId = trackData.questID;
		for (int i=0; i<trackData.updateValue.Length; i++)
		{
			var amount = trackData.updateValue[i];
			if (amount > 0)
			{
				UpdateTaskProgress(questId, i, amount, ConstQuest.UPDATE_INC);
			}
		}
	}

	private static string GetCurrCityQuestSpot(BaseSystemQuestCityData cityData, string questID)
	{
		foreach (var pair in cityData.spotsData)
		{
			var key = pair.Key;
			var spotData = pair.Value;
			
			foreach(var qid in spotData.linear)
			{
				if (qid.Equals(questID))
				{
					return key;
				}
			}
			
			foreach(var qid in spotData.side)
			{
				if (qid.Equals(questID))
				{
					return key;
				}
			}
		}
		
		// Returns an empty string when no spot lists the quest as linear or side.
		return string.Empty;
	}

	private static bool IsQuestInProgress(string cityID, string questID)
	{
		CheckForCityProgressData(cityID);
		
		BaseUserSelf.QuestCity cityData = User.progress[cityID];
		foreach (var quest in cityData.active)
		{
			if (quest.questID.Equals(questID))
			{
				return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// Only the first active entry with this ID in the current city changes, and a condition
	/// already at its target is left alone. In increment mode, current 4 with target 5 plus amount
	/// 3 clamps to 5.
	/// </summary>
	private static void UpdateTaskProgress(string questID, int idx, int amount, int updateMode)
	{
		string cityID = User.currCityID;
		
		BaseUserSelf.QuestCity cityData = User.progress[cityID];
		foreach (var quest in cityData.active)
		{
			if (quest.questID.Equals(questID))
			{
				BaseUserSelf.QuestCondition cond = quest.conditions[idx];
				if (cond.current < cond.target)
				{
					if (updateMode == ConstQuest.UPDATE_INC)
					{
						cond.current = Mathf.Clamp(cond.current + amount, 0, cond.target);
					}
					else
					{
						cond.current = amount;
					}
				}
				break;
			}
		}
	}

	/// <summary>
	/// Creates an empty progress record with spots A to G for a city the player has none for.
	/// </summary>
	private static void CheckForCityProgressData(string cityID)
	{
		if (!User.progress.ContainsKey(cityID))
		{
			string[] defaultSpots = new string[]{ 
				"A", "B", "C", "D", "E", "F", "G"
			};
			
			BaseUserSelf.QuestCity questCity = new BaseUserSelf.QuestCity();
			questCity.spotsData = new Dictionary<string, BaseUserSelf.QuestSpot>();
			questCity.active = new List<BaseUserSelf.QuestActive>();
			
			User.progress.Add(cityID, questCity);
			foreach (string spotID in defaultSpots)
			{
				questCity.spotsData.Add(spotID, new BaseUserSelf.QuestSpot());
			}
		}
	}

	private static void PrepareActiveQuestData(BaseSystemQuestData questData)
	{
		var cityID = User.currCityID;
		var questID = questData.questID;
		
		var cityData = SysQuest.getSystemQuestCityDataById(cityID);
		if (!IsQuestInProgress(cityID, questID))
		{
			CheckForCityProgressData(cityID);
			
			List<BaseUserSelf.QuestCondition> conditions = new List<BaseUserSelf.QuestCondition>();
			for (int ci=questData.conditions.Count, i=0; i<ci; i++)
			{
				BaseUserSelf.QuestCondition cond = new BaseUserSelf.QuestCondition();
				cond.current = 0;
				cond.target = questData.conditions[i].target;
				conditions.Add(cond);
			}
			
			string spotID = GetCurrCityQuestSpot(cityData, questID);
			// When no spot lists the quest, nothing is added, so UpdateTaskProgress finds no entry
			// and the amounts are not recorded.
			if (string.IsNullOrEmpty(spotID)) { return; }
			
			BaseUserSelf.QuestActive questActive = new BaseUserSelf.QuestActive();
			questActive.questID = questID;
			questActive.spot = spotID;
			// The type is "linear" when the spot's linear list holds the quest, otherwise "side".
			questActive.type = (!cityData.spotsData[spotID].linear.Contains(questID)) ? "side" :  "linear";
			questActive.conditions = conditions;
			
			User.progress[cityID].active.Add(questActive);
		}
	}
}
