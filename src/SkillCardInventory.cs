/*
 * Shows a user's skill cards in a recycled, scrolling four-column grid and tracks which cards are
 * selected and which are marked for sale. UtilScrollViewCustom binds a fixed pool of row objects
 * to rows on demand through fillContent and releaseContent, so only rows in view hold card data.
 * setCardList must run before refresh can draw anything, because it creates the scroll helper.
 * refresh re-sorts the list in place, rebinds rows and syncs highlight toggles with the stored
 * uidx selection. Toggle changes made by the user reach the owner's callbacks through
 * onCardsChange, and holdToggle mutes the changes the code makes itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillCardInventory : MonoBehaviour
{
    /// <summary>
    /// Raised after a toggle change made by the user, with the new toggle state and the card whose
    /// uidx the cell shows.
    /// </summary>
    public delegate void OnCardsChangeCallback(bool value, BaseUserSelf.UserCard card);
    /// <summary>
    /// Raised after a cell click, once that cell's toggle has been flipped.
    /// </summary>
    public delegate void OnCardClickCallback(SkillCardDetailMedium detail);
    public enum SelectType { SINGLE_ONLY, MULTIPLE_ONLY };

    /// <summary>
    /// Cells per row; each row object must have children named Block 0 to Block 3.
    /// </summary>
    private const int NUM_COLUMNS = 4;
    /// <summary>
    /// Vertical distance between rows, used for row placement, container height and scrollToRow
    /// offsets.
    /// </summary>
    private const int ITEM_HEIGHT = 135;
    private const int BOUND_SIZE = 3;
    /// <summary>
    /// Lower bound for the container widget height, so short lists still fill the view.
    /// </summary>
    private const int DEFAULT_WIDGET_HEIGHT = 361;

    public UIScrollView cardScrollView;
    public GameObject cardsContainer;
    public UILabel sortCategory;

    /// <summary>
    /// Invoked when the add-slot cell is clicked; ignored while it is unset or has no target.
    /// </summary>
    public EventDelegate OnBtnAddSlotClick;

    private List<BaseUserSelf.UserCard> userCards = null;
    /// <summary>
    /// Selection is stored by uidx rather than by cell, so it survives row recycling and
    /// re-sorting.
    /// </summary>
    private List<string> selectedCardUidx = null;
    /// <summary>
    /// Cards drawn with a mark in inventory mode; setSellCards replaces this with the caller's own
    /// list.
    /// </summary>
    private List<BaseUserSelf.UserCard> sellCardList = null;

    private OnCardsChangeCallback onCardsChangeCallback = null;
    private OnCardClickCallback onCardClickCallback = null;
    private bool isInventory = false;
    private SelectType selectType = SelectType.SINGLE_ONLY;
    private int currSortIndex = 0;
    private int userNumCardSlot = 0;
    /// <summary>
    /// Last timestamp at which cooldowns were redrawn, so Update redraws at most once per timestamp
    /// value.
    /// </summary>
    private int lastUpdateCooldown = 0;
    private bool isInit = false;
    private bool isMultipleSelect = true;
    /// <summary>
    /// While true, onCardsChange ignores toggle events; it is set around programmatic toggle
    /// changes so that only user clicks reach the selection and callbacks.
    /// </summary>
    private bool holdToggle = true;

    public List<GameObject> pool;
    public UtilScrollViewCustom scrollControl;
    /// <summary>
    /// Number of grid cells to show: the cards plus, in inventory mode, empty owned slots and the
    /// add-slot cell.
    /// </summary>
    private int shownTotalSlots;
    /// <summary>
    /// Holds 44 cells, four for each of the eleven pool rows; adjustCards and adjustSelectedCards
    /// walk all of them, in view or not.
    /// </summary>
    private List<SkillCardDetailMedium> allCard;
    /// <summary>
    /// Cells currently bound to a card in an active row; fillContent adds to it, releaseContent
    /// removes from it, and cooldown redraws walk only these cells.
    /// </summary>
    private List<SkillCardDetailMedium> shownCard;
    /// <summary>
    /// Maps each row object to its four cells, in column order.
    /// </summary>
    private Dictionary<GameObject, List<SkillCardDetailMedium>> holdedCard;
    /// <summary>
    /// Maps a highlight toggle back to its cell so onCardsChange can find the card from
    /// UIToggle.current.
    /// </summary>
    private Dictionary<UIToggle, SkillCardDetailMedium> cardToggle;

    /*
     * Unity Methods
     **/
    void Awake()
    {
        // Builds the pool and the cell tables before any public setter can use them.
        initialize();
    }

    void Start()
    {
        // Clears the initial mute of toggle events.
        holdToggle = false;
    }

    void OnEnable()
    {
        // Redraws on each activation; this does nothing until setCardList has created the scroll
        // helper.
        refresh();
    }

    void Update()
    {
        // Only inventory mode polls the clock here.
        if (isInventory)
        {
            int ts = UtilTime.GetCurrentTimestamp();

            // Redraws once each time the timestamp value changes, not on every frame.
            if (lastUpdateCooldown != ts)
            {
                updateCardsCooldown();
                lastUpdateCooldown = ts;
            }
        }
    }

    /*
     * Private Methods
     **/
    private void initialize()
    {
        // Guarded so that the several entry points calling this build the pool only once.
        if (!isInit)
        {
            selectedCardUidx = new List<string>();
            sellCardList = new List<BaseUserSelf.UserCard>();
            userNumCardSlot = UserSelf.GetInstance().maxCardQty;

            int i = 0;
            // Fixed number of row objects; the pool is topped up to this count by cloning pool[0].
            int totalCount = 11;

            allCard = new List<SkillCardDetailMedium>();
            shownCard = new List<SkillCardDetailMedium>();
            holdedCard = new Dictionary<GameObject, List<SkillCardDetailMedium>>();
            cardToggle = new Dictionary<UIToggle, SkillCardDetailMedium>();

            // Hides every existing row; i ends at pool.Count, so the next loop only adds the rows
            // that are missing.
            for (i = 0; i < pool.Count; i++)
            {
                pool[i].SetActive(false);
            }

            // Clones the first row into the container until there are eleven rows; this is skipped
            // when the pool already has that many.
            for (; i < totalCount; i++)
            {
                GameObject obj = UtilGeneral.ShowPrefab(pool[0], cardsContainer.transform);
                obj.SetActive(false);
                pool.Add(obj);
            }

            // Each cell is initialized once here and is later rebound by fillContent.
            for (i = 0; i < totalCount; i++)
            {
                GameObject obj = pool[i];
                holdedCard[obj] = new List<SkillCardDetailMedium>();

                for (int j = 0; j < NUM_COLUMNS; j++)
                {
                    SkillCardDetailMedium detail = obj.transform.Find("Block " + j).GetComponent<SkillCardDetailMedium>();
                    detail.initialize();
                    allCard.Add(detail);
                    holdedCard[obj].Add(detail);
                }
            }

            isInit = true;
        }
    }

    public void adjustCardList()
    {
        initialize();
        // Read again because the slot count may have changed since initialize.
        userNumCardSlot = UserSelf.GetInstance().maxCardQty;
        // Inventory mode shows every owned slot even when it is empty, keeps overflow cards
        // visible, and adds one cell for the add-slot button. Example: 20 slots and 22 cards give
        // 23 cells; 10 cards outside inventory mode give 10 cells.
        shownTotalSlots = isInventory ? Mathf.Max(userNumCardSlot, userCards.Count) + 1 : userCards.Count;

        // Example: 23 cells give 6 rows; 10 cells give 3 rows.
        int numRow = Mathf.CeilToInt((float)shownTotalSlots / NUM_COLUMNS);
        // The helper is created once with the row pool and the fill and release callbacks; later
        // calls only change its row count.
        if (scrollControl == null)
        {
            UIPanel panel = cardScrollView.GetComponent<UIPanel>();
            scrollControl = new UtilScrollViewCustom(panel, numRow, BOUND_SIZE, ITEM_HEIGHT, pool, releaseContent, fillContent);
            scrollControl.setAddedFunction(updateCardsCooldown);
            scrollControl.adjustView();
            // When a drag ends, the helper re-evaluates which rows are bound.
            cardScrollView.onDragFinished = scrollControl.adjustView;
        }
        else
        {
            scrollControl.adjustContentCount(numRow);
        }

        UIWidget widget = cardsContainer.GetComponent<UIWidget>();
        // Example: 6 rows give 810; 2 rows give 270, which is raised to 361.
        widget.height = Mathf.Max(DEFAULT_WIDGET_HEIGHT, ITEM_HEIGHT * numRow);
        cardScrollView.UpdateScrollbars(true);
        // Returns the view to the top after the content size changes.
        cardScrollView.ResetPosition();
    }

    /// <summary>
    /// Called by the scroll helper when a row leaves the view; its cells drop out of shownCard, so
    /// cooldown redraws skip them.
    /// </summary>
    private void releaseContent(GameObject content, int index)
    {
        content.name = "Block Reserve";
        content.SetActive(false);
        List<SkillCardDetailMedium> holded = holdedCard[content];
        int startingIndex = index * NUM_COLUMNS;

        for (int i = 0; i < NUM_COLUMNS; i++)
        {
            SkillCardDetailMedium detail = holded[i];
            shownCard.Remove(detail);

            startingIndex++;
        }
    }

    /// <summary>
    /// Called by the scroll helper to bind a row index to a row object. Every cell is reset before
    /// it is rebound, because the object may last have shown a different row.
    /// </summary>
    private void fillContent(GameObject content, int index)
    {
        // Mutes onCardsChange while toggles are set from the stored state.
        holdToggle = true;
        content.name = "Block " + index;
        content.SetActive(true);
        // Rows stack downward from zero, one ITEM_HEIGHT apart.
        content.transform.localPosition = new Vector3(0, -ITEM_HEIGHT * index);

        List<SkillCardDetailMedium> holded = holdedCard[content];
        int ts = UtilTime.GetCurrentTimestamp();
        int startingIndex = index * NUM_COLUMNS;
        int maxSlot = 0;

        if (isInventory)
        {
            // Shifts card indices by one, so the first cell of row 0 gets -1, which is the
            // add-slot button. Example: row 2 starts at cell 8, which shows card 7.
            startingIndex--;
            maxSlot = UserSelf.GetInstance().maxCardQty;
        }

        for (int i = 0; i < NUM_COLUMNS; i++)
        {
            SkillCardDetailMedium detail = holded[i];
            detail.setCardNull();
            detail.setOnClick(null);
            detail.setMark(false);
            detail.setCooldown(-1);
            UIToggle toggle = detail.highlightToggle;

            // Allowing none briefly lets a grouped toggle be switched off; the flag is then
            // restored.
            toggle.optionCanBeNone = true;
            toggle.value = false;
            toggle.optionCanBeNone = false;

            if (startingIndex == -1)
            {
                detail.setType(SkillCardDetailMedium.CardDetailType.AddSlot);
                detail.setOnClick(buttonAddSlotClick);
                detail.gameObject.SetActive(true);
                detail.refresh();
            }
            else if (startingIndex < userCards.Count)
            {
                detail.setCard(userCards[startingIndex]);
                detail.setOnClick(onCardClick);

                if (selectedCardUidx.Contains(userCards[startingIndex].uidx))
                {
                    toggle.value = true;
                }

                if (isInventory)
                {
                    detail.setCooldown(ts);
                    if (sellCardList.Contains(userCards[startingIndex]))
                    {
                        detail.setMark(true);
                    }
                }

                shownCard.Add(detail);
                detail.gameObject.SetActive(true);
                detail.refresh();
            }
            else if (!isInventory)
            {
                detail.gameObject.SetActive(false);
            }
            else if (startingIndex < maxSlot)
            {
                detail.gameObject.SetActive(true);
                detail.refresh();
            }
            else
            {
                // Cells beyond the slot count, such as the unused cells of the last row, are
                // hidden.
                detail.gameObject.SetActive(false);
            }

            startingIndex++;
        }

        holdToggle = false;
    }

    private void buttonAddSlotClick(SkillCardDetailMedium detail)
    {
        if (OnBtnAddSlotClick != null && OnBtnAddSlotClick.target != null)
        {
            // EventDelegate.Execute takes a list, so the single delegate is wrapped in one.
            List<EventDelegate> delegateList = new List<EventDelegate>();
            delegateList.Add(OnBtnAddSlotClick);
            EventDelegate.Execute(delegateList);
        }
    }

    /// <summary>
    /// Sorts userCards in place, which reorders the very list passed to setCardList, and updates
    /// the sort label to match.
    /// </summary>
    private void adjustSort()
    {
        switch (currSortIndex)
        {
            case 0:
                sortCategory.text = Localization.Get("0801 Sort - Rank");
                userCards.Sort(SortByRank);
                break;
            case 1:
                sortCategory.text = Localization.Get("0801 Sort - Level");
                userCards.Sort(SortByLevel);
                break;
            case 2:
                sortCategory.text = Localization.Get("0801 Sort - Element");
                userCards.Sort(SortByElement);
                break;
            case 3:
                sortCategory.text = Localization.Get("0801 Sort - Name");
                userCards.Sort(SortByName);
                break;
        }
    }

    private void adjustCards()
    {
        // Needs initialize and the scroll helper from adjustCardList; before setCardList has run,
        // this does nothing.
        if (!isInit || scrollControl == null)
        {
            return;
        }

        cardToggle.Clear();
        foreach (SkillCardDetailMedium detail in allCard)
        {
            UIToggle toggle = detail.highlightToggle;

            // Group 0 leaves the toggles independent, for multiple selection; a non-zero group
            // makes them exclusive.
            if (isMultipleSelect)
            {
                toggle.group = 0;
            }
            else
            {
                toggle.group = 2;
            }

            // Set replaces the handler list, so repeated refreshes do not stack duplicate
            // handlers.
            EventDelegate.Set(toggle.onChange, onCardsChange);
            toggle.enabled = true;
            cardToggle.Add(toggle, detail);
        }

        adjustSort();
        // Rebinds the visible rows so they show the new sort order.
        scrollControl.readjustContent();
        scrollControl.adjustView();
    }

    /// <summary>
    /// Brings every cell toggle in line with selectedCardUidx without raising events; it does
    /// nothing until a card list is set.
    /// </summary>
    private void adjustSelectedCards()
    {
        if (!isInit || userCards == null)
        {
            return;
        }

        holdToggle = true;
        foreach (SkillCardDetailMedium detail in allCard)
        {
            UIToggle toggle = detail.highlightToggle;

            if (!selectedCardUidx.Contains(detail.uidx))
            {
                toggle.optionCanBeNone = true;
                toggle.value = false;
                toggle.optionCanBeNone = false;
            }
            else
            {
                toggle.value = true;
            }
        }
        holdToggle = false;
    }

    /// <summary>
    /// Passes the current timestamp to each bound cell so that its remaining cooldown redraws.
    /// </summary>
    private void updateCardsCooldown()
    {
        if (scrollControl == null)
        {
            return;
        }

        int ts = UtilTime.GetCurrentTimestamp();
        foreach (SkillCardDetailMedium detail in shownCard)
        {
            detail.setCooldown(ts);
        }
    }

    /// <summary>
    /// Handler for every cell toggle; UIToggle.current names the toggle that changed.
    /// </summary>
    private void onCardsChange()
    {
        if (!holdToggle)
        {
            UIToggle toggle = UIToggle.current;
            SkillCardDetailMedium detail = cardToggle[toggle];

            if (toggle.value)
            {
                // Prevents duplicate entries if a toggle reports on more than once.
                if (!selectedCardUidx.Contains(detail.uidx))
                {
                    selectedCardUidx.Add(detail.uidx);
                }
            }
            else
            {
                selectedCardUidx.Remove(detail.uidx);
            }

            int index = getUserCardIndex(detail.uidx);
            // The cell's uidx matches no listed card, as with a cell that holds no card: the
            // selection is undone, the toggle is turned off under mute, and no callback runs.
            if (index < 0)
            {
                selectedCardUidx.Remove(detail.uidx);
                holdToggle = true;
                toggle.optionCanBeNone = true;
                toggle.value = false;
                toggle.optionCanBeNone = false;
                holdToggle = false;
                return;
            }

            BaseUserSelf.UserCard userCard = userCards[index];
            if (onCardsChangeCallback != null)
            {
                onCardsChangeCallback(toggle.value, userCard);
            }
        }
    }

    /// <summary>
    /// Flipping the toggle raises onCardsChange through its onChange handler; the click callback
    /// runs after that.
    /// </summary>
    public void onCardClick(SkillCardDetailMedium detail)
    {
        UIToggle toggle = detail.highlightToggle;
        toggle.value = !toggle.value;

        if (onCardClickCallback != null)
        {
            onCardClickCallback(detail);
        }
    }

    public void scrollToBottom()
    {
        // Drag effects are off while moving so the jump is not animated; RestrictWithinBounds
        // clamps the large offset back to the bottom edge.
        cardScrollView.dragEffect = UIScrollView.DragEffect.None;
        cardScrollView.MoveRelative(new Vector3(0, 30000, 0));
        cardScrollView.RestrictWithinBounds(true, false, true);
        cardScrollView.dragEffect = UIScrollView.DragEffect.MomentumAndSpring;
        // Rebinds rows for the new scroll position.
        scrollControl.adjustView();
    }

    public void scrollToRow(BaseUserSelf.UserCard targetCard)
    {
        int index = userCards.IndexOf(targetCard);

        if (index != -1)
        {
            // Skips past the add-slot cell. Example: card 10 in inventory mode is cell 11, which
            // is row 2 at offset 270.
            if (isInventory)
            {
                index++;
            }
            int row = (int)Mathf.Floor(index / NUM_COLUMNS);
            cardScrollView.dragEffect = UIScrollView.DragEffect.None;
            // Starts from the top so the offset is absolute; RestrictWithinBounds clamps the rows
            // near the end.
            cardScrollView.ResetPosition();
            cardScrollView.MoveRelative(new Vector3(0, row * ITEM_HEIGHT));
            cardScrollView.RestrictWithinBounds(true, false, true);
            cardScrollView.dragEffect = UIScrollView.DragEffect.MomentumAndSpring;
            scrollControl.adjustView();
        }
    }

    /// <summary>
    /// Linear search by uidx; returns -1 when no card matches.
    /// </summary>
    private int getUserCardIndex(string uidx)
    {
        for (int i = 0; i < userCards.Count; i++)
        {
            if (userCards[i].uidx == uidx)
            {
                return i;
            }
        }

        return -1;
    }

    /*
     * Public Methods
     **/
    public void setIsInventory(bool value)
    {
        isInventory = value;
    }

    public void setOnCardsChangeCallback(OnCardsChangeCallback callback)
    {
        onCardsChangeCallback = callback;
    }

    public void setOnCardClickCallback(OnCardClickCallback callback)
    {
        onCardClickCallback = callback;
    }

    /// <summary>
    /// Replaces the selection by uidx; toggles only update on the next refresh or refreshSelected.
    /// A null list leaves the selection unchanged.
    /// </summary>
    public void setSelectedCards(List<BaseUserSelf.UserCard> cards)
    {
        if (cards != null)
        {
            // Builds the lists on demand in case initialize has not run yet.
            initialize();
            selectedCardUidx.Clear();

            for (int i = 0; i < cards.Count; i++)
            {
                selectedCardUidx.Add(cards[i].uidx);
            }
        }
    }

    public void setSelectedCard(BaseUserSelf.UserCard card)
    {
        if (card != null)
        {
            initialize();
            selectedCardUidx.Clear();
            selectedCardUidx.Add(card.uidx);
        }
    }

    public void clearSelectedCards()
    {
        if (selectedCardUidx != null)
        {
            selectedCardUidx.Clear();
        }
    }

    public void setSellCards(List<BaseUserSelf.UserCard> cards)
    {
        sellCardList = cards;
    }

    /// <summary>
    /// Clears the list given to setSellCards, which is the caller's own list.
    /// </summary>
    public void clearSellCards()
    {
        sellCardList.Clear();
    }

    /// <summary>
    /// Keeps a reference, not a copy, so later sorts reorder the caller's list.
    /// </summary>
    public void setCardList(List<BaseUserSelf.UserCard> cards)
    {
        userCards = cards;
        adjustCardList();
    }

    /// <summary>
    /// Takes effect at the next refresh, when adjustCards sets the toggle groups.
    /// </summary>
    public void setSelectType(SelectType type)
    {
        selectType = type;
        if (selectType == SelectType.SINGLE_ONLY)
        {
            isMultipleSelect = false;
        }
        else if (selectType == SelectType.MULTIPLE_ONLY)
        {
            isMultipleSelect = true;
        }
    }

    /// <summary>
    /// Orders by rank and then level, both descending, and then by element, name and uidx,
    /// ascending. The final uidx tie-break makes the order the same on every sort. Example: two
    /// rank 5 cards at levels 3 and 7 put the level 7 card first.
    /// </summary>
    private static int SortByRank(BaseUserSelf.UserCard a, BaseUserSelf.UserCard b) {
        int retVal = SortByRankOnly(a, b);

        if (retVal != 0) {
            return retVal;
        }

        retVal = SortByLevelOnly(a, b);

        if (retVal != 0) {
            return retVal;
        }

        retVal = SortByElementOnly(a, b);

        if (retVal != 0) {
            return retVal;
        }

        retVal = SortByNameOnly(a, b);

        if (retVal != 0) {
            return retVal;
        }

        return SortByUidx(a, b);
    }

    /// <summary>
    /// Level first, then rank, element, name and uidx.
    /// </summary>
    private static int SortByLevel(BaseUserSelf.UserCard a, BaseUserSelf.UserCard b) {
        int retVal = SortByLevelOnly(a, b);

        if (retVal != 0) {
            return retVal;
        }

        retVal = SortByRankOnly(a, b);

        if (retVal != 0) {
            return retVal;
        }

        retVal = SortByElementOnly(a, b);

        if (retVal != 0) {
            return retVal;
        }

        retVal = SortByNameOnly(a, b);

        if (retVal != 0) {
            return retVal;
        }

        return SortByUidx(a, b);
    }

    /// <summary>
    /// Name first, then rank, level, element and uidx.
    /// </summary>
    private static int SortByName(BaseUserSelf.UserCard a, BaseUserSelf.UserCard b) {
        int retVal = SortByNameOnly(a, b);

        if (retVal != 0) {
            return retVal;
        }

        retVal = SortByRankOnly(a, b);

        if (retVal != 0) {
            return retVal;
        }

        retVal = SortByLevelOnly(a, b);

        if (retVal != 0) {
            return retVal;
        }

        retVal = SortByElementOnly(a, b);

        if (retVal != 0) {
            return retVal;
        }

        return SortByUidx(a, b);
    }

    /// <summary>
    /// Element first, then rank, level, name and uidx.
    /// </summary>
    private static int SortByElement(BaseUserSelf.UserCard a, BaseUserSelf.UserCard b) {
        int retVal = SortByElementOnly(a, b);

        if (retVal != 0) {
            return retVal;
        }

        retVal = SortByRankOnly(a, b);

        if (retVal != 0) {
            return retVal;
        }

        retVal = SortByLevelOnly(a, b);

        if (retVal != 0) {
            return retVal;
        }

        retVal = SortByNameOnly(a, b);

        if (retVal != 0) {
            return retVal;
        }

        return SortByUidx(a, b);
    }

    /// <summary>
    /// The arguments are swapped to give descending order.
    /// </summary>
    private static int SortByRankOnly(BaseUserSelf.UserCard a, BaseUserSelf.UserCard b) {
        return b.rank.CompareTo(a.rank);
    }

    private static int SortByLevelOnly(BaseUserSelf.UserCard a, BaseUserSelf.UserCard b) {
        return b.level.CompareTo(a.level);
    }

    private static int SortByNameOnly(BaseUserSelf.UserCard a, BaseUserSelf.UserCard b) {
        return a.name.CompareTo(b.name);
    }

    private static int SortByElementOnly(BaseUserSelf.UserCard a, BaseUserSelf.UserCard b) {
        return a.element.CompareTo(b.element);
    }

    private static int SortByUidx(BaseUserSelf.UserCard a, BaseUserSelf.UserCard b) {
        return a.uidx.CompareTo(b.uidx);
    }

    /// <summary>
    /// Cycles through 0 to 3 and back to 0, then re-sorts and redraws.
    /// </summary>
    public void toggleSort()
    {
        currSortIndex++;
        if (currSortIndex > 3)
        {
            currSortIndex = 0;
        }
        refresh();
    }

    public void toggleSelect()
    {
        isMultipleSelect = !isMultipleSelect;

        // Keeps only the last selected uidx. Example: [a, b, c] becomes [c].
        if (selectedCardUidx.Count > 1)
        {
            selectedCardUidx.RemoveRange(0, selectedCardUidx.Count - 1);
        }
        refresh();
    }

    /// <summary>
    /// Order matters: toggle groups and rows are rebuilt before the selection is applied to them.
    /// </summary>
    public void refresh()
    {
        adjustCards();
        adjustSelectedCards();
    }

    /// <summary>
    /// Reapplies the selection without re-sorting or rebinding rows.
    /// </summary>
    public void refreshSelected()
    {
        adjustSelectedCards();
    }
}
