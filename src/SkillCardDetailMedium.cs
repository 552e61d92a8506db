/*
 * Drives a medium card slot that shows either a card or one of several slot states, and forwards
 * press, release and click input to callbacks set by the owner. initialize caches the child
 * widgets and hooks the UtilUIItemShow events once, guarded by isInit. refresh also calls
 * initialize, so it works even before Awake. The displayed state comes from mType, which setType,
 * setCardNull and the setCard overloads set, and it is applied only when refresh runs. All slots
 * share one tooltip object, found in the scene by its name.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillCardDetailMedium : SkillCardDetailBase {

	// Medium Card
	private Transform containerContent;
	private UILabel levelLabel;
	private UtilUITextureSwitcher cardTexture;
	private UISprite markedSprite;
	private UILabel cooldownLabel;
	private UISprite rankBackgroundSprite;
	private UISprite rankBorderSprite;
	private UILabel rankLabel;
	private Transform containerRankFrame;
	private List<UISprite> rankFrameSprites;
	/// <summary>
	/// Filled in by initialize from the child named Block Toggle, not from the inspector.
	/// </summary>
	[HideInInspector]
	public UIToggle highlightToggle;
	private UISprite spriteOther;

	private SkillCardAction action;

	public enum CardDetailType {		// CARD
		Empty,
		Card,
		AddSlot,
		UnlockSlot,
		Locked,
		None
	}
	/// <summary>
	/// None makes refresh return without changing anything; it stays None until a type or a card is
	/// set.
	/// </summary>
	private CardDetailType mType = CardDetailType.None;
	public delegate void OnCardTrigger(SkillCardDetailMedium detail);

	private OnCardTrigger mOnCardPressed;
	private OnCardTrigger mOnCardReleased;
	private OnCardTrigger mOnCardClicked;
	/// <summary>
	/// Set by the setCard overloads and cleared by setCardNull and disableAction. Tooltips open
	/// only while it is true and a card is set.
	/// </summary>
	private bool isShowTooltip;
	private bool isInit;
	
	private UtilUIItemShow cardShow;
	private UIButton button;
    private UILabel labelQuantity;
		
	void Awake() {
		initialize();
	}

	public void initialize() {
		// Can be called repeatedly; only the first call looks up the children and registers the
		// handlers.
		if(!isInit) {
			containerContent = transform.Find("Block Content");
			levelLabel = containerContent.Find("Label Level").GetComponent<UILabel>();
			cardTexture = containerContent.Find("Texture Card").GetComponent<UtilUITextureSwitcher>();
            labelQuantity = containerContent.Find("Label Quantity").GetComponent<UILabel>();
			highlightToggle = containerContent.Find("Block Toggle").GetComponent<UIToggle>();
			markedSprite = containerContent.Find("Icon Marked").GetComponent<UISprite>();
			cooldownLabel = containerContent.Find("Label Cooldown").GetComponent<UILabel>();
			rankBackgroundSprite = containerContent.Find("Background Rank").GetComponent<UISprite>();
			rankBorderSprite = containerContent.Find("Border Rank").GetComponent<UISprite>();
			rankLabel = containerContent.Find("Label Rank").GetComponent<UILabel>();
			containerRankFrame = containerContent.Find("Block Frame Ranking");
			rankFrameSprites = new List<UISprite>();
			rankFrameSprites.Add(containerRankFrame.Find("Frame Left").GetComponent<UISprite>());
			rankFrameSprites.Add(containerRankFrame.Find("Frame Right").GetComponent<UISprite>());
			
			spriteOther = transform.Find("Block Other").GetComponent<UISprite>();
			
			button = GetComponent<UIButton>();
			cardShow = GetComponent<UtilUIItemShow>();
			cardShow.onItemPress = onCardPress;
			cardShow.onItemRelease = onCardRelease;
			cardShow.onItemSelect = onCardSelect;
			cardShow.onShowTooltip = onShowTooltip;
			cardShow.onHideTooltip = onHideTooltip;

			action = SkillCardAction.GetInstance();
			isInit = true;
		}
	}
    public void setQuantity(string quantityString)
    {
        labelQuantity.gameObject.SetActive(true);
        labelQuantity.text = quantityString;
    }

	/// <summary>
	/// Each handler passes this slot to the owner's callback and does nothing when no callback is
	/// set.
	/// </summary>
	private void onCardPress() {
		if(mOnCardPressed != null) {
			mOnCardPressed(this);
		}
	}
	private void onCardRelease() {
		if(mOnCardReleased != null) {
			mOnCardReleased(this);
		}
	}
	private void onCardSelect() {
		if(mOnCardClicked != null) {
			mOnCardClicked(this);
		}
	}
	private void onHideTooltip() {
		// The tooltip is found by name, so hiding it from any slot destroys the one shared
		// instance.
		GameObject curTooltip = GameObject.Find("Card - Tooltip");
		if(curTooltip != null){
			GameObject.Destroy(curTooltip);
		}
	}
	private void onShowTooltip() {
		if(isShowTooltip && card != null){
			Vector3 thisPos = transform.position;
			
			GameObject cardTooltip = GameObject.Find("Card - Tooltip");
			// If none exists, a tooltip is created from the prefab and given the shared name. An
			// existing one is reused after its camera is re-enabled.
			if(cardTooltip == null) {
				cardTooltip = UtilGeneral.ShowPrefab("00 Prefab/Tooltip/Tooltip Card");
				cardTooltip.name = "Card - Tooltip";
			} else{
				cardTooltip.GetComponentInChildren<Camera>().enabled = true;
			}

			SkillCardPopupTooltip tooltip = cardTooltip.GetComponent<SkillCardPopupTooltip>();

			// The position is converted by dividing by the world scale and multiplying by the
			// local scale.
			thisPos.x = thisPos.x / transform.lossyScale.x * transform.localScale.x;
			thisPos.y = thisPos.y / transform.lossyScale.y * transform.localScale.y;
			// Slots right of centre place the tooltip 166 units to their left. Other slots place
			// it to the right by 166 plus 135 times the local x scale, so -200 with scale 1
			// becomes -200 + 301 = 101.
			if(thisPos.x > 0) {
				int margin = 166;
				thisPos.x -= margin;
			} else {
				float margin = 166 + 135*transform.localScale.x;
				thisPos.x += margin;
			}
			
			// The tooltip sits 107 units lower, clamped to the range -75 to 90; for example, y =
			// 300 gives 193, which is clamped to 90.
			thisPos.y = Mathf.Clamp(thisPos.y - 107, -75f, 90f);

			tooltip.show(card, thisPos.x, thisPos.y);
		}
	}

	public string uidx {
		get {
			// Empty for cards that are not owned and when no card is set.
			if(card != null && card.cardType == BaseUserSelf.CardTypes.Own) {
				return card.uidx;
			}
			return string.Empty;
		}
	}

	/// <summary>
	/// The setCard overloads turn tooltips back on, and refresh sets the button state from the slot
	/// type, so this call has to follow them for its effect to last.
	/// </summary>
	public void disableAction(){
		isShowTooltip = false;
		button.isEnabled = false;
	}
	public void setType(CardDetailType type){
		mType = type;
	}
	public override void setCardNull(){
		mType = CardDetailType.Empty;
		isShowTooltip = false;
		base.setCardNull();
	}
	public override void setCard(BaseUserSelf.UserCard userCard){
		mType = CardDetailType.Card;
		isShowTooltip = true;
		base.setCard(userCard);
	}
	public void setCard(BaseSystemCard sysCard, int level){
		mType = CardDetailType.Card;
		isShowTooltip = true;
		// Uses the system card's own stats together with the given level.
		base.setCard(sysCard, level, sysCard.stats);
	}
	public void setOnPress(OnCardTrigger onPressed) {
		mOnCardPressed = onPressed;
	}
	public void setOnRelease(OnCardTrigger onReleased) {
		mOnCardReleased = onReleased;
	}
	public void setOnClick(OnCardTrigger onClicked) {
		mOnCardClicked = onClicked;
	}
	/// <summary>
	/// A negative current time hides the label. Otherwise the remaining time is availTime minus
	/// currTime; for example, 500 and 440 leave 60, which is shown, while a result of zero or less
	/// hides the label.
	/// </summary>
	public void setCooldown(int currTime) {
		bool isActive = false;
		if(currTime >= 0){
			int timeLeft = card.availTime - currTime;
			if(timeLeft > 0) {
				isActive = true;
				cooldownLabel.text = UtilTime.GetFormattedTimeLeft(timeLeft, UtilTime.TimeFormat.TIMELEFT);
			}
		}
		cooldownLabel.gameObject.SetActive(isActive);
	}
	public void setMark(bool enable){
		markedSprite.gameObject.SetActive(enable);
	}
	public void refresh(){
		initialize();
		if(mType == CardDetailType.None) {
			return;
		}
		string background = string.Empty;
		bool isActive = false;
		// Only Card, AddSlot and UnlockSlot leave the button enabled; Empty and Locked disable it.
		switch(mType){
		case CardDetailType.Empty:
			background = "card_block_content_empty_01";
			break;
		case CardDetailType.AddSlot:
			background = "card_block_content_addslot_01";
			isActive = true;
			break;
		case CardDetailType.UnlockSlot:
			background = "card_block_content_unlock_01";
			isActive = true;
			break;
		case CardDetailType.Locked:
			background = "card_block_content_locked_01";
			break;
		case CardDetailType.Card:
			background = "card_block_medium_background_01";
			isActive = true;
			break;
		default:
			return;
		}
		button.isEnabled = isActive;
		// A Card type with no card set falls through to the else branch and shows only the medium
		// background sprite.
		if(mType == CardDetailType.Card && card != null){
			containerContent.gameObject.SetActive(true);
			spriteOther.gameObject.SetActive(false);

			string itemId = card.itemID;
			int rank = card.rank;
			int level = card.level;

			rankBorderSprite.color = getBorderColor();
			rankBackgroundSprite.color = getBackgroundColor();
			
			string levelString = string.Empty;
			// At the card's maximum level, the localised max label replaces the number.
			if(action.getMaxCardLevel(rank) == level){
				levelString = Localization.Get("0801 General - Label Max");
			} else{
				levelString = UtilTextFormat.FormatNumber(level);
			}
			levelLabel.text = string.Format(Localization.Get("0000 General - Level"), levelString);
			string textureName = string.Format("card_large_{0}", itemId);
			// The texture is loaded only when its name changes, so refreshing the same card again
			// does not reload it.
			if(cardTexture.textureName != textureName) {
				cardTexture.loadTexture(textureName);
			}
			rankLabel.text = UtilTextFormat.FormatNumber(rank);
			// Ranks 1 and 2 have no side frame. Ranks 3 to 5, rank 6 and rank 7 each use their own
			// frame sprite on both sides.
			if(rank <= 2){
				containerRankFrame.gameObject.SetActive(false);
			} else{
				containerRankFrame.gameObject.SetActive(true);
				string spriteName = string.Empty;
				if(rank <= 5){
					spriteName = "card_border_rank_01";
				} else if(rank == 6){
					spriteName = "card_border_rank_02";
				} else if(rank == 7){
					spriteName = "card_border_rank_03";
				}
				for(int i=0; i<rankFrameSprites.Count; i++){
					rankFrameSprites[i].spriteName = spriteName;
				}
			}
		} else{
			containerContent.gameObject.SetActive(false);
			
			spriteOther.gameObject.SetActive(true);
			spriteOther.spriteName = background;
		}
	}
}
