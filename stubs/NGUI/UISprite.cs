// Stands in for NGUI: UISprite, an atlas sprite widget that keeps its sprite name and fill and draws nothing.
using UnityEngine;

public class UISprite : UIWidget
{
	[SerializeField] string mSpriteName = "";
	[SerializeField] float mFillAmount = 1f;
	UIAtlas mAtlas;

	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
}
