/*
 * Holds the kit sprites, shirt number and status icons of one player button.
 */
using UnityEngine;

public class MatchButtonsView : MonoBehaviour
{
	public UISprite spriteShirt;
	public UISprite spriteShorts;
	public UISprite spriteShadow;
	public UILabel labelNumber;

	public GameObject iconInjury;
	public GameObject iconSubsIn;
	public GameObject iconSubsOut;
}
