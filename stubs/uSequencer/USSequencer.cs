// Stand-in for the uSequencer cutscene sequencer (WellFired): a sequence plays for its Duration on the frame loop,
// at PlaybackRate, then raises PlaybackFinished. Nothing is drawn.
using UnityEngine;

namespace WellFired {
	public class USSequencer : MonoBehaviour {
		public delegate void PlaybackDelegate(USSequencer sequencer);

		public PlaybackDelegate PlaybackFinished;
		public float Duration = 1f;
		public float PlaybackRate = 1f;

		float runningTime;
		bool playing;

		public bool IsPlaying { get { return playing; } }

		public void Play() { playing = true; }
		public void Pause() { playing = false; }

		public void Stop() {
			playing = false;
			runningTime = 0f;
		}

		public void SetPlaybackTime(float time) { runningTime = Mathf.Clamp(time, 0f, Duration); }

		void Update() {
			if (!playing) { return; }
			runningTime += Time.deltaTime * PlaybackRate;
			if (runningTime >= Duration) {
				playing = false;
				runningTime = 0f;
				if (PlaybackFinished != null) { PlaybackFinished(this); }
			}
		}
	}
}
