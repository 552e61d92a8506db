/*
 * Maps an injury type number from 0 to 9 to its icon sprite name and to a maximum condition value.
 */
using UnityEngine;

public class UtilInjury {
	/// <summary>
	/// Indexed by injury type in the same order as GetImage. For example, type 3, dehydration, caps
	/// at 85.
	/// </summary>
	readonly static int[] MaxCondition = new int[] {
		95,
		95,
		90,
		85,
		85,
		80,
		75,
		75,
		70,
		65,
	};

	public static string GetImage (int type) {
		string tempImage = "icon_injury_";
		switch (type) {
		case 0 : return tempImage+"fatigue";
		case 1 : return tempImage+"cuts";
		case 2 : return tempImage+"bruises";
		case 3 : return tempImage+"dehydration";
		case 4 : return tempImage+"shinsplits";
		case 5 : return tempImage+"sprains";
		case 6 : return tempImage+"hamstring";
		case 7 : return tempImage+"hernia";
		case 8 : return tempImage+"bonefractures";
		case 9 : return tempImage+"splitligament";
		default: return tempImage+"none";
		}
	}

	public static int GetMaxCondition (int type) {		
		if (type >= 0 && type < MaxCondition.Length) {
			return MaxCondition[type];
		}

		// Types outside 0 to 9 return 0, while GetImage gives the none icon.
		return 0;
	}
}
