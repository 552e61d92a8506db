// Stands in for NGUI: UIAtlas, the sprite sheet a UISprite names (no images here).
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	UIAtlas mReplacement;

	public UIAtlas replacement { get { return mReplacement; } set { mReplacement = value; } }
}
