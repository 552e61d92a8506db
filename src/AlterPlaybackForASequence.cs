/*
 * Lowers the sequence's playback rate by one unit per second during the first five seconds, about
 * five in total.
 */
using UnityEngine;
using WellFired;

public class AlterPlaybackForASequence : MonoBehaviour
{
	public USSequencer sequence;

	private float runningTime;

	private void Update()
	{
		this.runningTime += Time.deltaTime;
		if (!this.sequence || this.runningTime > 5f)
		{
			return;
		}
		this.sequence.PlaybackRate -= Time.deltaTime * 1f;
	}
}
