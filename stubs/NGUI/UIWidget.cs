// Stands in for NGUI: UIWidget, the base of drawn elements; it holds colour, size and anchors and draws nothing.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	[System.Serializable]
	public class AnchorPoint
	{
		public void Set(Transform parent, float relative, float absolute) { }
	}

	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint();
	public AnchorPoint bottomAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint();

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth;

	public Color color { get { return mColor; } set { mColor = value; } }
	public float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public int width { get { return mWidth; } set { mWidth = value; } }
	public int height { get { return mHeight; } set { mHeight = value; } }
	public int depth { get { return mDepth; } set { mDepth = value; } }

	/// <summary>
	/// These do nothing in this stub, whereas NGUI's versions refresh the widget's drawing and
	/// anchored position.
	/// </summary>
	public void Invalidate(bool includeChildren) { }
	public void ResetAnchors() { }
	public void UpdateAnchors() { }
}
