// Stands in for NGUI: UIPlayTween. Play runs the tweens of its group on the target (its own object unless set);
// when they have all finished (at once if there are none) it runs onFinished and applies disableWhenFinished.
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
	public static UIPlayTween current;

	// Set by code only: a scene would leave it empty to mean this object, so it gets no placeholder.
	[System.NonSerialized] public GameObject tweenTarget;
	public int tweenGroup;
	public Trigger trigger = Trigger.OnClick;
	public EnableCondition ifDisabledOnPlay = EnableCondition.DoNothing;
	public DisableCondition disableWhenFinished = DisableCondition.DoNotDisable;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	int mActive;
	bool mForward;
	GameObject mTarget;

	void OnClick()
	{
		if (enabled && trigger == Trigger.OnClick) Play(true);
	}

	public void Play(bool forward)
	{
		GameObject go = tweenTarget == null ? gameObject : tweenTarget;
		if (!go.activeInHierarchy)
		{
			if (ifDisabledOnPlay == EnableCondition.EnableThenPlay) go.SetActive(true);
			else if (ifDisabledOnPlay != EnableCondition.IgnoreDisabledState) return;
		}
		mTarget = go;
		mForward = forward;
		mActive = 0;
		foreach (UITweener tw in go.GetComponents<UITweener>())
		{
			if (tw.tweenGroup != tweenGroup) continue;
			++mActive;
			EventDelegate.Add(tw.onFinished, OnTweenFinished, true);
			tw.Play(forward);
		}
		if (mActive == 0) Finish();
	}

	void OnTweenFinished()
	{
		if (--mActive == 0) Finish();
	}

	void Finish()
	{
		UIPlayTween prev = current;
		current = this;
		EventDelegate.Execute(onFinished);
		current = prev;
		if (disableWhenFinished != DisableCondition.DoNotDisable && (int)disableWhenFinished == (mForward ? 1 : -1) && mTarget != null)
			mTarget.SetActive(false);
	}
}
