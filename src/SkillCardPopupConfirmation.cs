/*
 * Groups the skill-card popups under a multi-popup base: Awake registers eight popups, and each
 * show method displays one popup and then configures it. While the evolve, level-up or sell
 * confirmations are open, the first footer currency is focused. The hideImmediate override always
 * clears that focus.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillCardPopupConfirmation : BaseMultiPopupControl
{
    public SkillCardScreen screen;
    public SkillCardPopupConfirmationDetail popupEvolve;
    public SkillCardPopupConfirmationDetail popupLevelup;
    public SkillCardPopupSell popupSell;
    public SkillCardPopupInvalidCapacity popupInvalidCapacity;
    public SkillCardPopupConfirmExpand popupConfirmExpand;
    public SkillCardPopupExpandSucess popupExpandSuccess;
    public GeneralPopupSideProgress popupLevelupProgression;
    public GeneralPopupSideProgress popupEvolveProgression;

    private void Awake()
    {
        registerPopup(popupEvolve.gameObject);
        registerPopup(popupLevelup.gameObject);
        registerPopup(popupSell.gameObject);
        registerPopup(popupInvalidCapacity.gameObject);
        registerPopup(popupConfirmExpand.gameObject);
        registerPopup(popupExpandSuccess.gameObject);
        registerPopup(popupLevelupProgression.gameObject);
        registerPopup(popupEvolveProgression.gameObject);
    }

    /// <summary>
    /// Shows the side progress popup and returns its onComplete, so the caller can pass it to the
    /// request and close the popup when the request finishes.
    /// </summary>
    public ActionRequest.RequestCallback showLevelupProgression(ActionRequest.RequestCallback onFinish)
    {
        show(popupLevelupProgression.gameObject);
        popupLevelupProgression.showSidePopup(onFinish);
        return popupLevelupProgression.onComplete;
    }

    public ActionRequest.RequestCallback showEvolveProgression(ActionRequest.RequestCallback onFinish)
    {
        show(popupEvolveProgression.gameObject);
        popupEvolveProgression.showSidePopup(onFinish);
        return popupEvolveProgression.onComplete;
    }

    /// <summary>
    /// Passes the base hide as the finish callback, so the popup group closes when the confirmation
    /// finishes.
    /// </summary>
    public void showEvolve(BaseUserSelf.UserCard card, PopupConfirmation.AcceptCallback callback)
    {
        screen.footer.getFooterCurrency(0).setFocus(true);
        show(popupEvolve.gameObject);
        popupEvolve.show(card, callback, hide);
    }

    public void showLevelup(BaseUserSelf.UserCard card, PopupConfirmation.AcceptCallback callback)
    {
        screen.footer.getFooterCurrency(0).setFocus(true);
        show(popupLevelup.gameObject);
        popupLevelup.show(card, callback, hide);
    }

    /// <summary>
    /// Wraps one card in a list so single and bulk selling share the same popup.
    /// </summary>
    public void showSell(BaseUserSelf.UserCard card)
    {
        List <BaseUserSelf.UserCard> cards = new List <BaseUserSelf.UserCard> ();
        cards.Add(card);
        showSell(cards);
    }

    public void showSell(List <BaseUserSelf.UserCard> cards)
    {
        screen.footer.getFooterCurrency(0).setFocus(true);
        show(popupSell.gameObject);
        popupSell.setCards(cards);
    }

    public void showInvalidCapacityForActivation()
    {
        show(popupInvalidCapacity.gameObject);
        popupInvalidCapacity.adjustInfo();
    }

    /// <summary>
    /// Closes any open popup first, so this one replaces, for example, the invalid-capacity popup.
    /// </summary>
    public void showConfirmExpandCapacity()
    {
        hideImmediate();
        popupConfirmExpand.setActionType(SkillCardDetailMedium.CardDetailType.AddSlot);
        show(popupConfirmExpand.gameObject);
    }
    
    public void showConfirmUnlockCardSlot()
    {
        hideImmediate();
        popupConfirmExpand.setActionType(SkillCardDetailMedium.CardDetailType.UnlockSlot);
        show(popupConfirmExpand.gameObject);
    }

    public void showExpandSuccess(SkillCardDetailMedium.CardDetailType _type)
    {
        hideImmediate();
        popupExpandSuccess.setActionType(_type);
        show(popupExpandSuccess.gameObject);
    }

    /// <summary>
    /// Clears the currency focus before delegating, so every hide path unfocuses it.
    /// </summary>
    protected override void hideImmediate()
    {
        screen.footer.getFooterCurrency(0).setFocus(false);
        base.hideImmediate();
    }
}
