/*
 * Shows or hides a GameObject through its UIPlayTween components, or falls back to SetActive when
 * it has none. Showing plays group 0 forward or group 1 in reverse. Hiding mirrors this: it plays
 * group 1 forward and disables the object after the forward run, or plays group 0 in reverse and
 * disables it after the reverse run.
 */
using UnityEngine;
public class UtilTween
{
    public static void ActivateObject(GameObject obj, bool forward)
    {
        UIPlayTween[] tweeners = obj.GetComponents<UIPlayTween>();
        if (tweeners == null || tweeners.Length == 0)
            obj.SetActive(true);
        else
        {
            foreach (UIPlayTween t in tweeners)
            {
                // Lets a tween start on an inactive object by enabling it first.
                t.ifDisabledOnPlay = AnimationOrTween.EnableCondition.EnableThenPlay;

                if (forward)
                    t.tweenGroup = 0;
                else
                    t.tweenGroup = 1;

                t.Play(forward);
            }
        }
    }
    public static void DeactivateObject(GameObject obj, bool forward)
    {
        UIPlayTween[] tweeners = obj.GetComponents<UIPlayTween>();
        if (tweeners == null || tweeners.Length == 0)
            obj.SetActive(false);
        else
        {
            foreach (UIPlayTween t in tweeners)
            {
                if (forward)
                {
                    t.tweenGroup = 1;
                    // The object is disabled only once the hide tween finishes, not immediately.
                    t.disableWhenFinished = AnimationOrTween.DisableCondition.DisableAfterForward;
                }
                else
                {
                    t.tweenGroup = 0;
                    t.disableWhenFinished = AnimationOrTween.DisableCondition.DisableAfterReverse;
                }

                t.Play(forward);
            }
        }
    }
}
