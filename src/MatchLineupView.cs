/*
 * Inspector references for a club lineup panel: row container and template, club logo, formation,
 * name and position labels, and jersey items.
 */
using UnityEngine;

public class MatchLineupView : MonoBehaviour
{
	public Transform container;
	public MatchLineupBaseStatsView statsLineupView;
	
	public UtilUITextureSwitcher logoClub;
	public UILabel labelClubFormation;
	public UILabel labelClubName;
	public UILabel labelClubPosition;
	
	public ClubItemJersey[] jerseys;
}
