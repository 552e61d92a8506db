using UnityEngine;

// Sound of a two-way toggle button: one clip when it opens (forward), another when it closes (reverse).
public class PlaySoundToggle : MonoBehaviour {

	public AudioClip soundForward;
	public AudioClip soundReverse;

	public void playForward() {
		NGUITools.PlaySound(soundForward);
	}

	public void playReverse() {
		NGUITools.PlaySound(soundReverse);
	}
}
