/*
 * While enabled, registers this component on BackSubMenu's back stack, so a back action can call
 * execute to replay its click behaviour. Awake collects sibling UIButtons, UIEventTriggers and
 * only the UIPlayTweens triggered on click. Awake turns empty arrays into null, so a null field
 * means there are no targets of that kind. stopBack registers the component even with no targets,
 * in which case execute does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class UtilBack : MonoBehaviour {
	
	private UIButton[] targetButton = null;
	private UIEventTrigger[] targetEvent = null;
	private UIPlayTween[] targetTween = null;
	
	public bool stopBack = false;

	void Awake () {
		targetButton = GetComponents < UIButton > ();
		targetEvent = GetComponents < UIEventTrigger > ();
		targetTween = GetComponents < UIPlayTween > ();
		if (targetButton != null && targetButton.Length == 0) {
			targetButton = null;
		}
		if (targetEvent != null && targetEvent.Length == 0) {
			targetEvent = null;
		}
		if (targetTween != null) {
			if (targetTween.Length == 0) {
				targetTween = null;
			} else {
				List < UIPlayTween > tweens = new List<UIPlayTween>();
				foreach (UIPlayTween tween in targetTween) {
					// Tweens with other triggers are left out, because execute only stands in for
					// a click.
					if (tween.trigger == AnimationOrTween.Trigger.OnClick) {
						tweens.Add(tween);
					}
				}
				
				if (tweens.Count > 0) {
					targetTween = tweens.ToArray();
				} else {
					targetTween = null;
				}
			}
		}
	}
	
	/// <summary>
	/// OnDisable uses the same condition as this method so that each add to the back stack has a
	/// matching remove.
	/// </summary>
	void OnEnable () {
		if (
			stopBack || 
			targetButton != null || targetTween != null || targetEvent != null) {
			
			BackSubMenu.AddBackStack (this);
		}
	}

	void OnDisable () {
		if (
			stopBack || 
			targetButton != null || targetTween != null || targetEvent != null) {
			
			BackSubMenu.RemoveBackStack (this);
		}
	}
	
	/// <summary>
	/// Runs every button's and trigger's onClick delegates, then plays each click tween forward.
	/// </summary>
	public void execute () {
		if (targetButton != null) {
			foreach (UIButton btn in targetButton) {
				EventDelegate.Execute (btn.onClick);
			}
		}
		if (targetEvent != null) {
			foreach (UIEventTrigger trigger in targetEvent) {
				EventDelegate.Execute (trigger.onClick);
			}
		}
		if (targetTween != null) {
			foreach (UIPlayTween tween in targetTween) {
				tween.Play (true);
			}
		}
	}
}
