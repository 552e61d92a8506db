/*
 * Drives one confirmation popup that serves two purchases, raising the card capacity and unlocking
 * a card slot. setActionType must be called before showing it. It rewires the confirm button to
 * the matching handler, sets the texture and texts, and shows the gold cost. On success, both
 * handlers reset and refresh the main menu, detail strip and footer, then show the success popup.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

public class SkillCardPopupConfirmExpand : MonoBehaviour
{
    public SkillCardScreen screen;
    public UtilUITextureSwitcher textureSwitcher;
    public UILabel labelTitle;
    public UILabel labelInfo;
    public UILabel costQty;
    public UIButton btnConfirm;

    private bool isInit;
    private SkillCardAction action;
    private BaseSystemConfig.ConfigSkillCard confSkillCards;

    /// <summary>
    /// Lazily caches the skill-card config and action singleton on first use, so setActionType
    /// works even before Awake-time setup.
    /// </summary>
    private void initialize()
    {
        if (!isInit) {
            isInit = true;
            confSkillCards = SystemConfig.GetInstance().config.confSkillCards;
            action = SkillCardAction.GetInstance();
        }
    }
    
    public void setActionType(SkillCardDetailMedium.CardDetailType _type)
    {
        initialize();

        int qtyCost = 0;
        // Clears earlier handlers so only the handler for the current action runs on confirm.
        btnConfirm.onClick.Clear();

        switch(_type) {
        case SkillCardDetailMedium.CardDetailType.AddSlot:
            btnConfirm.onClick.Add(new EventDelegate(doExpandQty));
            textureSwitcher.loadTexture("card_image_expand_slot");
            qtyCost = confSkillCards.costQtyInc;
            labelTitle.text = Localization.Get("0801 Expand Confirm - Title");
            labelInfo.text = string.Format(Localization.Get("0801 Expand Confirm - Info"), confSkillCards.maxQtyInc);
            break;
        case SkillCardDetailMedium.CardDetailType.UnlockSlot:
            btnConfirm.onClick.Add(new EventDelegate(doUnlockSlot));
            textureSwitcher.loadTexture("card_image_unlock_slot");
            // The unlock price depends on how many card slots are currently available.
            qtyCost = confSkillCards.getUnlockSlotCost(UserSelf.GetInstance().getCurrAvailableCardSlots());
            labelTitle.text = Localization.Get("0801 Unlock Slot Confirm - Title");
            labelInfo.text = Localization.Get("0801 Unlock Slot Confirm - Info");
            break;
        }

        // A cost of zero or less is shown as the localized "None" and also keeps confirm disabled.
        costQty.text = (qtyCost <= 0) ? Localization.Get("0000 General - None") : UtilTextFormat.FormatNumber(qtyCost);
        if (UserSelf.GetInstance().gold < qtyCost || qtyCost <= 0) {
            btnConfirm.isEnabled = false;
        } else {
            btnConfirm.isEnabled = true;
        }
    }

    /// <summary>
    /// Only the expand path also rebuilds the inventory card list, which is needed after the
    /// capacity changes.
    /// </summary>
    private void doExpandQty()
    {
        JObject resultObj = action.expandMaxCardQty();

        if ((string)resultObj["error"] == "#0") {
            screen.mainMenu.resetSelected();
            screen.mainMenu.resetSell();
            screen.mainMenu.setDetailCard();
            screen.mainMenu.refresh();
            screen.detailMenu.refresh();
            screen.mainMenu.cardInventory.adjustCardList();
            screen.mainMenu.cardInventory.refresh();
            screen.footer.updateFooter();

            screen.popupConfirmation.showExpandSuccess(SkillCardDetailMedium.CardDetailType.AddSlot);
        } else {
            Debug.LogWarning(resultObj["error"]);
        }
    }
    
    /// <summary>
    /// Reads the slot count and price again at confirm time instead of reusing the values shown
    /// when the popup opened.
    /// </summary>
    private void doUnlockSlot()
    {
        int currAvailableSlotQty = UserSelf.GetInstance().getCurrAvailableCardSlots();
        int unlockPrice = confSkillCards.getUnlockSlotCost(currAvailableSlotQty);
        JObject resultObj = action.unlockCardSlot(currAvailableSlotQty, unlockPrice);
        
        if ((string)resultObj["error"] == "#0") {
            screen.mainMenu.resetSelected();
            screen.mainMenu.resetSell();
            screen.mainMenu.setDetailCard();
            screen.mainMenu.refresh();
            screen.detailMenu.refresh();
            screen.footer.updateFooter();

            screen.popupConfirmation.showExpandSuccess(SkillCardDetailMedium.CardDetailType.UnlockSlot);
        } else {
            Debug.LogWarning(resultObj["error"]);
        }
    }
}
