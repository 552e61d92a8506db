// Stands in for NGUI: UIPlayAnimation. Play starts clipName on the Animation of its object and, once the engine
// reports the clip no longer playing, runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public class UIPlayAnimation : MonoBehaviour
{
	public string clipName;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	Animation mAnim;
	string mPlaying;

	// Unity 4's Component.animation: the Animation on this object.
	public Animation animation
	{
		get
		{
			if (mAnim == null) mAnim = GetComponent<Animation>();
			if (mAnim == null) mAnim = gameObject.AddComponent<Animation>();
			return mAnim;
		}
	}

	public void Play(bool forward) { Play(forward, true); }

	public void Play(bool forward, bool onlyIfDifferent)
	{
		Animation anim = animation;
		string clip = string.IsNullOrEmpty(clipName) ? (anim.clip != null ? anim.clip.name : "") : clipName;
		if (!(onlyIfDifferent && anim.IsPlaying(clip))) anim.Play(clip);
		mPlaying = clip;
	}

	void Update()
	{
		if (mPlaying == null || animation.IsPlaying(mPlaying)) return;
		mPlaying = null;
		EventDelegate.Execute(onFinished);
	}
}
