// Stands in for NGUI: AnimatedColor, a value an animation drives that is passed on to the widget colour.
using UnityEngine;

public class AnimatedColor : MonoBehaviour
{
	public Color color = Color.white;

	void LateUpdate()
	{
		UIWidget w = NGUITools.Existing<UIWidget>(this);
		if (w != null) w.color = color;
	}
}
