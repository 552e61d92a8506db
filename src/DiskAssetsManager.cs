/*
 * Textures are read from disk once per path and kept in a static cache until Reset. The material
 * and ScriptableObject getters load by name from Resources instead.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

// Answers the downloaded assets (under Application.persistentDataPath); asset bundles are not read
// here, their getters answer blank placeholders.
public class DiskAssetsManager {

	private static Dictionary<string, Texture2D> textureCache = new Dictionary<string, Texture2D>();

	public static void Reset() {
		textureCache.Clear();
	}

	public static Texture2D GetTextureFromDisk(string path) {
		// A path is cached even when its file is missing, so the blank texture keeps being
		// returned until Reset, even after the file appears.
		if (textureCache.ContainsKey(path)) {
			return textureCache[path];
		}

		// LoadImage resizes this 1x1 texture to the image's size. When no file exists, the texture
		// stays 1x1.
		Texture2D texture = new Texture2D(1, 1);
		texture.name = Path.GetFileNameWithoutExtension(path);
		string fullPath = Path.Combine(Application.persistentDataPath, path);
		if (File.Exists(fullPath)) {
			texture.LoadImage(File.ReadAllBytes(fullPath));
		}

		textureCache.Add(path, texture);
		return texture;
	}

	public static GameObject GetEquipmentFromAssetBundle(string assetName) {
		GameObject equipment = new GameObject(assetName);
		equipment.AddComponent<SkinnedMeshRenderer>();
		return equipment;
	}

	public static Material GetMaterialFromAssetBundle(string assetName) {
		return Resources.Load<Material>(assetName);
	}

	public static T GetScriptableObjectFromAssetBundle<T>(string assetName) where T : Object {
		return Resources.Load<T>(assetName);
	}
}
