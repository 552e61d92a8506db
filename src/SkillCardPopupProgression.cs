/*
 * Shows a large card detail and runs a stored callback when finished.
 */
using UnityEngine;

public class SkillCardPopupProgression : MonoBehaviour
{
    public delegate void OnFinish();

    public SkillCardDetailLarge detail;

    private OnFinish onFinish;

    public void show(BaseUserSelf.UserCard card, OnFinish callback)
    {        
        onFinish = callback;
        detail.setCard(card);
        detail.refresh();
    }

    /// <summary>
    /// Hides the popup before calling back, then clears the callback, so a second finish does
    /// nothing.
    /// </summary>
    public void finish()
    {
        gameObject.SetActive(false);

        if (onFinish != null) {
            onFinish();
        }
        onFinish = null;
    }
}
