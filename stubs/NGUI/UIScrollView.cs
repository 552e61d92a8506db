// Stands in for NGUI: UIScrollView. Nothing is laid out, so its content has no extent: moving shifts the content and
// its panel's clip offset, and resetting or restricting to bounds brings the content back to where it started.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
	public enum DragEffect { None, MomentumAndSpring }

	public delegate void OnDragNotification();

	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
	public OnDragNotification onDragFinished;

	Vector3 mMoved = Vector3.zero;

	public Vector3 currentMomentum { get { return Vector3.zero; } }

	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition = transform.localPosition + relative;
		mMoved = mMoved + relative;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			Vector2 co = panel.clipOffset;
			co.x -= relative.x;
			co.y -= relative.y;
			panel.clipOffset = co;
		}
	}

	public void ResetPosition() { MoveRelative(Vector3.zero - mMoved); }

	public bool RestrictWithinBounds(bool instant) { return RestrictWithinBounds(instant, true, true); }

	public bool RestrictWithinBounds(bool instant, bool horizontal, bool vertical)
	{
		Vector3 back = new Vector3(horizontal ? -mMoved.x : 0f, vertical ? -mMoved.y : 0f, 0f);
		if (back.x == 0f && back.y == 0f) return false;
		MoveRelative(back);
		return true;
	}

	public void Press(bool pressed) { }
	public void UpdateScrollbars() { }
	public void UpdateScrollbars(bool recalculateBounds) { }
	public void UpdatePosition() { }
}
