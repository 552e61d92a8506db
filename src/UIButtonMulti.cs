/*
 * Remembers each widget's enabled color at startup and tweens the widgets between those colors and
 * one shared disabledColor. Other components can read or replace a stored enabled color by widget
 * GameObject.
 */
using System;
using UnityEngine;

public class UIButtonMulti : MonoBehaviour
{
	public Color disabledColor;
	public UIWidget[] buttonWidgets;
	private Color[] widgetColors;
	private bool	isInit;
	
	/// <summary>
	/// The isInit guard lets UpdateColor run this before Unity calls Awake, and colors are captured
	/// only once. With no widgets, widgetColors stays null.
	/// </summary>
	void Awake()
	{
		if ( !isInit )
		{
			int numWidget	=	this.buttonWidgets.Length;
			if ( numWidget	>	0 )
			{
				this.widgetColors	=	new Color[numWidget];
				for ( int i = 0; i < numWidget; ++i )
				{
					this.widgetColors[i]	=	this.buttonWidgets[i].color;
				}
			}
		}
		
		
		this.isInit	=	true;
	}
	
	public void UpdateColor ( bool shouldBeEnabled, bool immediate = false )
	{
		if ( !this.isInit )
		{
			this.Awake();
		}
		
		int numWidget	=	this.buttonWidgets.Length;
		if ( numWidget	>	0 && this.widgetColors.Length > 0 )
		{
			for ( int i = 0; i < numWidget; ++i )
			{
				Color c = shouldBeEnabled ? this.widgetColors[i] : this.disabledColor;
				TweenColor tw = TweenColor.Begin(this.buttonWidgets[i].gameObject, 0.15f, c);
				
				if ( tw != null )
				{
					if (immediate)
					{
						tw.value = c;
						tw.enabled = false;
					}
				}
			}
		}
	}

	/// <summary>
	/// Changes only the stored enabled color, which takes effect on the next enabling UpdateColor.
	/// An unknown object is ignored.
	/// </summary>
	public void adjustColor ( GameObject obj, Color color )
	{
		int numWidget	=	this.buttonWidgets.Length;
		if ( numWidget	>	0 )
		{
			for ( int i = 0; i < numWidget; ++i )
			{
				if (this.buttonWidgets[i].gameObject == obj)
				{
					this.widgetColors[i] = color;
					break;
				}
			}
		}
	}

	public Color getColor ( GameObject obj )
	{
		int numWidget	=	this.buttonWidgets.Length;
		if ( numWidget	>	0 )
		{
			for ( int i = 0; i < numWidget; ++i )
			{
				if (this.buttonWidgets[i].gameObject == obj)
				{
					return this.widgetColors[i];
				}
			}
		}
		
		// Thrown when obj is not one of buttonWidgets.
		throw new Exception("No Object Found");
	}

}
