/*
 * Forwards each quest step to QuestBase and QuestRoutine, so both trackers see the same Track,
 * Filter, Apply and Reset calls in the same order.
 */
using UnityEngine;

public class QuestChecker
{
	public static void Track (string action)
	{
		QuestBase.TrackQuest(action);
		QuestRoutine.TrackQuest(action);
	}

	public static void Filter (string subcond, object value)
	{
		QuestBase.Filter(subcond, value);
		QuestRoutine.Filter(subcond, value);
	}
	
	public static void Apply ()
	{
		QuestBase.Apply();
		QuestRoutine.Apply();
	}
	
	public static void Reset ()
	{ 
		QuestBase.Reset();
		QuestRoutine.Reset();
	}
}
