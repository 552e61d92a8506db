/*
 * Holds the widgets of one player row of match ratings: number, name, rating, goals and
 * substitution time labels, event icons, a progress bar and highlight sprites.
 */
using UnityEngine;

public class MatchBlockPlayerRatingView : MonoBehaviour
{
	public UILabel labelNumber;
	public UILabel labelName;
	public UILabel labelPlayer;
	public UILabel labelRating;
	public UILabel labelGoals;
	public UILabel labelSubsTime;

	public GameObject iconEvent;
	public GameObject iconSubs;
	public GameObject iconMoM;

	public GameObject progressBar;
	public UISprite spriteProgressBarForeground;

	public UISprite spriteSignature;
	public UISprite spriteHighlight;
}
