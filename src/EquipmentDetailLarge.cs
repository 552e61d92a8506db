/*
 * Renders a large equipment detail panel from the record kept by the base class, in one of three
 * layouts: user inventory, fusion preview or shop entry. Callers first set the equipment, then
 * pick a layout with one of the adjust methods, which records showMode, toggles the content groups
 * and calls refresh. refresh draws the shared header (grade colours, textures, name, level,
 * durability, grade, slots, equipped marker) and then the layout-specific parts, so later steps
 * can overwrite what refreshGeneral drew. The shop layout also caches the final price for
 * getShopPrice.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipmentDetailLarge : EquipmentDetailBase {

	//contents
	public Transform contentBase;
	public List<UISprite> frameSprites;

	//labels
	public UtilUITextureSwitcher backgroundTexture;
	public UILabel nameLabel;
	public UISprite dividerSprite;
	public UISprite gradeBackground;
	public UtilUITextureSwitcher imageTexture;
	public UILabel reqLevelTitle;
	public UILabel reqLevelAmount;
	public UILabel durabilityLabel;
	public UILabel gradeLabel;
	public List<UISprite> slotSprites;
	public GameObject  blockEquipped;
	public UIButton actionButton; 

	//content stat
	public Transform contentStats;
	public List<UISprite> elementSprites;
	public List<UILabel> statLabels;

	//content skill
	public Transform contentSkill;
	public UISprite skillSprite;
	public UILabel skillLabel;

	//content for shop
	public Transform contentShop;
	public UILabel priceLabel;
	public UILabel percentDiscLabel;
	public UILabel priceDiscLabel;
	public GameObject blockPremium;
	public GameObject blockHot;
	public UISprite typeSprite;
	public BaseShopEquipmentsData.ItemData shopItem;

	//content fusion
	public Transform contentFuse;
	public List<UILabel> fuseStatLabels;
	public List<GameObject> fuseArrowObjects;

	// list of possible modes to show large
	private const int MODE_NONE = 0;
	private const int MODE_USER = 1;
	private const int MODE_FUSE = 2;
	private const int MODE_SHOP = 3;

	/// <summary>
	/// Stays MODE_NONE until an adjust method runs, and refresh draws nothing while it does.
	/// </summary>
	private int showMode = MODE_NONE;

	//private
	private int shopPrice;
	/// <summary>
	/// Names of stats that the fusion layout highlights as increased; set only by
	/// adjustEquipmentFuse.
	/// </summary>
	private List<string> incStat;


	/// <summary>
	/// EventDelegate.Set replaces any earlier click handler rather than adding another.
	/// </summary>
	public void setAction(EventDelegate.Callback callback){
		this.actionButton.enabled = true;
		EventDelegate.Set(this.actionButton.onClick, callback);
	}

	public void adjustEquipmentUser () {
		this.showMode = MODE_USER;
		this.contentStats.gameObject.SetActive(true);
		// The skill group starts hidden in every layout; refreshSkill reveals it only when the
		// item has a skill code.
		this.contentSkill.gameObject.SetActive(false);
		this.contentShop.gameObject.SetActive(false);
		this.contentFuse.gameObject.SetActive(false);
		refresh();
	} //function

	public void adjustEquipmentFuse(List<string> statList) {
		this.showMode = MODE_FUSE;
		this.contentStats.gameObject.SetActive(false);
		this.contentSkill.gameObject.SetActive(false);
		this.contentShop.gameObject.SetActive(false);
		this.contentFuse.gameObject.SetActive(true);
		// Stored before refresh so that refreshFuse can read it.
		this.incStat = statList;
		refresh();
	} //function
	
	
	public void adjustEquipmentShop(BaseShopEquipmentsData.ItemData item){
		this.showMode = MODE_SHOP;
		this.contentStats.gameObject.SetActive(true);
		this.contentSkill.gameObject.SetActive(false);
		this.contentShop.gameObject.SetActive(true);
		this.contentFuse.gameObject.SetActive(false);
		// The shop item supplies grade, discount key and the hot flag, which the equipment record
		// lacks.
		this.shopItem = item;
		refresh();
	} //function

	public void refresh() {
		// Both a layout and an equipment record are required; otherwise the panel keeps whatever
		// it last showed.
		if (this.showMode != MODE_NONE && this.equipment != null) {
			this.refreshGeneral ();

			// The fuse layout skips refreshStats and refreshSkill, because its own stat list
			// replaces the plain one.
			switch (this.showMode)
			{
				case MODE_USER :
					this.refreshStats();
				this.refreshSkill();
					break;
				case MODE_FUSE :
					this.refreshFuse();
					break;
				case MODE_SHOP :
					this.refreshStats(); 
					this.refreshShop();
					this.refreshSkill();
					break;
				default:
					break;
			} //switch
		} //if
	} //function

	private void refreshGeneral () {
		Color gradeColor = this.getGradeColor(false);
		for (int cnt = 0; cnt < this.frameSprites.Count; cnt++) {
            this.frameSprites[cnt].color = gradeColor;
		} //for

		// An empty bgID falls back to background 01.
		if (string.IsNullOrEmpty(this.equipment.bgID)) {
			this.backgroundTexture.loadTexture("equip_image_background_01");
		} else {
			this.backgroundTexture.loadTexture("equip_image_background_" + this.equipment.bgID);
		} //if

		this.nameLabel.text = this.equipment.name;
		this.nameLabel.color = this.getGradeColor(false);
		dividerSprite.color = this.getGradeColor(true);

		this.imageTexture.loadTexture("equip_" + this.equipment.itemID);

		this.reqLevelTitle.text = Localization.Get("0701 General - Requirement");
		this.reqLevelAmount.text = UtilTextFormat.FormatNumber(this.equipment.equipLvl);

		UtilColor utilColor = UtilColor.GetInstance();
		// Durability uses the full colour unless it is below maxDurr, e.g. 80 of 100 switches to
		// colorDurrValue.
		string durColor = utilColor.colorDurrFull;
		if (this.equipment.durability < this.equipment.maxDurr){
			durColor = utilColor.colorDurrValue;
		} //if

		// The first format argument is the coloured current value followed by colorDurrMax, so the
		// limit text after it takes the other colour.
		this.durabilityLabel.text = string.Format(Localization.Get("0000 General - Value Limit"), durColor + UtilTextFormat.FormatNumber(this.equipment.durability) + utilColor.colorDurrMax, UtilTextFormat.FormatNumber(this.equipment.maxDurr));
		this.gradeLabel.text = Localization.Get( string.Format("0000 Equipment - Grade {0}", this.equipment.grade )).ToUpper();
		this.gradeBackground.color = this.getGradeColor(false);

		// With numSlots 3 and numUsedSlot 1, sprite 0 shows as filled (_01), sprites 1 and 2 show
		// as open (_02), and the rest are hidden.
		for (int cnt = 0; cnt < this.slotSprites.Count; cnt++) {
			if (cnt < this.equipment.numSlots) {
				this.slotSprites[cnt].gameObject.SetActive(true);
			} else {
				this.slotSprites[cnt].gameObject.SetActive(false);
				continue;
			} //if

			if (cnt < this.equipment.numUsedSlot) {
				this.slotSprites[cnt].spriteName = "card_block_slot_addcard_01";
			} else {
				this.slotSprites[cnt].spriteName = "card_block_slot_addcard_02";
			} //if
		} //for

		// The marker follows isEquipped, which only the equipped-item overload sets to true.
		this.blockEquipped.gameObject.SetActive(this.equipment.isEquipped);
	} //function

	private void refreshStats () {

		// elementSprites is indexed in step with EquipmentAction.ElementList; elements in the
		// allowed list are drawn white and the others are dimmed.
		List<string> mElementStats = UtilGeneral.GetAllowedFuseElement (this.equipment.totalStats);
		for (int cnt = 0; cnt < this.elementSprites.Count; cnt++) {
            if (mElementStats.Contains(EquipmentAction.ElementList[cnt])) {
                this.elementSprites[cnt].color = Color.white;
			} else {
                this.elementSprites[cnt].color = UtilColor.GetInstance().colorEquipmentElement;
			} //if
		} //for

		UtilColor utilColor = UtilColor.GetInstance();
		// All labels are hidden first, so that labels left over from a previous item with more
		// stats do not stay visible.
		for (int cnt = 0; cnt < this.statLabels.Count; cnt++) {
			this.statLabels[cnt].gameObject.SetActive(false);
		} //for

		string[] statNameList = BaseStats.StatString;
		int cntStat = 0;
		// Non-zero stats fill labels in order with no gaps, e.g. if only the 2nd and 5th stats are
		// non-zero they land in labels 0 and 1.
		for (int cnt = 0; cnt < statNameList.Length; cnt++) {
			string statName = statNameList[cnt];
			int statValue = this.equipment.totalStats[statName];
			if (statValue != 0) {
				// Negative values take the minus colour; positive values take the plus colour.
				string valueStatColor = (statValue < 0) ? utilColor.colorEqpMinus : utilColor.colorEqpPlus;
				string valueStat = valueStatColor + UtilGeneral.GetDiffValue(statValue);
				
				this.statLabels[cntStat].gameObject.SetActive(true);
				this.statLabels[cntStat].text = string.Format(Localization.Get("0000 General - Stat"), statName, valueStat);
				cntStat++;
			} //if
		} //for
	} //function

	private void refreshSkill() {
            // An item without a skill code leaves the skill group hidden, as set by the adjust
            // method.
            if (!string.IsNullOrEmpty(this.equipment.skill.code)) {
				this.contentSkill.gameObject.SetActive(true);
                Dictionary<string, BaseSystemConfig.ChallengeSkill> systemSkillMap = SystemConfig.GetInstance().config.confActivity.challenge.skills;

                int skillLvl = this.equipment.skill.level;
                string skillCode = this.equipment.skill.code;
                string skillText = Localization.Get("0000 Skill - " + skillCode);
                // modpercent is indexed by skill level and shown as a whole percent, e.g. 0.15
                // becomes 15.
                int skillMod = Mathf.RoundToInt(systemSkillMap[skillCode].modpercent[skillLvl]*100f);
                this.skillSprite.spriteName = "icon_ability_" + skillCode;
                this.skillLabel.text = string.Format(Localization.Get("0000 Skill - Show Effect"), skillText, skillMod);
			}
	} //function

	private void refreshFuse () {
		// Runs after refreshGeneral, so it overwrites the first unused slot with the _03 sprite;
		// when all sprites are used, nothing is marked.
		if (this.equipment.numUsedSlot < this.slotSprites.Count) {
			this.slotSprites[this.equipment.numUsedSlot].spriteName = "card_block_slot_addcard_03";
		} //if

		UtilColor utilColor = UtilColor.GetInstance();
		string[] statNameList = BaseStats.StatString;
		// Clears twelve fuse labels and arrows before refilling them.
		for (int cnt = 0; cnt < 12; cnt++)	{
			this.fuseStatLabels[cnt].gameObject.SetActive(false);
			this.fuseArrowObjects[cnt].SetActive(false);
		}//for
		
		int cntStat = 0;
		for (int cnt = 0; cnt < statNameList.Length; cnt++) {
			string statName = statNameList[cnt];
			int statValue = this.equipment.totalStats[statName];
			if (statValue != 0) {
				string valueStatColor = string.Empty;

				// Increased positive stats get the upgrade colour on the name and an arrow, while
				// their value stays uncoloured; other stats use the usual plus or minus colour.
				if (this.incStat != null && this.incStat.Contains(statName) && statValue > 0) {
					statName = utilColor.colorStatUpgrade + statName;
					this.fuseArrowObjects[cntStat].SetActive(true);
				} else {
					valueStatColor = (statValue < 0) ? utilColor.colorEqpMinus : utilColor.colorEqpPlus;
				}//if
				
				string valueStat = valueStatColor + UtilGeneral.GetDiffValue(statValue);
				
				this.fuseStatLabels[cntStat].gameObject.SetActive(true);
				this.fuseStatLabels[cntStat].text = string.Format(Localization.Get("0000 General - Stat"), statName, valueStat);
				cntStat++;
			} //if
		} //for
	} //function

	private void refreshShop() {
		// Base price scales with the shop grade, e.g. grade 3 times a buyPrice of 100 gives 300.
		int itemPrice = this.shopItem.grade * this.equipment.buyPrice;
        int discount = SystemShopEquipments.GetInstance().getDiscount(this.shopItem.itemID, this.equipment.premium);
		// With a discount, the undiscounted amount goes to priceDiscLabel and the reduced amount
		// becomes shopPrice; otherwise the percent label is hidden.
		if (discount > 0) {
			this.shopPrice = UtilGeneral.GetDiscountedPrice (itemPrice, discount);
			this.percentDiscLabel.gameObject.SetActive (true);
			this.percentDiscLabel.text = string.Format(Localization.Get("0000 General - Percent"), discount);
			this.priceDiscLabel.text = UtilTextFormat.FormatNumber(itemPrice);
		} else {
			this.shopPrice = itemPrice;
			this.percentDiscLabel.gameObject.SetActive (false);
		}//if
		// Shows the cached shopPrice, which getShopPrice also returns.
		this.priceLabel.text = UtilTextFormat.FormatNumber(this.shopPrice);
		this.priceLabel.color = UtilColor.GetEquipmentPriceColor (this.equipment.premium);

		this.blockPremium.SetActive (this.equipment.premium);
		this.blockHot.SetActive (this.shopItem.hot);

		this.typeSprite.spriteName = 
			UtilGeneral.GetIconEquipment (
				this.equipment.category);
	} //function

	/// <summary>
	/// Holds the value from the last shop-layout refresh; it is 0 if no shop refresh has run.
	/// </summary>
	public int getShopPrice() {
		return this.shopPrice;
	} //function

	public bool isPremium () {
		return this.equipment.premium;
	} //function
	
} //class
