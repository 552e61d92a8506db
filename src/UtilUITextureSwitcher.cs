/*
 * Shows a background texture on the attached NGUI UITexture, fetched by name through the switcher
 * control. Start clears the texture and then loads the stored name, so a name passed to
 * loadTexture before Start is only remembered for that first load.
 */
using UnityEngine;

public class UtilUITextureSwitcher : MonoBehaviour {
	public UtilUITextureSwitcherControl uiTextureSwitcherControl;
	public Texture texture; // not use (exclusive purpose in Inspector mode).
	public string textureName;
	public bool textureSharing = false;

	[HideInInspector]
	public UITexture currTexture;

	void Start () {
		currTexture = this.GetComponent<UITexture>();
		currTexture.mainTexture = null;

		loadTexture(textureName);
	}

	public void loadTexture(string name) {
		if (currTexture == null) {
			textureName = name;
			return;
		}

		// An empty or null name blanks the texture but leaves the previous textureName in place.
		if (string.IsNullOrEmpty(name)) {
			currTexture.mainTexture = null;
			return;
		}

		textureName = name;
		currTexture.mainTexture = uiTextureSwitcherControl.loadReplacementTexture(name, textureSharing);

		if (currTexture.mainTexture == null) {
			Debug.LogWarning("Load Texture Return Null Texture (Texture Not Found) ["+name+"]", this);
		}
	}

	/// <summary>
	/// Picking a texture in the Inspector records its name, previews it, then clears the field so
	/// only the name is stored.
	/// </summary>
	void OnValidate() {
		if (texture != null) {
			textureName = texture.name;
			this.GetComponent<UITexture>().mainTexture = texture;
			texture = null;
		}
	}
}
