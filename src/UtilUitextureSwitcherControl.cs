/*
 * Loads background textures by name, either from bundled Resources in the SD or HD folder chosen
 * by the quality setting, or from disk through a prefix and an extension. With sharing on, each
 * control caches results by name. A static list of controls that hold cached entries lets
 * CleanAllSharedTexture empty every cache at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class UtilUITextureSwitcherControl : MonoBehaviour {
	public UtilQualityControl qualityControl;

	public bool loadFromExternal = false;

	public string extFolderPrefix;
	public string extFileExtension;

	private Dictionary<string, Texture> sharedTexture = new Dictionary<string, Texture>();

	public string pathFolderSD = "03 SD Asset/Texture Background/"; // + file name
	public string pathFolderHD = "04 HD Asset/Texture Background/"; // + file name

	private static List<UtilUITextureSwitcherControl> loadedControl = new List<UtilUITextureSwitcherControl>();

	public static void CleanAllSharedTexture() {
		foreach (UtilUITextureSwitcherControl control in loadedControl) {
			control.cleanSharedTexture();
		}
		loadedControl.Clear();
	}

	public void cleanSharedTexture() {
		sharedTexture.Clear();
	}

	public Texture loadReplacementTexture(string textureName, bool textureSharing) {
		if (!textureSharing) {
			return loadReplacementTexture(textureName);
		}

		// A cached null is returned as well, so a missing texture is not looked up again until the
		// cache is cleared.
		if (sharedTexture.ContainsKey(textureName)) {
			return sharedTexture[textureName];
		}

		Texture texture = loadReplacementTexture(textureName);
		sharedTexture.Add(textureName, texture);
		if (!loadedControl.Contains(this)) {
			loadedControl.Add(this);
		}

		return texture;
	}

	public Texture loadReplacementTexture(string textureName) {
		Texture texture;
		if (!loadFromExternal) {
			// Resources.Load takes a path relative to a Resources folder, without a file
			// extension.
			string path = qualityControl.desiredQuality == UtilQualityControl.Quality.HD ? pathFolderHD + textureName : pathFolderSD + textureName;

			texture = (Texture) Resources.Load(path, typeof(Texture));
		} else {
			// For example prefix "bg/", name "city" and extension ".png" give "bg/city.png".
			string pathExternal = extFolderPrefix + textureName + extFileExtension;
			
			texture = DiskAssetsManager.GetTextureFromDisk(pathExternal);
		}
		
		return texture;	
	}
}
