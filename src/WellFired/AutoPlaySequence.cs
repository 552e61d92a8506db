/*
 * Plays the assigned sequence once, after the given delay in seconds counted from the first
 * update.
 */
using UnityEngine;

namespace WellFired
{
	public class AutoPlaySequence : MonoBehaviour
	{
		public USSequencer sequence;

		public float delay = 1f;

		private float currentTime;

		private bool hasPlayed;

		private void Start()
		{
			if (!this.sequence)
			{
				UnityEngine.Debug.LogError("You have added an AutoPlaySequence, however you haven't assigned it a sequence", base.gameObject);
			}
		}

		private void Update()
		{
			if (this.hasPlayed)
			{
				return;
			}
			this.currentTime += Time.deltaTime;
			// Without an assigned sequence the timer keeps running and nothing plays; after one
			// play, hasPlayed stops the timer for good.
			if (this.currentTime >= this.delay && this.sequence)
			{
				this.sequence.Play();
				this.hasPlayed = true;
			}
		}
	}
}
