// Stands in for NGUI: UIPlayTween. Play runs the tweens of its group on its own object;
// when they have all finished (at once if there are none) it runs onFinished and applies disableWhenFinished.
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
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
		GameObject go = gameObject;
		if (!go.activeInHierarchy)
		{
			if (ifDisabledOnPlay != EnableCondition.EnableThenPlay) return;
			go.SetActive(true);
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
		EventDelegate.Execute(onFinished);
		if (disableWhenFinished != DisableCondition.DoNotDisable && disableWhenFinished == (mForward ? DisableCondition.DisableAfterForward : DisableCondition.DisableAfterReverse) && mTarget != null)
			mTarget.SetActive(false);
	}
}
