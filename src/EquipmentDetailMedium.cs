/*
 * Drives a medium equipment card. Awake looks up its child widgets by hierarchy name, wires press,
 * release, click and tooltip events from a UtilUIItemShow component, and marks the card as
 * initialised. refresh then draws the equipment held by the base class, or an empty disabled card
 * when none is set; a refresh requested before Awake is deferred and replayed at the end of Awake.
 * The setEquipment overrides enable the hover tooltip, while setEquipmentNull and disableAction
 * turn it off. Callers attach their own handlers through setOnPress, setOnRelease, setOnClick and
 * setOnToggle, and each handler receives this card.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipmentDetailMedium : EquipmentDetailBase {
    private const float LONG_PRESS_TIME = 0.5f;

    /// <summary>
    /// Lets a handler tell which card fired when several cards share one callback.
    /// </summary>
    public delegate void OnEquipTrigger(EquipmentDetailMedium detail);

    private Transform containerContent;
    private UISprite backgroundSprite;
    private Transform backgroundIconObject;
    private UISprite borderSprite;
    private UtilUITextureSwitcher imageTexture;
    private UtilUITextureSwitcher backgroundTexture;
    private UILabel levelLabel;
    private GameObject equipIconObject;
    private List<UISprite> slotSprites;
    private UISprite iconEquipment;


    /// <summary>
    /// When true, refresh marks the first unused slot as the pending upgrade slot; the catalog
    /// overload resets it to false.
    /// </summary>
    private bool mIsUpgrade;
    /// <summary>
    /// Gates onShowTooltip; it is true after any setEquipment and false after setEquipmentNull or
    /// disableAction.
    /// </summary>
    private bool isShowTooltip = false;

    // event
    private OnEquipTrigger mOnEquipPressed;
    private OnEquipTrigger mOnEquipReleased;
    private OnEquipTrigger mOnEquipClicked;

    /// <summary>
    /// Set at the end of Awake; refresh and setLevelColor do nothing useful before it is set,
    /// because the widget references are still unset.
    /// </summary>
    private bool isInit = false;
    private UtilUIItemShow equipShow;

    private UIButton button;
    private UILabel labelQuantity;

    /// <summary>
    /// Records a refresh call that arrived before Awake, so that Awake can replay it.
    /// </summary>
    private bool delayedRefresh = false;

    /// <summary>
    /// The child names must match the prefab hierarchy; a missing child makes Find return null and
    /// the following GetComponent call fails.
    /// </summary>
    void Awake() {
        // Get all Component
        Transform containerBackground = transform.Find("Block Background");
        this.containerContent = transform.Find("Content Small Medium");
        Transform containerSlot = this.containerContent.Find("Container Slot Card");

        this.backgroundSprite = containerBackground.Find("Block Background").GetComponent<UISprite>();
        this.backgroundIconObject = containerBackground.Find("Icon Equipment");
        this.borderSprite = containerContent.Find("Block Border").GetComponent<UISprite>();
        this.imageTexture = containerContent.Find("Image Content").GetComponent<UtilUITextureSwitcher>();
        this.backgroundTexture = containerContent.Find("Texture Background").GetComponent<UtilUITextureSwitcher>();
        this.levelLabel = containerContent.Find("Label Level").GetComponent<UILabel>();
        this.equipIconObject = containerContent.Find("Icon Equip").gameObject;
        this.iconEquipment = containerBackground.Find("Icon Equipment").GetComponent<UISprite>();
        this.labelQuantity = transform.Find("Block Quantity").Find("Label Quantity").GetComponent<UILabel>();

        this.slotSprites = new List<UISprite>();
        // Collects seven slot sprites, named "Icon Slot Card 1" through "Icon Slot Card 7", in
        // display order.
        for (int cnt = 1; cnt <= 7; cnt++) {
            this.slotSprites.Add(containerSlot.Find("Icon Slot Card " + cnt).GetComponent<UISprite>());
        }//for

        this.backgroundTexture.gameObject.SetActive(true);

        this.button = GetComponent<UIButton>();
        this.equipShow = GetComponent<UtilUIItemShow>();
        // Forwards the item-show events to private relays, which pass this card on to the
        // callbacks set through setOnPress, setOnRelease and setOnClick.
        this.equipShow.onItemPress = this.onEquipPress;
        this.equipShow.onItemRelease = this.onEquipRelease;
        this.equipShow.onItemSelect = this.onEquipClick;
        this.equipShow.onShowTooltip = this.onShowTooltip;
        this.equipShow.onHideTooltip = this.onHideTooltip;

        this.isInit = true;

        // Replays a refresh that was requested before initialisation.
        if (this.delayedRefresh) {
            this.refresh();
        }
    }

    public void setLevelColor() {
        if (!this.isInit) return;
        // Shows the level in red when it is above the player's current level; it needs an
        // equipment record.
        if (equipment.equipLvl > UserSelf.GetInstance().level) {
            levelLabel.color = Color.red;
        } else {
            levelLabel.color = Color.white;
        }
    }

    /// <summary>
    /// Showing the label's parent reveals the whole quantity block.
    /// </summary>
    public void setQuantity(string quantityString) {
        labelQuantity.transform.parent.gameObject.SetActive(true);
        labelQuantity.text = quantityString;
    }

    public void setIconEquipment(string spriteName) {
        iconEquipment.gameObject.SetActive(true);
        iconEquipment.spriteName = spriteName;
    }

    private void onEquipPress() {
        if (this.mOnEquipPressed != null) {
            this.mOnEquipPressed(this);
        }
    }

    private void onEquipRelease() {
        if (this.mOnEquipReleased != null) {
            this.mOnEquipReleased(this);
        }
    }

    private void onHideTooltip() {
        // The tooltip is found by its global object name, so any card's hide event removes
        // whichever tooltip is open.
        GameObject tooltipObject = GameObject.Find("Equipment - Tooltip");
        if (tooltipObject != null) {
            Destroy(tooltipObject);
        }
    }

    private void onEquipClick() {
        if (this.mOnEquipClicked != null) {
            this.mOnEquipClicked(this);
        }
    }

    /// <summary>
    /// Reuses an open tooltip and re-enables its camera; otherwise it creates one and names it so
    /// that later lookups can find it.
    /// </summary>
    private void onShowTooltip() {
        if (this.isShowTooltip) {
            if (equipment != null) {
                Vector3 position = this.transform.position;

                // Show Tooltip
                GameObject tooltip = GameObject.Find("Equipment - Tooltip");
                if (tooltip == null) {
                    tooltip = UtilGeneral.ShowPrefab("00 Prefab/Tooltip/Tooltip Equipment");
                    tooltip.name = "Equipment - Tooltip";
                } else {
                    tooltip.GetComponentInChildren<Camera>().enabled = true;
                } //if

                EquipmentPopupTooltip equipTooltip = tooltip.GetComponent<EquipmentPopupTooltip>();

                // Scales the world position by localScale over lossyScale, e.g. x 0.5 with
                // lossyScale 0.0025 and localScale 1 gives 200.
                position.x = position.x / transform.lossyScale.x * transform.localScale.x;
                position.y = position.y / transform.lossyScale.y * transform.localScale.y;

                // Cards on the positive side put the tooltip 166 to the left, e.g. 200 becomes 34;
                // the others shift it right by 166 plus 135 times the local scale.
                if (position.x > 0){
                    position.x = position.x - 166f;
                } else {
                    position.x = position.x  + 166f + (135f * transform.localScale.x);
                }//if

  
                // Drops the tooltip 230 below the card and keeps it within -224 to 20, e.g. y 100
                // becomes -130.
                position.y = Mathf.Clamp (position.y - 230, -224f, 20) ;

                equipTooltip.show(this.equipment, position.x, position.y);
            } //if
        } //if
    } //function

    /// <summary>
    /// Only records built from a user-owned item carry a uidx; catalog and equipped items, and an
    /// empty card, return an empty string.
    /// </summary>
    public string uidx {
        get {
            if (this.equipment != null && 
            this.equipment.equipmentType == EquipmentDetailBase.EQUIPMENT_USER) {
                return this.equipment.uidx;
            }

            return string.Empty;
        }
    }

    /// <summary>
    /// Also greys out the button, so the card stops taking input.
    /// </summary>
    public void disableAction() {
        this.isShowTooltip = false;
        this.button.isEnabled = false;
    }

    public override void setEquipmentNull () {
        base.setEquipmentNull ();
        this.isShowTooltip = false;
    } // setEquipmentNull

    // Equipment
    public override void setEquipment(BaseUserSelf.UserEquipment equipment, bool isEquipped) {
        // The single-argument user overload in the base class also reaches this override through
        // virtual dispatch, so it enables the tooltip as well.
        base.setEquipment(equipment, isEquipped);
        this.isShowTooltip = true;
    } // setEquipment

    public override void setEquipment(BaseSystemEquipment sysEquipment, int grade) {
        base.setEquipment(sysEquipment, grade);
        this.isShowTooltip = true;
        // Catalog previews clear any earlier upgrade marking.
        this.mIsUpgrade = false;
    } // setEquipment

    public override void setEquipment(BaseUser.UserEquipEquipment equipEquipment) {
        base.setEquipment(equipEquipment);
        this.isShowTooltip = true;
    } // setEquipment

    public override void setEquipment (EquipmentData eqp) {
        base.setEquipment (eqp);
        this.isShowTooltip = true;
    }

    /// <summary>
    /// Takes effect on the next refresh.
    /// </summary>
    public void setUpgrade(bool isUpgrade) {
        this.mIsUpgrade = isUpgrade;
    } // setUpgrade

    // Action
    public void setOnPress(OnEquipTrigger onPressed) {
        // Each setter replaces the previous handler; passing null disables that event.
        this.mOnEquipPressed = onPressed;
    } // setOnPress

    public void setOnRelease(OnEquipTrigger onReleased) {
        this.mOnEquipReleased = onReleased;
    } // setOnRelease

    public void setOnClick(OnEquipTrigger onClicked) {
        this.mOnEquipClicked = onClicked;
    } // setOnClicked

    public void setOnToggle(EventDelegate.Callback onToggle) {
        // EventDelegate.Set replaces the toggle's existing change handlers.
        UIToggle uiToggle = transform.Find ("Selected Outline").GetComponent<UIToggle>();
        EventDelegate.Set(uiToggle.onChange, onToggle);
    } // setOnToggle

    // function
    public void refresh() {
        // Before Awake, the call is only remembered.
        if (!this.isInit) {
            this.delayedRefresh = true;
            return;
        }

        // Equipment
        if (this.equipment != null) {
            // Set Background
            this.backgroundSprite.spriteName = "card_block_medium_background_01";
            // Enables input for a filled card; the empty branch below disables it.
            this.button.isEnabled = true;

            // The background icon is checked for null before use, unlike the other widgets.
            if (this.backgroundIconObject != null) {
                this.backgroundIconObject.gameObject.SetActive(false);
            }

            this.containerContent.gameObject.SetActive(true);

            // Get Information from Dictionary
            string itemID = equipment.itemID;
            int numUsedSlot = equipment.numUsedSlot;
            int equipmentLevel = equipment.equipLvl;
            int numSlot = equipment.numSlots;
            string bgID = equipment.bgID;

            // Set Border Background
            this.borderSprite.color = getGradeColor(false);

            // Set Image
            this.imageTexture.loadTexture("equip_" + itemID);
            // An empty bgID falls back to background 01.
            if (string.IsNullOrEmpty(bgID)) {
                this.backgroundTexture.loadTexture("equip_image_background_01");
            } else {
                this.backgroundTexture.loadTexture("equip_image_background_" + bgID);
            }//if

            // Set Level
            this.levelLabel.text = string.Format(Localization.Get("0000 General - Level"), equipmentLevel);

            // Change Background Slot
            for (int cnt = 0; cnt < this.slotSprites.Count; cnt++) {
                // With 7 sprites, numSlots 4, numUsedSlot 2 and upgrade on: sprites 0 and 1 show
                // _01, sprite 2 shows _03, sprite 3 shows _02, and sprites 4 to 6 are hidden.
                if (cnt < numSlot) {
                    this.slotSprites[cnt].gameObject.SetActive(true);
                } else {
                    this.slotSprites[cnt].gameObject.SetActive(false);
                    continue;
                }//if

                string useSlot;
                if (cnt < numUsedSlot) {
                    useSlot = "card_block_slot_addcard_01";
                } else if (this.mIsUpgrade && cnt == numUsedSlot) {
                    useSlot = "card_block_slot_addcard_03";
                } else {
                    useSlot = "card_block_slot_addcard_02";
                }//if

                this.slotSprites[cnt].spriteName = useSlot;
            } //for

            // The equipped icon follows isEquipped.
            this.equipIconObject.SetActive(equipment.isEquipped);
        } else {
            // Set Background
            this.backgroundSprite.spriteName = "equipment_block_content_empty_01";
            // An empty card hides its content and cannot be pressed.
            this.button.isEnabled = false;

            if (this.backgroundIconObject != null) {
                this.backgroundIconObject.gameObject.SetActive(true);
            }

            this.containerContent.gameObject.SetActive(false);
        } //if
    } //function

}
