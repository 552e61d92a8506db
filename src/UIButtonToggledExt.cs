/*
 * Switches a UIButton between its own colors and this component's normal, hover and pressed colors
 * each time doToggle runs, and optionally recolors extra sprites. Toggling on saves the current
 * colors in savedColors under "original" and "add"+index, and toggling off restores them. toggled
 * starts false, so the first call always saves before any restore. When a UIButtonMulti sits on
 * the same object, the extra sprites' stored enabled colors are swapped too, so its later
 * UpdateColor keeps the toggled look.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIButtonToggledExt : MonoBehaviour {

	public UIButton originalButton;
	public List<UISprite> additionalSprites;
	/// <summary>
	/// Paired by index with additionalSprites; both lists need the same count for the extras to be
	/// recolored.
	/// </summary>
	public List<Color> additionalColors;

	/// <summary>
	/// Default is RGB 224, 200, 150 out of 255, fully opaque.
	/// </summary>
	public Color 	normal 			= new Color( 224.0f/255.0f, 200.0f /255.0f, 150.0f /255.0f, 1.0f);
	public Color 	hover 			= new Color( 224.0f/255.0f, 200.0f /255.0f, 150.0f /255.0f, 1.0f);
	public Color 	pressed 		= new Color( 224.0f/255.0f, 200.0f /255.0f, 150.0f /255.0f, 1.0f);

	private bool toggled;
	private Dictionary<string, SavedColors> savedColors = new Dictionary<string, SavedColors>();

	private UIButtonMulti buttonMulti;

	private class SavedColors {
		public Color normal;
		public Color hover;
		public Color pressed;

		public SavedColors(Color _normal, Color _hover, Color _pressed){
			this.normal = _normal;
			this.hover  = _hover;
			this.pressed = _pressed;
		}

		/// <summary>
		/// Extra sprites save only this normal color.
		/// </summary>
		public SavedColors(Color _normal) {
			this.normal = _normal;
		}
	}



	void  Awake() {
		buttonMulti = gameObject.GetComponent<UIButtonMulti> ();
	}

	public bool isToggled
	{
		get
		{
			return toggled;
		}
	}
	public void doToggle() {

		if (originalButton == null) {
			Debug.LogWarning("UIButtonToggledExt : Original UIButton has not been set");
			return;
		}

		int addSpritesCount = additionalSprites.Count;
		int addColorsCount = additionalColors.Count;
		bool	hasAdditional = false;
		if (addSpritesCount > 0 || addColorsCount > 0) {
			// On a count mismatch the extras are skipped with a warning, but the main button still
			// toggles.
			if (addSpritesCount != addColorsCount) {
				Debug.LogWarning("UIButtonToggledExt : Mismatch Count of Extra Sprites & Colors");
			} else {
				hasAdditional = true;
			}
		}

		toggled = !isToggled;

		if (isToggled) {
			savedColors["original"] = new SavedColors(originalButton.defaultColor, originalButton.hover, originalButton.pressed);
			originalButton.defaultColor = normal;
			originalButton.hover = hover;
			originalButton.pressed = pressed;
			originalButton.UpdateColor (true);
					
			if (hasAdditional) {
				for(int i=0; i<additionalSprites.Count; i++){

					if (buttonMulti != null) {
						// Saves the color UIButtonMulti holds for the sprite, then replaces it;
						// getColor throws if the sprite is not one of its widgets.
						savedColors["add"+i] = new SavedColors( buttonMulti.getColor ( additionalSprites[i].gameObject ) );
						buttonMulti.adjustColor(additionalSprites[i].gameObject, additionalColors[i] );
					} else {
						savedColors["add"+i] = new SavedColors(additionalSprites[i].color);
					}
					additionalSprites[i].color = additionalColors[i];
				}
			}
		}
		else {
			originalButton.defaultColor = savedColors["original"].normal;
			originalButton.hover = savedColors["original"].hover;
			originalButton.pressed = savedColors["original"].pressed;
			originalButton.UpdateColor (true);			
			if (hasAdditional) {			
				for(int i=0; i<additionalSprites.Count; i++){
					if (buttonMulti!=null) {
						// Restores UIButtonMulti's stored color as well, so a later UpdateColor
						// does not bring back the toggled color.
						buttonMulti.adjustColor(additionalSprites[i].gameObject, savedColors["add"+i].normal );
					}

					additionalSprites[i].color = savedColors["add"+i].normal;
				}
			}
		}
	}

}
