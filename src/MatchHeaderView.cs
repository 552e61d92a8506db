/*
 * Inspector-assigned header widgets. MatchField.bindView reads all of them except viewNavigation:
 * the score, round and time labels, the penalty block, and for each club a logo, name, penalty
 * label and three coloured sprites.
 */
using UnityEngine;

public class MatchHeaderView : MonoBehaviour
{
	public UILabel labelScore;
	public UILabel labelRound;
	public UILabel labelTime;
	public GameObject penaltyObject;
	public MatchHeaderNavigationView viewNavigation;
	
	public UtilUITextureSwitcher logoClubHome;
	public UILabel labelClubHome;
	public UILabel labelPenaltyHome;
	public UISprite spriteBackgroundHome;
	public UISprite spriteForeground1Home;
	public UISprite spriteForeground2Home;
	
	public UtilUITextureSwitcher logoClubAway;
	public UILabel labelClubAway;
	public UILabel labelPenaltyAway;
	public UISprite spriteBackgroundAway;
	public UISprite spriteForeground1Away;
	public UISprite spriteForeground2Away;
}
