/*
 * Confirmation popup that shows a medium card detail and hands the accept and finish callbacks
 * straight to the base.
 */
using UnityEngine;

public class SkillCardPopupConfirmationEvolve : PopupConfirmation
{
    public SkillCardDetailMedium detail;

    public void show(BaseUserSelf.UserCard card, 
        PopupConfirmation.AcceptCallback accept, PopupConfirmation.FinishCallback finish)
    {
        setCallback(accept, finish);
        detail.setCard(card);
        detail.refresh();
    }
}
