/*
 * Counts progress on routine quests keyed by fixed codes. TrackQuest maps an action name to the
 * codes not yet completed, Filter drops codes whose condition failed, and Apply adds one to each
 * remaining routine, capped at its target, then clears the list. Reset must run before the first
 * TrackQuest.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class QuestRoutine 
{
	private static List<string> RoutineTrack;
	private static UserSelf 	User;

	public static void Reset()
	{
		RoutineTrack = new List<string>();
		User = UserSelf.GetInstance();
	}

	public static void TrackQuest(string action)
	{
		if (RoutineTrack.Count > 0)
		{
			Debug.LogError("Invalid Routine Quest Tracking: Previous Data Exists");
			RoutineTrack.Clear();
			return;
		}

		// Actions not listed here track no routine.
		switch (action)
		{
			case "analytics.trackwatchmatchstandard" :
				SubTrack("WATCHCLUBMATCH");
				break;

			case "challenge.dochallenge" :
				SubTrack("DOPVPCHL");
				SubTrack("WINPVPCHL");
				break;
		}
	}

	public static void Filter(string subcond, object value)
	{
		for (int i=0; i<RoutineTrack.Count; i++)
		{
			string routineKey = RoutineTrack[i];
			
			switch (routineKey)
			{
				case "WATCHCLUBMATCH" :
					// value.Equals(false) holds only for a boxed bool false, so a true or a
					// non-bool value keeps the routine.
					if (subcond == "firstclubwatch" && value.Equals(false))
					{
						RoutineTrack.Remove(routineKey);
						i--;
					}
					break;
					
				case "WINPVPCHL" :
					if (subcond == "win_result" && value.Equals(false))
					{
						RoutineTrack.Remove(routineKey);
						i--;
					}
					break;
			}
		}
	}

	public static void Apply()
	{
		int amount = 1;
		
		var quests = User.getRoutineQuests();
		foreach (string routineKey in RoutineTrack)
		{
			BaseUserSelf.QuestRoutine quest = quests[routineKey];
			if (quest.current >= quest.target) 
			{
				continue;
			}
			
			// For example, current 2 with target 3 becomes 3, and later Apply calls skip it
			// through the check above.
			quest.current = Mathf.Clamp(quest.current + amount, 0, quest.target);
		}
		RoutineTrack.Clear();
	}


	private static void SubTrack(string questid)
	{
		if (!User.isRoutineCompleted(questid))
		{
			RoutineTrack.Add(questid);
		}
	}
}
