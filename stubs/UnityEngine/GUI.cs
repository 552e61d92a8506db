// Stands in for the Unity engine: the immediate-mode GUI (draws nothing; buttons are never pressed).
namespace UnityEngine
{
	public static class GUI
	{
		public static void Label(Rect position, string text) { }
		public static void Box(Rect position, string text) { }
		public static bool Button(Rect position, string text) { return false; }
		public static string TextField(Rect position, string text) { return text; }
		public static string TextArea(Rect position, string text) { return text; }
	}

	public static class GUILayout
	{
		public static void Space(float pixels) { }
		public static string TextArea(string text, params GUILayoutOption[] options) { return text; }
	}

	public sealed class GUILayoutOption { }
}
