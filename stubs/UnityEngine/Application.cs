// Stands in for the Unity engine: Application, Screen, SystemInfo and Input (no device: nothing is pressed).
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		static string persistentPath = Path.Combine(Path.GetTempPath(), "unity-player");

		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(persistentPath); return persistentPath; }
			// Unity's property has no setter; this one also sets PlayerPrefs.data to null.
			set { persistentPath = value; PlayerPrefs.data = null; }
		}
		public static bool isEditor { get { return false; } }
		public static string loadedLevelName { get { return Engine.loadedLevel; } }

		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.LoadLevel(name); }
		/// <summary>
		/// Prints the address instead of opening it in a browser as Unity does.
		/// </summary>
		public static void OpenURL(string url) { Console.Out.WriteLine("OpenURL: " + url); }
		public static void Quit() { Engine.quitRequested = true; }
	}

	public enum RuntimePlatform { Android = 11 }

	public static class Screen
	{
		public static int sleepTimeout = -2;
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return "PC"; } }
		public static string deviceName { get { return Environment.MachineName; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		public static int systemMemorySize { get { return 4096; } }
	}

	public static class Input
	{
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static bool GetKey(KeyCode key) { return false; }
		public static bool GetKeyDown(KeyCode key) { return false; }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
	}

	public enum KeyCode
	{
		Escape = 27,
		Alpha1 = 49, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, C = 99, D = 100, S = 115, W = 119, X = 120, Z = 122
	}
}
