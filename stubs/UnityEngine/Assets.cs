// Stands in for the Unity engine: assets (textures, materials, meshes, sounds, clips, text) as blank values, and Resources.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { }
		internal Texture2D() { }
		/// <summary>
		/// Ignores the bytes and reports success, while Unity decodes PNG or JPG data into the
		/// texture.
		/// </summary>
		public bool LoadImage(byte[] bytes) { return true; }
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { }
		internal RenderTexture() { }
	}

	public enum TextureFormat { DXT1 = 10 }

	public class Shader : Object
	{
		/// <summary>
		/// Gives a shader for any name, while Unity returns null when no shader of that name
		/// exists.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Material(Shader shader) { }
		internal Material() { }
		public void SetColor(string propertyName, Color value) { }
	}

	public class Mesh : Object { }

	public class AudioClip : Object
	{
		public float length;
	}

	public class TextAsset : Object
	{
		public string text = "";
	}

	public class AnimationClip : Object
	{
		public WrapMode wrapMode;
		public float length;
	}

	public enum WrapMode { Default = 0, Loop = 2, ClampForever = 8 }

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject o = (ScriptableObject)Activator.CreateInstance(type, true);
			o.name = "";
			foreach (System.Reflection.FieldInfo f in Engine.SerializedFields(type))
				if (f.GetValue(o) == null && !typeof(Object).IsAssignableFrom(f.FieldType)) f.SetValue(o, Engine.Blank(f.FieldType, 0));
			return o;
		}
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(GameObject)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = systemTypeInstance.FullName + ":" + path;
			Object o;
			if (!cache.TryGetValue(key, out o) || o == null) cache[key] = o = Engine.Prefab(systemTypeInstance, path);
			return o;
		}
		public static T[] FindObjectsOfTypeAll<T>() where T : Object { return Engine.FindAll(typeof(T), true).ConvertAll(o => (T)o).ToArray(); }
	}
}
