/*
 * Inspector references for one lineup row: position icon, name and shirt number.
 */
using UnityEngine;

public class MatchLineupBaseStatsView : MonoBehaviour
{
	public UISprite iconPosition;
	public UILabel labelName;
	public UILabel labelNumber;
}
