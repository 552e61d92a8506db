// Stands in for NGUI: UIPlaySound, which plays a click sound (no sound here).
using UnityEngine;

public class UIPlaySound : MonoBehaviour
{
	public AudioClip audioClip;

	public void Play() { NGUITools.PlaySound(audioClip); }
}
