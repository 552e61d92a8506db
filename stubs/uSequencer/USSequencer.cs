// Stand-in for the uSequencer cutscene sequencer (WellFired): a sequence plays for its Duration on the frame loop,
// at PlaybackRate, fires the events of its timeline (its children) as playback passes them, then raises
// PlaybackFinished. Nothing is drawn.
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
			float from = runningTime;
			runningTime += Time.deltaTime * PlaybackRate;
			foreach (USEventBase e in GetComponentsInChildren<USEventBase>(true)) {
				if (playing && e.FireTime >= from && e.FireTime < runningTime) { e.FireEvent(); }
			}
			if (playing && runningTime >= Duration) {
				playing = false;
				runningTime = 0f;
				if (PlaybackFinished != null) { PlaybackFinished(this); }
			}
		}
	}

	// An event on a sequence's timeline, fired once as playback passes its FireTime.
	public abstract class USEventBase : MonoBehaviour {
		public float FireTime;
		public abstract void FireEvent();
	}

	// A timeline event that sends a message to its receiver.
	public class USSendMessageEvent : USEventBase {
		public GameObject receiver;
		public string action;
		public override void FireEvent() { receiver.SendMessage(action); }
	}
}
