/*
 * Fills in a large skill-card detail view from the card held by the base class, with an optional
 * level-up preview laid over it. Awake looks up each child widget by its hierarchy path, caches it
 * and then marks the view as initialised. refresh does nothing until that has happened and a card
 * is set. OnEnable calls refresh, so a card set while the object is inactive is drawn when the
 * object is shown. setCard clears any preview, so a preview card must be passed to setPreviewCard
 * after setCard and before the next refresh.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SkillCardDetailLarge : SkillCardDetailBase {

	/// <summary>
	/// Rank frame overlays: one is shared by ranks 3 to 5, and ranks 6 and 7 have one each. Ranks 1
	/// and 2 show none of them.
	/// </summary>
	private GameObject rankObject35;
	private GameObject rankObject6;
	private GameObject rankObject7;
	private UISprite bgLeft;
	private UISprite bgRight;
	private UISprite bgTop;
	private UISprite bgBottom;
	private UISprite bgHeader;

	private UISprite elementSprite;
	private List<UISprite> playstyleSprites;
	private UtilUITextureSwitcher imageTexture;
	private UILabel cardNoLabel;
	private UILabel nameLabel;
	/// <summary>
	/// Six stat slots, filled in order with only the card's non-zero stats.
	/// </summary>
	private List<UILabel> statsLabel;
	/// <summary>
	/// Seven rank markers; as many of them as the card's rank, counted from the first, are shown.
	/// </summary>
	private List<GameObject> rankObjects;

	private UILabel cooldownLabel;
	private UILabel durationLabel;
	private UILabel levelLabel;
	private UILabel nextExpLabel;
	private UISprite nextExpSprite;
	private GameObject blockLevelup;
	private GameObject levelupIcon;
	private GameObject maxlevelIcon;
	private UILabel randomupLabel;
	private GameObject atupIcon;
	private GameObject cdupIcon;

	private SkillCardAction action;
	/// <summary>
	/// Card whose level, experience, duration, cooldown and stat points are shown as the result of
	/// a level-up. Null means no preview.
	/// </summary>
	private BaseUserSelf.UserCard levelupPreviewCard;
	/// <summary>
	/// Set at the end of Awake. refresh and getCardUidx check it, so calls made before the widgets
	/// are cached do nothing.
	/// </summary>
	private bool isInit;
	
	private void Awake() {
		rankObject35 = transform.Find("Block Frame Rank 3-5").gameObject;
		rankObject6 = transform.Find("Block Frame Rank 6").gameObject;
		rankObject7 = transform.Find("Block Frame Rank 7").gameObject;
		
		Transform containerBorder = transform.Find("Block Card Border");
		bgLeft = containerBorder.Find("Block Border Left").GetComponent<UISprite>();
		bgRight = containerBorder.Find("Block Border Right").GetComponent<UISprite>();
		bgTop = containerBorder.Find("Block Border Top").GetComponent<UISprite>();
		bgBottom = containerBorder.Find("Block Border Bottom").GetComponent<UISprite>();
		bgHeader = containerBorder.Find("Block Header").GetComponent<UISprite>();
		
        // Large Card
		Transform containerContent = transform.Find("Content");
		Transform containerStats = containerContent.Find("Container Block Stats");
		statsLabel = new List<UILabel>();
		for(int i=1; i<=6; i++) {
			statsLabel.Add(containerStats.Find("Label Stats "+i).GetComponent<UILabel>());
		}
		Transform containerRank = containerContent.Find("Container Rank");
		rankObjects = new List<GameObject>();
		for(int i=1; i<=7; i++) {
			rankObjects.Add(containerRank.Find("Rank "+i).gameObject);
		}
		Transform containerExp = containerContent.Find("Currency Exp");
		levelLabel = containerExp.Find("Label Level").GetComponent<UILabel>();
		nextExpLabel = containerExp.Find("Label Next").GetComponent<UILabel>();
		nextExpSprite = containerExp.Find("Bar Experience").Find("Foreground").GetComponent<UISprite>();

		playstyleSprites = new List<UISprite>();
		for(int i=1; i<=2; i++) {
			playstyleSprites.Add(containerContent.Find("Icon Playing Style "+i).GetComponent<UISprite>());
		}
		elementSprite = containerContent.Find("Icon Element Card").GetComponent<UISprite>();
		imageTexture = containerContent.Find("Image Large Card").GetComponent<UtilUITextureSwitcher>();
		cardNoLabel = containerContent.Find("Label Card Code").GetComponent<UILabel>();
		nameLabel = containerContent.Find("Label Card Name").GetComponent<UILabel>();
		cooldownLabel = containerContent.Find("Currency Cooldown").Find("Label Cooldown").GetComponent<UILabel>();
		durationLabel = containerContent.Find("Currency Duration").Find("Label Duration").GetComponent<UILabel>();

		// BlockLevelup
		Transform containerLevelup = containerContent.Find("Container Levelup");
		blockLevelup = containerLevelup.gameObject;
		levelupIcon = containerLevelup.Find("Icon Arrow LV").gameObject;
		maxlevelIcon = containerLevelup.Find("Label MAX LV").gameObject;
		atupIcon = containerLevelup.Find("Icon Arrow AT").gameObject;
		cdupIcon = containerLevelup.Find("Icon Arrow CD").gameObject;
		randomupLabel = containerLevelup.Find("Label Random Stat").GetComponent<UILabel>();

		action = SkillCardAction.GetInstance();

		isInit = true;
	}

	private void OnEnable() {
		refresh();
	}
	/// <summary>
	/// Any earlier preview is dropped, so a preview must be set again after each new card.
	/// </summary>
	public override void setCard(BaseUserSelf.UserCard userCard) {
		base.setCard(userCard);
		levelupPreviewCard = null;
	}
	public override void setCard(BaseSystemCard userCard) {
		base.setCard(userCard);
		levelupPreviewCard = null;
	}
	public void setPreviewCard(BaseUserSelf.UserCard userCard) {
		levelupPreviewCard = userCard;
	}
	public string getCardUidx() {
		// Returns the empty string before Awake has run or when no card is set.
		if(isInit && card != null){
			return card.uidx;
		}
		return string.Empty;
	}
	
	public void refresh() {
		if(!isInit || card == null) {
			return;
		}
		UtilColor utilColor = UtilColor.GetInstance();
		string itemId = card.itemID;
		string name = card.name;
		string element = card.element;
		int cardNo = card.cardNo;
		int rank = card.rank;
		int maxLevel = action.getMaxCardLevel(rank);
		BaseStats stats = card.totalStats;
		BasePlaystyle playstyle = card.playstyle;
		int level = card.level;
		int exp = card.experience;
		// Values are read from the current card first. The preview branch below may overwrite
		// level, exp, nextLevelExp, duration and cooldown with the preview card's values.
		int nextLevelExp = action.getExpToNextLevel(rank, level, exp);
		int duration = card.duration;
		int cooldown = card.cooldown;
		
		bool maxLevelup = (level == maxLevel);
		float expPercent = 0f;

		// The bar fill is the fraction of the current level's experience span already earned. For
		// example, exp 150 with getExpRate giving 100 for this level and 300 for the next gives
		// (150-100)/(300-100) = 0.25. Cards that are not owned keep a fill of 0 unless the preview
		// replaces it.
		if(card.cardType == BaseUserSelf.CardTypes.Own) {
			int minExp;
			int maxExp;
			minExp = action.getExpRate(level);
			maxExp = action.getExpRate(level+1);
			expPercent = (float)(exp - minExp) / (float)(maxExp - minExp);
		}
		string levelupColorStr = utilColor.colorDefault;

		bool showStats = false;
		// The preview overlay is shown only when the card is below its maximum level and a preview
		// card is set. Otherwise the else branch hides the overlay and restores white text.
		if(level != maxLevel && levelupPreviewCard != null) {
			Color orange = utilColor.colorCardLevelup;
			blockLevelup.SetActive(true);

			bool isLvUp = false;
			int randomPoints = 0;
			// A preview with a higher level replaces the displayed level and switches the level
			// colour to the preview colour. An equal or lower preview level keeps the card's own
			// level.
			if(levelupPreviewCard.level > level) {
				level = levelupPreviewCard.level;
				levelupColorStr = utilColor.colorCardPreview;
				isLvUp = true;
			}
			maxLevelup = (level == maxLevel);
			
			levelupIcon.SetActive(isLvUp);
			maxlevelIcon.SetActive(level == maxLevel);

			exp = levelupPreviewCard.experience;
			nextLevelExp = action.getExpToNextLevel(rank, level, exp);
			nextExpLabel.color = orange;
			nextExpSprite.color = orange;
			// When the preview reaches maximum level, the bar is shown full instead of being
			// computed from a span above the last level.
			if(maxLevelup) {
				expPercent = 1;
			} else {
				int MIN, MAX;
				MIN = action.getExpRate(level);
				MAX = action.getExpRate(level+1);
				expPercent = (float)(exp - MIN) / (float)(MAX - MIN);
			}

			// Whole stat points are shown, so 2.7 becomes 2. Below 1, the random-stat label is
			// hidden and the normal stat list is drawn instead.
			if(levelupPreviewCard.statPoints >= 1) {
				randomPoints = (int) Math.Floor(levelupPreviewCard.statPoints);
				showStats = true;
			}
			randomupLabel.gameObject.SetActive(showStats);
			randomupLabel.text = string.Format(Localization.Get("0801 Levelup - Random Stat"), randomPoints);

			// Duration and cooldown take the preview's values, and the arrow icons appear, only
			// when the preview raises the level.
			if(isLvUp) {
				duration = levelupPreviewCard.duration;
				cooldown = levelupPreviewCard.cooldown;
				durationLabel.color = orange;
				cooldownLabel.color = orange;
			} else {
				durationLabel.color = Color.white;
				cooldownLabel.color = Color.white;
			}
			atupIcon.SetActive(isLvUp);
			cdupIcon.SetActive(isLvUp);
			
		} else {
			blockLevelup.SetActive(false);
			nextExpLabel.color = Color.white;
			nextExpSprite.color = Color.white;
			durationLabel.color = Color.white;
			cooldownLabel.color = Color.white;
		}
		// While random stat points are shown, the stat labels are not updated. Otherwise all six
		// are hidden and the non-zero stats are written into consecutive slots. For example, if
		// only the second and fifth stats are non-zero, they land in slots 1 and 2.
		if(!showStats) {
			for(int i=0; i<statsLabel.Count; i++) {
				statsLabel[i].gameObject.SetActive(false);
			}
			string[] statStrings = BaseStats.StatString;
			int statIndex = 0;
			for(int i=0; i<statStrings.Length; i++) {
				string statString = statStrings[i];
				int statValue = stats[statString];
				if(statValue != 0){
					string valueString = utilColor.colorStatOther + UtilGeneral.GetDiffValue(statValue);
					statsLabel[statIndex].gameObject.SetActive(true);
					statsLabel[statIndex].text = string.Format(Localization.Get("0000 General - Stat"), statString, valueString);
					statIndex++;
				}
			}
		}

		rankObject35.SetActive(rank >= 3 && rank <= 5);
		rankObject6.SetActive(rank == 6);
		rankObject7.SetActive(rank == 7);
		
		// Border and header colours come from the base class and are applied again on every
		// refresh.
		Color borderColor = getBorderColor();
		Color headerColor = getHeaderColor();
		
		bgLeft.color = borderColor;
		bgRight.color = borderColor;
		bgTop.color = borderColor;
		bgBottom.color = borderColor;
		bgHeader.color = headerColor;
		
		elementSprite.spriteName = "card_icon_element_"+element;    // ELEMENT
		nameLabel.text = name;

		// Rank 4 shows markers 1 to 4 and hides markers 5 to 7.
		for(int i=0; i<rankObjects.Count; i++){
			rankObjects[i].SetActive(i < rank);
		}
		cardNoLabel.text = string.Format(Localization.Get("0000 General - Number 2"), cardNo);
		imageTexture.loadTexture("card_large_"+itemId);
		
		// The level number is wrapped in the chosen colour code, and the colour is reset to
		// default before the maximum level is appended.
		string valueLevel = levelupColorStr + level + utilColor.colorDefault;
		string levelString = string.Format(Localization.Get("0000 General - Value Limit"), valueLevel, maxLevel);
		levelLabel.text = string.Format(Localization.Get("0000 General - Level"), levelString);
		// At maximum level, the remaining-experience label shows the localised none text instead
		// of a number.
		nextExpLabel.text = !maxLevelup ? UtilTextFormat.FormatNumber(nextLevelExp) : Localization.Get("0000 General - None");
		nextExpSprite.fillAmount = expPercent;
			
		List<string> playstyleSpriteNames = action.getPlaystyleSpriteName(playstyle);
		// There are two playstyle icons. Any slot beyond the names returned for the card shows the
		// empty icon.
		for(int i=0; i<playstyleSprites.Count; i++) {
			if(i < playstyleSpriteNames.Count) {
				playstyleSprites[i].spriteName = playstyleSpriteNames[i];
			} else {
				playstyleSprites[i].spriteName = "general_ps_empty";
			}
		}
		durationLabel.text = UtilTextFormat.FormatNumber(duration);
		cooldownLabel.text = UtilTextFormat.FormatNumber(cooldown);
		
	}
}
