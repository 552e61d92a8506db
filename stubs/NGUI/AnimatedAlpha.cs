// Stands in for NGUI: AnimatedAlpha, a value an animation drives that is passed on to the widget or panel alpha.
using UnityEngine;

public class AnimatedAlpha : MonoBehaviour
{
	public float alpha = 1f;

	void LateUpdate()
	{
		UIWidget w = NGUITools.Existing<UIWidget>(this);
		if (w != null) w.alpha = alpha;
		UIPanel p = NGUITools.Existing<UIPanel>(this);
		if (p != null) p.alpha = alpha;
	}
}
