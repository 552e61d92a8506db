// Stands in for NGUI: NGUITools helpers the game calls (no sound is played, no collider is resized).
using UnityEngine;

public static class NGUITools
{
	public static float soundVolume = 1f;

	public static AudioSource PlaySound(AudioClip clip) { return null; }

	public static void UpdateWidgetCollider(GameObject go) { }
	public static void UpdateWidgetCollider(GameObject go, bool considerInactive) { }
	public static void UpdateWidgetCollider(BoxCollider box, bool considerInactive) { }

	// A component the object already holds (GetComponent would give a placeholder object a new one).
	internal static T Existing<T>(Component c) where T : Component
	{
		T[] found = c.GetComponents<T>();
		return found.Length > 0 ? found[0] : null;
	}
}
