// Stands in for NGUI: UIButton; a click (the OnClick message) runs its onClick delegates while it is enabled.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// OnClick runs onClick only while isEnabled, with current set to this button and restored
/// afterwards; defaultColor is taken from the widget on first use.
/// </summary>
public class UIButton : MonoBehaviour
{
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();
	public Color hover = Color.white;
	public Color pressed = Color.white;
	public Color disabledColor = Color.gray;

	bool mInit, mEnabled = true;
	Color mDefaultColor = Color.white;

	public Color defaultColor
	{
		get { Init(); return mDefaultColor; }
		set { Init(); mDefaultColor = value; }
	}

	public bool isEnabled
	{
		get
		{
			if (!enabled || !mEnabled) return false;
			Collider col = NGUITools.Existing<Collider>(this);
			return col == null || col.enabled;
		}
		set
		{
			mEnabled = value;
			Collider col = NGUITools.Existing<Collider>(this);
			if (col != null) col.enabled = value;
			UpdateColor(true);
		}
	}

	void Init()
	{
		if (mInit) return;
		mInit = true;
		UIWidget w = NGUITools.Existing<UIWidget>(this);
		if (w != null) mDefaultColor = w.color;
	}

	public void UpdateColor(bool instant)
	{
		UIWidget w = NGUITools.Existing<UIWidget>(this);
		if (w != null) w.color = isEnabled ? defaultColor : disabledColor;
	}

	void OnClick()
	{
		if (!isEnabled) return;
		UIButton prev = current;
		current = this;
		EventDelegate.Execute(onClick);
		current = prev;
	}
}
