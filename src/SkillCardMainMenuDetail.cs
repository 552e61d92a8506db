/*
 * Shows the user's skill cards one at a time in a horizontally centered scroll strip. At most
 * three large card blocks exist at once: the selected card and its left and right neighbours,
 * spaced 407 units apart. When a neighbour is centered, onCenter moves currIndex and calls
 * refresh, which rebuilds the neighbours around the kept selected block and then re-evaluates the
 * current card's labels, buttons, footer and timers. Update redraws the active-time and cooldown
 * countdowns whenever the timestamp changes. setUserCards must run before setIndexCard, refresh or
 * getSelectedCard, since all of them read cardList.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class SkillCardMainMenuDetail : MonoBehaviour
{
    /// <summary>
    /// Its transform is the parent of every card block, and Awake wires its onCenter event to this
    /// class.
    /// </summary>
    public UICenterOnChild scrollCentering;
    /// <summary>
    /// The block currently centered; adjustCards keeps it alive across rebuilds, and null makes
    /// adjustCards create a fresh one.
    /// </summary>
    private GameObject selectedObject;
    /// <summary>
    /// Local position of the selected block; neighbours are placed at its x minus and plus 407.
    /// </summary>
    private Vector3 selectedPos;
    public SkillCardScreen screen;
    public UIButton sellButton;
    public UILabel   slotNumberLabel;
    public UILabel   descLabel;
    public UILabel   activeTimeLabel;
    public UILabel   cooldownLabel;
    public UILabel   sellValueLabel;
    public UIButton  evolveButton;
    public FeatureLock evolveLock;
    public UIButton  levelupButton;
    public FeatureLock levelupLock;

    private SkillCardAction action;
    private UserSelf user;
    private SystemCard systemCard;
    private List<BaseUserSelf.UserCard> cardList;
    private int currIndex;
    private int lastUpdate;
    /// <summary>
    /// End timestamps for the active and cooldown countdowns; 0 means none, which shows the
    /// localized "None" label. checkCurrentCard sets them and disableAll clears them.
    /// </summary>
    private int activeTimeNext;
    private int cooldownNext;
    /// <summary>
    /// Set in Awake; until then adjustCards does nothing.
    /// </summary>
    private bool isInit;

    private void Awake()
    {
        action = SkillCardAction.GetInstance();
        user = UserSelf.GetInstance();
        systemCard = SystemCard.GetInstance();
        scrollCentering.onCenter = onCenter;
        isInit = true;
    }

    private void OnEnable()
    {
        // Clearing the selection makes the following refresh build a new selected block at x 0.
        selectedObject = null;
        selectedPos = Vector3.zero;
        refresh();
    }

    /// <summary>
    /// Destroys every card block; adjustCards rebuilds them on the next enable.
    /// </summary>
    private void OnDisable() 
    {
        List <GameObject> children = new List <GameObject> ();                              
        foreach (Transform child in scrollCentering.transform) 
            children.Add(child.gameObject);
        children.ForEach(child => Destroy(child));
        children.Clear();

        // If the strip had scrolled away from x 0, shifts the scroll view back by the selected
        // block's x. Drag effect is off during the move and restored to MomentumAndSpring
        // afterwards.
        if (selectedPos != Vector3.zero) {
            UIScrollView scrollView = scrollCentering.GetComponent<UIScrollView>();
            scrollView.dragEffect = UIScrollView.DragEffect.None;
            scrollView.MoveRelative(new Vector3(selectedPos.x, 0, 0));
            scrollView.dragEffect = UIScrollView.DragEffect.MomentumAndSpring;
        }
    }

    /// <summary>
    /// Runs the countdown update at most once per distinct timestamp value, not once per frame.
    /// </summary>
    private void Update()
    {
        int currTime = UtilTime.GetCurrentTimestamp();
        if (lastUpdate != currTime) {
            updateCardsCooldown();
            lastUpdate = currTime;
        }
    }
    
    /// <summary>
    /// Disables sell, level-up, evolve and footer actions right away; checkCurrentCard turns them
    /// back on later.
    /// </summary>
    public void onPressed()
    {
        disableAll();
    }

    private GameObject generateBlockCard(BaseUserSelf.UserCard cardData, Vector3 position)
    {
        GameObject objectCard = UtilGeneral.ShowPrefab("00 Prefab/Item/Block Item Card Large",
            scrollCentering.transform, position);
        SkillCardDetailLarge block = objectCard.GetComponent<SkillCardDetailLarge>();
        block.setCard(cardData);
        block.refresh();

        return objectCard;
    }

    /// <summary>
    /// Rebuilds the strip for currIndex. It removes every block except the selected one, then
    /// creates the left neighbour if one exists, the selected block if missing, and the right
    /// neighbour if one exists. Example: with 5 cards, currIndex 2 and the selected block at x 814,
    /// card 1 goes to x 407 and card 3 goes to x 1221.
    /// </summary>
    private void adjustCards()
    {
        if (!isInit || cardList == null)
            return;

        int cardCount = cardList.Count;

        // With no cards left, returns to submenu level 1 instead of showing an empty strip.
        if (cardCount == 0) {
            screen.submenuManager.gotoSubMenuLevel(1);
            screen.subMenuMain.adjustSubMenuIndicator();
            return;
        }

        #region CLEAN UP
        List <GameObject> children = new List <GameObject> ();                              
        foreach (Transform child in scrollCentering.transform) 
        {
            if (child.gameObject != selectedObject)
                children.Add(child.gameObject);
        }
        children.ForEach(child => Destroy(child));
        children.Clear();
        #endregion

        if (currIndex > 0) {
            // The selected block is detached while the left neighbour is created, then reattached
            // with unit scale and its stored position.
            if (selectedObject != null)
                selectedObject.transform.parent = null;
            generateBlockCard(cardList[currIndex-1], new Vector3(selectedPos.x - 407, 0, 0));
            if (selectedObject != null) {
                selectedObject.transform.parent = scrollCentering.transform;
                selectedObject.transform.localScale = Vector3.one;
                selectedObject.transform.localPosition = selectedPos;
            }
        }
        if (selectedObject == null) {
            selectedObject = generateBlockCard(cardList[currIndex], new Vector3(selectedPos.x, 0, 0));
        }
        if (currIndex < cardList.Count - 1) {
            generateBlockCard(cardList[currIndex+1], new Vector3(selectedPos.x + 407, 0, 0));
        }

        checkCurrentCard();
    }

    /// <summary>
    /// Compares the new block's x with the old selected block's x to find the direction. Example:
    /// old x 407 and new x 0 means a move left, so currIndex goes down by one.
    /// </summary>
    private void onCenter(GameObject centeredObject)
    {
        if (centeredObject == selectedObject)
            return;

        selectedPos = centeredObject.transform.localPosition;
        bool isGoingLeft = selectedPos.x < selectedObject.transform.localPosition.x;
        selectedObject = centeredObject;
        if (isGoingLeft)
            currIndex--;
        else
            currIndex++;
        refresh();
    }

    /// <summary>
    /// When a countdown reaches zero, checkCurrentCard recomputes the card state. That can clear
    /// the timer or re-enable buttons.
    /// </summary>
    private void updateCardsCooldown()
    {
        int currentEpoch = UtilTime.GetCurrentTimestamp();
        int timeLeft = 0;

        if (activeTimeNext > 0) {
            timeLeft = activeTimeNext - currentEpoch;
            if (timeLeft > 0)
                activeTimeLabel.text = UtilTime.GetFormattedTimeLeft(timeLeft, UtilTime.TimeFormat.HOURMINUTESECONDS);
            else
                checkCurrentCard();
        }
        else
            activeTimeLabel.text = Localization.Get("0000 General - None");
        
        if (cooldownNext > 0) {
            timeLeft = cooldownNext - currentEpoch;
            if (timeLeft > 0)
                cooldownLabel.text = UtilTime.GetFormattedTimeLeft(timeLeft, UtilTime.TimeFormat.HOURMINUTESECONDS);
            else
                checkCurrentCard();
        }
        else
            cooldownLabel.text = Localization.Get("0000 General - None");
    }

    /// <summary>
    /// Buttons whose FeatureLock is locked are left untouched here, and checkCurrentCard also
    /// leaves them disabled.
    /// </summary>
    private void disableAll()
    {
        activeTimeNext = 0;
        cooldownNext = 0;

        sellButton.isEnabled = false;

        if (!evolveLock.isLocked) {
            evolveButton.isEnabled = false;
            evolveButton.GetComponent<UIButtonMulti>().UpdateColor(false, true);
        }
        if (!levelupLock.isLocked) {
            levelupButton.isEnabled = false;
            levelupButton.GetComponent<UIButtonMulti>().UpdateColor(false, true);
        }

        screen.footer.disableAction();
    }

    /// <summary>
    /// Starts from everything disabled and re-enables only what the card allows. A card still
    /// cooling down (availTime in the future) returns early, with all buttons and footer actions
    /// disabled and the main menu's selected card unchanged.
    /// </summary>
    private void checkCurrentCard()
    {
        disableAll();

        // Passes a one-based position and the total; for example, index 2 of 5 cards passes 3 and
        // 5.
        slotNumberLabel.text = string.Format(Localization.Get("0000 General - Value Limit"), 
            currIndex+1, cardList.Count);

        BaseUserSelf.UserCard card = cardList[currIndex];
        BaseUser.UserCardSlotsDetail activeCard = user.getActiveCard(card.itemID, card.uidx);
        BaseSystemCard systemCard = SystemCard.GetInstance().getCardById(card.itemID);
        int currentEpoch = UtilTime.GetCurrentTimestamp();

        int sellPrice = action.getSellPrice(card);
        sellValueLabel.text = UtilTextFormat.FormatNumber(sellPrice);
        descLabel.text = systemCard.description;

        // Starts the active countdown only if the card sits in an active slot whose activeTime is
        // still in the future.
        if (activeCard != null && activeCard.activeTime > currentEpoch)
            activeTimeNext = activeCard.activeTime;
        
        if (card.availTime > currentEpoch) {
            cooldownNext = card.availTime;
            return;
        }

        // A card at its rank's max level can only evolve, and only if its system card names an
        // evolve target. Any other card can only level up.
        if (card.level == action.getMaxCardLevel(card.rank)) {
            string nextEvolveId = this.systemCard.getCardById(card.itemID).evolve;
            if (!string.IsNullOrEmpty(nextEvolveId) && !evolveLock.isLocked) {
                evolveButton.isEnabled = true;
                evolveButton.GetComponent<UIButtonMulti>().UpdateColor(true, true);
            }
        }
        else if (!levelupLock.isLocked) {
            levelupButton.isEnabled = true;
            levelupButton.GetComponent<UIButtonMulti>().UpdateColor(true, true);
        }
        sellButton.isEnabled = true;

        // Footer actions are disabled while the user holds more cards than maxCardQty.
        if (user.cards.Count > user.maxCardQty) {
            screen.footer.disableAction();
        } else {
            screen.footer.enableAction();
        }

        screen.mainMenu.setSelectedCard(card);
    }


    public void setUserCards(List<BaseUserSelf.UserCard> cards)
    {
        cardList = cards;
    }

    public void setIndexCard(int idx)
    {
        // Clamps into the list's range. On an empty list this gives -1, which adjustCards never
        // indexes because it returns early for zero cards.
        currIndex = Mathf.Clamp(idx, 0, cardList.Count-1);
    }

    public void refresh()
    {
        adjustCards();
        updateCardsCooldown();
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

    public BaseUserSelf.UserCard getSelectedCard()
    {
        return cardList[currIndex];
    }

    /// <summary>
    /// An "error" value of "#0" means success and triggers a refresh. Any other value is only
    /// logged.
    /// </summary>
    public void useSkillCard()
    {
        BaseUserSelf.UserCard card = getSelectedCard();
        string itemId = card.itemID;
        string uid = card.uidx;
        JObject resultObj = action.useSkillCard(itemId, uid);

        if ((string)resultObj["error"] == "#0") {
            refresh();
        } else {
            Debug.LogWarning(resultObj["error"]);
        }
    }
}
