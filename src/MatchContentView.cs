/*
 * Holds the pitch textures and the home, away, ball and highlight buttons of the match field.
 */
using UnityEngine;

public class MatchContentView : MonoBehaviour
{
	public UtilUITextureSwitcher textureField;
	public UtilUITextureSwitcher texturePattern;

	public GameObject[] buttonsHome;
	public GameObject[] buttonsAway;
	public GameObject buttonBall;
	public Transform buttonHighlight;
}
