/*
 * Drives the skill card main menu: the active card slots, the combined playstyle icons, the card
 * inventory grid, a sell mode, and the buttons for the selected card. refresh runs the adjust
 * steps in a fixed order, so a later step such as adjustSellCards can override footer state set by
 * adjustSelected. Selection arrives from SkillCardInventory callbacks into selectedCardsList,
 * whose first entry is the card acted on. The sell list is shared with the inventory by reference,
 * so the marks and the preview come from one list. Update refreshes again when the earliest active
 * slot time is reached.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class SkillCardMainMenu : MonoBehaviour
{
    /// <summary>
    /// Cap on the number of cards queued for sale; clicks past it are ignored.
    /// </summary>
    private const int MAX_SELL_CARDS = 9;

    public SkillCardScreen screen;

    public UILabel capacityLabel;
    public UILabel slotNumberLabel;
    public GameObject activeCardObject;
    public UIToggle sellToggle;
    public GameObject sellObject;

    public List<SkillCardDetailMedium> activeCardDetails;
    public List<UISprite> playstyleSprites;
    public List<SkillCardDetailMedium> sellCardDetails;
    public UILabel sellAmountLabel;

    public SkillCardInventory cardInventory;
    public UIButton detailButton;
    public UIPlayTween tweenActivateCard;
    public UIPlayTween[] tweenActivatePStyle;

    public UIButton evolveButton;
    public FeatureLock evolveLock;
    public UIButton levelupButton;
    public FeatureLock levelupLock;

    private SkillCardAction action;
    private UserSelf user;
    private SystemCard systemCard;
    private List<BaseUserSelf.UserCard> selectedCardsList;
    private List<BaseUserSelf.UserCard> sellCardsList;
    /// <summary>
    /// Indices of playstyle icons whose sprite changed; useSkillCard reads these to play their
    /// tweens.
    /// </summary>
    private List<int> changedPlaystyle;
    private bool isSellMode = false;
    private bool isInit = false;
    /// <summary>
    /// Earliest activeTime among the active slots; int.MaxValue means nothing is pending.
    /// </summary>
    private int nextUpdate = int.MaxValue;

    /*
     * Unity Methods
     **/
    void Awake()
    {
        action = SkillCardAction.GetInstance();
        user = UserSelf.GetInstance();
        systemCard = SystemCard.GetInstance();
        selectedCardsList = new List<BaseUserSelf.UserCard>();
        sellCardsList = new List<BaseUserSelf.UserCard>();
        changedPlaystyle = new List<int>();
        // The inventory's add-slot cell opens the capacity expansion confirmation.
        cardInventory.OnBtnAddSlotClick = new EventDelegate(screen.popupConfirmation.showConfirmExpandCapacity);
        // Gates the adjust steps that need the cached instances.
        isInit = true;
    }

    void OnEnable()
    {
        screen.setFooterInfo(false);
        screen.footer.showCurrency(FooterMenu.FooterCur.M_HONOR);
        refresh();
    }

    void Update()
    {
        if (nextUpdate < int.MaxValue)
        {
            int ts = UtilTime.GetCurrentTimestamp();

            // The marker is reset before refresh so that adjustActiveCards can compute the next
            // one.
            if (ts >= nextUpdate)
            {
                nextUpdate = int.MaxValue;
                refresh();
            }
        }
    }

    /*
     * Private Methods
     **/
    private void adjustActiveCards()
    {
        Debug.Log("adjust active cards");
        if (!isInit)
        {
            return;
        }

        user.checkCardSlots();
        // The slot list is indexed in parallel with activeCardDetails, so it needs at least as
        // many entries.
        List<BaseUser.UserCardSlot> slots = user.cardSlots;
        for (int i = 0; i < activeCardDetails.Count; i++)
        {
            SkillCardDetailMedium detail = activeCardDetails[i];
            detail.setOnClick(null);

            if (slots[i].active)
            {
                // This only lowers the marker, so the earliest active time among the slots wins.
                nextUpdate = Mathf.Min(nextUpdate, slots[i].details.activeTime);
                BaseUserSelf.UserCard card = user.getCardFromActiveCardIndex(i);
                if (card == null)
                {
                    // An active slot with no card: its cell keeps its old state and is not
                    // refreshed.
                    continue;
                }

                detail.setCard(card);
                detail.setOnClick(onClickActiveCard);
            }
            else
            {
                detail.setCardNull();

                // For an inactive slot, availability picks the cell type: an available slot shows
                // Empty, the first unavailable slot after an available one becomes the clickable
                // unlock cell, and the rest are Locked. Example: availability [true, true, false,
                // false] gives Empty, Empty, UnlockSlot, Locked.
                if (slots[i].available)
                {
                    detail.setType(SkillCardDetailMedium.CardDetailType.Empty);
                }
                else if (i > 0 && slots[i - 1].available)
                {
                    detail.setType(SkillCardDetailMedium.CardDetailType.UnlockSlot);
                    detail.setOnClick(onUnlock);
                }
                else
                {
                    detail.setType(SkillCardDetailMedium.CardDetailType.Locked);
                }
            }

            detail.refresh();
        }
    }

    private void onUnlock(SkillCardDetailMedium card)
    {
        screen.popupConfirmation.showConfirmUnlockCardSlot();
    }

    private void onClickActiveCard(SkillCardDetailMedium card)
    {
        // A cell's position in activeCardDetails is the active card index.
        int index = activeCardDetails.IndexOf(card);
        BaseUserSelf.UserCard userCard = user.getCardFromActiveCardIndex(index);
        cardInventory.scrollToRow(userCard);
        setSelectedCard(userCard);
    }

    private void adjustPlaystyle()
    {
        BasePlaystyle total = user.getTotalPlaystyle();
        List<string> spriteList = action.getPlaystyleSpriteName(total, false);

        // Entries past the end of spriteList get the empty icon.
        for (int i = 0; i < playstyleSprites.Count; i++)
        {
            string newSprite = string.Empty;
            if (i < spriteList.Count)
            {
                newSprite = spriteList[i];
            }
            else
            {
                newSprite = "general_ps_empty";
            }

            // Only real changes are recorded, so useSkillCard animates just the icons that
            // changed; the list grows across refreshes until it is cleared.
            if (playstyleSprites[i].spriteName != newSprite)
            {
                playstyleSprites[i].spriteName = newSprite;
                changedPlaystyle.Add(i);
            }
        }
    }

    private void adjustSelected()
    {
        // Starts with every button off and enables only what the selection allows.
        disableAll();
        int currSelected = selectedCardsList.Count;

        if (currSelected == 0)
        {
            screen.footer.disableAction();
            return;
        }

        // In sell mode only the detail button is enabled; adjustSellCards sets the footer later.
        if (isSellMode)
        {
            detailButton.isEnabled = true;
            detailButton.GetComponent<UIButtonMulti>().UpdateColor(true, true);
        }
        else
        {
            int ts = UtilTime.GetCurrentTimestamp();
            BaseUserSelf.UserCard card = selectedCardsList[0];
            // Shows the card's 1-based position in user.cards.
            slotNumberLabel.text = string.Format(Localization.Get("0000 General - Number"), user.cards.IndexOf(card) + 1);

            // An available card at maximum level can only evolve, and only when it has an evolve
            // target and the feature is unlocked; below maximum level it can level up if that is
            // unlocked. A card still cooling down disables the footer action.
            if (card.availTime < ts)
            {
                if (card.level == action.getMaxCardLevel(card.rank))
                {
                    string evolveId = systemCard.getCardById(card.itemID).evolve;
                    if (!evolveLock.isLocked && !string.IsNullOrEmpty(evolveId))
                    {
                        evolveButton.isEnabled = true;
                        evolveButton.GetComponent<UIButtonMulti>().UpdateColor(true, true);
                    }
                }
                else if (!levelupLock.isLocked)
                {
                    levelupButton.isEnabled = true;
                    levelupButton.GetComponent<UIButtonMulti>().UpdateColor(true, true);
                }

                screen.footer.enableAction();
            }
            else
            {
                screen.footer.disableAction();
            }

            detailButton.isEnabled = true;
            detailButton.GetComponent<UIButtonMulti>().UpdateColor(true, true);
        }
    }

    private void adjustSellCards()
    {
        int valueCount = sellCardsList.Count;
        int i;
        // Fills the preview cells in order and blanks the rest.
        for (i = 0; i < sellCardDetails.Count; i++)
        {
            if (i < valueCount)
            {
                sellCardDetails[i].setCard(sellCardsList[i]);
            }
            else
            {
                sellCardDetails[i].setCardNull();
                sellCardDetails[i].setType(SkillCardDetailMedium.CardDetailType.Empty);
            }

            sellCardDetails[i].refresh();
        }

        int price = action.getSellPrice(sellCardsList);
        sellAmountLabel.text = UtilTextFormat.FormatNumber(price);

        SubMenuItem submenu = GetComponent<SubMenuItem>();
        UIButton actionButton = screen.footer.nextObject.GetComponent<UIButton>();

        if (isSellMode)
        {
            activeCardObject.SetActive(false);
            sellObject.SetActive(true);

            // The footer action is chosen by callback name and label key on the SubMenuItem, and
            // onSubmenuChange below applies it.
            submenu.actionCallback = "sellCards";
            submenu.actionName = "0801 Main - Action Name Sell";

            // Selling needs at least one queued card.
            if (valueCount > 0)
            {
                screen.footer.enableAction();
            }
            else
            {
                screen.footer.disableAction();
            }
        }
        else
        {
            // Outside sell mode, the footer state is left as adjustSelected set it.
            activeCardObject.SetActive(true);
            sellObject.SetActive(false);

            submenu.actionCallback = "useSkillCard";
            submenu.actionName = "0801 Main - Action Name Activate";
        }

        actionButton.UpdateColor(true);
        screen.onSubmenuChange(submenu);
    }

    private void adjustCards()
    {
        if (!isInit)
        {
            return;
        }

        // Reconfigured on every refresh; setCardList passes user.cards itself, so the inventory's
        // sort reorders that list.
        cardInventory.setIsInventory(true);
        cardInventory.setSelectType(SkillCardInventory.SelectType.SINGLE_ONLY);
        cardInventory.setCardList(user.cards);
        cardInventory.setSellCards(sellCardsList);
        cardInventory.setOnCardsChangeCallback(onCardsChange);
        cardInventory.setOnCardClickCallback(onCardClick);
        cardInventory.refresh();

        string color;
        // Only going over capacity changes the label colour; holding exactly the maximum stays
        // normal.
        if (user.cards.Count > user.maxCardQty) {
            color = UtilColor.GetInstance().colorCapacityMax;
        } else {
            color = UtilColor.GetInstance().colorCapacityNormal;
        }
        capacityLabel.text = color + string.Format(Localization.Get("0000 General - Value Limit"), user.cards.Count, user.maxCardQty);
        // Resets the slot label and the buttons; adjustSelected reapplies them for the current
        // selection.
        slotNumberLabel.text = Localization.Get("0000 General - None");
        disableAll();
    }

    private void adjustScroll() {
        // Outside sell mode, brings the selected card's row into view.
        if (!isSellMode) {
            BaseUserSelf.UserCard card = getSelectedCard();

            if (card != null) {
                cardInventory.scrollToRow(card);
            }
        }
    }

    private void disableAll()
    {
        // Buttons under a feature lock are left as they are.
        if (!evolveLock.isLocked)
        {
            evolveButton.isEnabled = false;
            evolveButton.GetComponent<UIButtonMulti>().UpdateColor(false, true);
        }
        if (!levelupLock.isLocked)
        {
            levelupButton.isEnabled = false;
            levelupButton.GetComponent<UIButtonMulti>().UpdateColor(false, true);
        }

        detailButton.isEnabled = false;
        detailButton.GetComponent<UIButtonMulti>().UpdateColor(false, true);
    }

    private void onCardsChange(bool value, BaseUserSelf.UserCard card)
    {
        // Sell mode accumulates selections; otherwise a new selection replaces the old one.
        if (value)
        {
            if (isSellMode)
            {
                if (!selectedCardsList.Contains(card))
                {
                    selectedCardsList.Add(card);
                }
            }
            else
            {
                selectedCardsList.Clear();
                selectedCardsList.Add(card);
            }
        }
        else
        {
            selectedCardsList.Remove(card);
        }

        // Outside sell mode a deselection only updates the list; the buttons change on the next
        // selection or refresh.
        if (isSellMode || value)
        {
            adjustSelected();
        }
    }

    public void onToggleSell()
    {
        // Reads the toggle that raised the event; entering or leaving sell mode empties the sell
        // queue.
        isSellMode = UIToggle.current.value;
        sellCardsList.Clear();
        refresh();
    }

    public void setSelectedCard(BaseUserSelf.UserCard currCard)
    {
        // Clears both this list and the inventory's selection before the card is added.
        resetSelected();

        if (selectedCardsList == null)
        {
            selectedCardsList = new List<BaseUserSelf.UserCard>();
        }

        selectedCardsList.Add(currCard);

        cardInventory.setSelectedCard(currCard);
        // The inventory sets toggles under its mute, so this does not call back into
        // onCardsChange.
        cardInventory.refreshSelected();
    }

    public void resetSelected()
    {
        if (selectedCardsList != null)
        {
            selectedCardsList.Clear();
        }

        cardInventory.clearSelectedCards();
    }

    public void resetSell()
    {
        isSellMode = false;

        if (sellCardsList != null)
        {
            sellCardsList.Clear();
        }
        // Once adjustCards has run, both clears act on the same list.
        cardInventory.clearSellCards();
        sellToggle.value = false;
    }

    public void refresh()
    {
        adjustActiveCards();
        adjustPlaystyle();
        adjustCards();
        adjustSelected();
        adjustSellCards();
        adjustScroll();
    }

    public void refreshSelected()
    {
        // Rebuilds the grid and the buttons without touching the slots, playstyle, sell panel or
        // scroll position.
        adjustCards();
        adjustSelected();
    }

    public void showLevelupCard()
    {
        BaseUserSelf.UserCard card = getSelectedCard();
        screen.showMenuLevelUpCard(card);
    }

    public void showEvolveSummary()
    {
        screen.showMenuEvolveCardSummary(getSelectedCard());
    }

    public void setDetailCard()
    {
        screen.detailMenu.setUserCards(user.cards);
        // Defaults to the first card when nothing is selected; a selected card missing from
        // user.cards gives -1.
        int index = 0;
        if (selectedCardsList != null && selectedCardsList.Count > 0)
        {
            index = user.cards.IndexOf(selectedCardsList[0]);
        }
        screen.detailMenu.setIndexCard(index);
    }

    private void onCardClick(SkillCardDetailMedium detail)
    {
        // In sell mode a click toggles the card's place in the sell queue and its mark; adds
        // beyond MAX_SELL_CARDS are ignored. Example: with 9 cards queued, a click on a tenth card
        // adds nothing.
        if (isSellMode && detail != null)
        {
            BaseUserSelf.UserCard card = user.getCard(detail.uidx);

            if (sellCardsList.Contains(card))
            {
                sellCardsList.Remove(card);
                detail.setMark(false);
            }
            else if (sellCardsList.Count < MAX_SELL_CARDS)
            {
                sellCardsList.Add(card);
                detail.setMark(true);
            }

            adjustSellCards();
        }
    }

    /// <summary>
    /// The first entry is the card acted on; null when nothing is selected.
    /// </summary>
    public BaseUserSelf.UserCard getSelectedCard()
    {
        if (selectedCardsList == null || selectedCardsList.Count == 0)
        {
            return null;
        }

        return selectedCardsList[0];
    }

    /// <summary>
    /// Returns the live list, not a copy.
    /// </summary>
    public List<BaseUserSelf.UserCard> getSellCards()
    {
        return sellCardsList;
    }

    /// <summary>
    /// Activates the selected card through SkillCardAction, then refreshes and plays the tweens on
    /// success; nothing happens without a selection.
    /// </summary>
    public void useSkillCard()
    {
        BaseUserSelf.UserCard card = getSelectedCard();
        if (card == null)
        {
            return;
        }

        string item = card.itemID;
        string usedUidx = card.uidx;

        JObject result = action.useSkillCard(item, usedUidx);

        // An error field of "#0" takes the success path.
        if ((string)result["error"] == "#0")
        {
            // Cleared before refresh so that only icon changes from this activation are recorded.
            changedPlaystyle.Clear();
            refresh();

            // The slot index in the result places the activation tween over that active slot's
            // cell.
            int slot = (int)result["slot"];
            tweenActivateCard.transform.localPosition = activeCardDetails[slot].transform.localPosition;
            tweenActivateCard.Play(true);

            foreach (int index in changedPlaystyle)
            {
                tweenActivatePStyle[index].Play(true);
            }

            changedPlaystyle.Clear();
        }
        else
        {
            Debug.LogWarning(result["error"]);
        }
    }
}
