/*
 * Holds the icon, name and time labels of one match event entry.
 */
using UnityEngine;

public class MatchBaseStatsObjectView : MonoBehaviour
{
	public UISprite iconEvent;
	public UILabel labelName;
	public UILabel labelTime;
}
