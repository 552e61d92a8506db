/*
 * Inspector references for the match footer's report background and text.
 */
using UnityEngine;

public class MatchFooterView : MonoBehaviour
{
	public UISprite backgroundReport;
	public UILabel labelReport;
}
