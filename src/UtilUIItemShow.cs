/*
 * Turns NGUI press events into item callbacks. A press starts a 0.5 second long-press coroutine if
 * a tooltip callback exists, and the tooltip is shown when it completes. Release stops the
 * coroutine, calls onHideTooltip if one was started, then fires the release callback. It fires
 * select only if the touch never dragged outside the item. Dragging out sets outOfBound and either
 * hides an active tooltip or cancels the pending timer.
 */
using System.Collections;
using UnityEngine;

public class UtilUIItemShow : MonoBehaviour
{
    private const float LONG_PRESS_TIME = 0.5f;

    public delegate void OnAction();

    [HideInInspector]
    public OnAction onShowTooltip;

    [HideInInspector]
    public OnAction onHideTooltip;

    [HideInInspector]
    public OnAction onItemSelect;

    [HideInInspector]
    public OnAction onItemPress;

    [HideInInspector]
    public OnAction onItemRelease;

    private bool outOfBound;
    private bool tooltipActive;

    private IEnumerator longPressRoutine;

    void OnPress(bool pressed)
    {
        if (pressed)
            onPress();
        else
            onRelease();
    }

    void OnDragOut()
    {
        // Reacts only when this object is the one being pressed.
        if (UICamera.currentTouch.pressed == gameObject)
        {
            outOfBound = true;

            if (tooltipActive && onHideTooltip != null)
                onHideTooltip();
            else if (!tooltipActive && longPressRoutine != null)
                StopCoroutine(longPressRoutine);
        }
    }

    private void onPress()
    {
        // Both flags reset on every press so state from the previous touch does not carry over.
        outOfBound = false;
        tooltipActive = false;

        if (onShowTooltip != null)
        {
            longPressRoutine = waitLongPress();
            StartCoroutine(longPressRoutine);
        }

        if (onItemPress != null)
            onItemPress();
    }

    private void onRelease()
    {
        // The tooltip hide callback runs whenever a long-press was started, even if the timer had
        // not yet fired.
        if (longPressRoutine != null)
        {
            StopCoroutine(longPressRoutine);
            longPressRoutine = null;

            if (onHideTooltip != null)
                onHideTooltip();
        }

        if (onItemRelease != null)
            onItemRelease();

        // A drag-out suppresses selection, but the release callback above still fires.
        if (!outOfBound && onItemSelect != null)
            onItemSelect();
    }

    private IEnumerator waitLongPress()
    {
        yield return new WaitForSeconds(LONG_PRESS_TIME);
        tooltipActive = true;
        onShowTooltip();
    }
}
