using UnityEngine;

// The background music player, kept across scenes. One instance lives at a time; a second one
// (a scene loaded again) destroys itself. Cutscenes play their own track over a paused main track.
public class BGMControl : MonoBehaviour {

	private static BGMControl Instance;

	public AudioSource bgmSource;
	public AudioSource cutsceneSource;

	public static BGMControl GetInstance() {
		return Instance;
	}

	public static void SetVolume(float volume) {
		if (Instance != null) {
			Instance.bgmSource.volume = volume;
			Instance.cutsceneSource.volume = volume;
		}
	}

	void Awake() {
		if (Instance != null && Instance != this) {
			Destroy(gameObject);
			return;
		}

		Instance = this;
		DontDestroyOnLoad(gameObject);

		bgmSource.loop = true;
		cutsceneSource.loop = true;
		SetVolume(UserPersistence.GetInstance().soundSetting.getBgmVolume());
		startBgm();
	}

	void OnDestroy() {
		if (Instance == this) {
			Instance = null;
		}
	}

	public void startBgm() {
		if (!bgmSource.isPlaying) {
			bgmSource.Play();
		}
	}

	public void stopBgm() {
		bgmSource.Stop();
	}

	public void startCutsceneBGM(AudioClip clip) {
		bgmSource.Stop();
		cutsceneSource.Stop();
		cutsceneSource.clip = clip;
		cutsceneSource.Play();
	}

	public void stopCutsceneBGM() {
		if (cutsceneSource.isPlaying) {
			cutsceneSource.Stop();
			bgmSource.Play();
		}
	}
}
