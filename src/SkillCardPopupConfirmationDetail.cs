/*
 * Confirmation popup that shows a medium card detail and forwards acceptance to a caller callback.
 * After accepting, it re-registers without a finish callback, so the finish passed to show is
 * dropped.
 */
using UnityEngine;

public class SkillCardPopupConfirmationDetail : PopupConfirmation
{
    public SkillCardDetailMedium detail;
    private PopupConfirmation.AcceptCallback acceptCallback;

    public void show(BaseUserSelf.UserCard card, 
        PopupConfirmation.AcceptCallback accept, PopupConfirmation.FinishCallback finish)
    {
        acceptCallback = accept;
        setCallback(onAccept, finish);
        detail.setCard(card);
        detail.refresh();
    }

    private void onAccept()
    {
        if (acceptCallback != null) {
            acceptCallback();
        }
        setCallback(onAccept, null);
    }
}
