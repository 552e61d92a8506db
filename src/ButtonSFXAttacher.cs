/*
 * Gives every button and toggle under this object, inactive ones included, a click sound using
 * sfxClip, and skips any control that already has a UIPlaySound so its own clip is kept. It runs
 * on this object at Awake and can be called again for content created later.
 */
using UnityEngine;

public class ButtonSFXAttacher : MonoBehaviour {
	public AudioClip sfxClip;

	void Awake() {
		attachButtonSound(gameObject);
	}

	public void attachButtonSound(GameObject obj){
		
		UIButton[] buttons = obj.GetComponentsInChildren<UIButton>(true);

		foreach (UIButton button in buttons) {
			if (!button.GetComponent<UIPlaySound>()) {
				UIPlaySound audio = button.gameObject.AddComponent<UIPlaySound>();

				audio.audioClip = sfxClip;
			}
		}

		UIToggle[] toggles = obj.GetComponentsInChildren<UIToggle>(true);

		foreach (UIToggle toggle in toggles) {
			if (!toggle.GetComponent<UIPlaySound>()) {
				UIPlaySound audio = toggle.gameObject.AddComponent<UIPlaySound>();

				audio.audioClip = sfxClip;
			}
		}
	}
}
