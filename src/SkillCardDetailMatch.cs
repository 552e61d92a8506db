/*
 * Draws a skill card in a match-style detail view and marks the stats that changed when the card
 * levelled up compared with a previous snapshot. Awake caches the child widgets by path and sets
 * isInit. refresh draws nothing until then and until a card is set, and OnEnable calls it. Each
 * setCard clears the snapshot, so setPrevCard must be called after setCard for the comparison to
 * take effect.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillCardDetailMatch : SkillCardDetailBase {

	// Large Card
	private GameObject rankObject35;
	private GameObject rankObject6;
	private GameObject rankObject7;
	
	private UITexture bgCard;
	
	private UISprite elementSprite;
	private List<UISprite> playstyleSprites;
	private UtilUITextureSwitcher imageTexture;
	private UILabel nameLabel;
	private List<UILabel> statsLabel;
	private List<GameObject> rankObjects;
	
	private UILabel levelLabel;
	private UILabel nextExpLabel;
	private UISprite nextExpSprite;

	private SkillCardAction action;
	/// <summary>
	/// Snapshot of the card before the change; its level and totalStats are compared with the
	/// current card's. Null turns highlighting off.
	/// </summary>
	private BaseUserSelf.UserCard mPrevCard;
	private bool isInit;
	
	private void Awake() {
		rankObject35 = transform.Find("Card Rank 3-5").gameObject;
		rankObject6 = transform.Find("Card Rank 6").gameObject;
		rankObject7 = transform.Find("Card Rank 7").gameObject;
		
		Transform content = transform.Find("Content");
		Transform containerStats = content.Find("Container Block Stats");
		Transform containerRank = content.Find("Container Rank");
		Transform containerExp = content.Find("Currency Exp");
		
		bgCard = transform.Find("Card Border").GetComponent<UITexture>();
		elementSprite = content.Find("Icon Element Card").GetComponent<UISprite>();
		playstyleSprites = new List<UISprite>();
		for(int i=1; i<=2; i++) {
			playstyleSprites.Add(content.Find("Icon Playing Style "+i).GetComponent<UISprite>());
		}
		imageTexture = content.Find("Image Large Card").GetComponent<UtilUITextureSwitcher>();
		nameLabel = content.Find("Label Card Name").GetComponent<UILabel>();

		statsLabel = new List<UILabel>();
		for(int i=1; i<=6; i++) {
			statsLabel.Add(containerStats.Find("Label Stats "+i).GetComponent<UILabel>());
		}
		rankObjects = new List<GameObject>();
		for(int i=1; i<=7; i++) {
			rankObjects.Add(containerRank.Find("Rank "+i).gameObject);
		}
		
		levelLabel = containerExp.Find("Label Level").GetComponent<UILabel>();
		nextExpLabel = containerExp.Find("Label Next").GetComponent<UILabel>();
		nextExpSprite = containerExp.Find("Bar Experience").Find("Foreground").GetComponent<UISprite>();

		action = SkillCardAction.GetInstance();
		isInit = true;
	}
	private void OnEnable() {
		refresh();
	}
	public override void setCard(BaseUserSelf.UserCard userCard) {
		base.setCard(userCard);
		mPrevCard = null;
	}
	public override void setCard(BaseSystemCard userCard) {
		base.setCard(userCard);
		mPrevCard = null;
	}
	public void setPrevCard(BaseUserSelf.UserCard userCard) {
		mPrevCard = userCard;
	}

	public void refresh() {
		if(!isInit || card == null) {
			return;
		}
		// Large Card
		string itemId = card.itemID;
		string name = card.name;
		string element = card.element;
		int rank = card.rank;
		int level = card.level;
		BasePlaystyle playstyle = card.playstyle;
		BaseStats stats = card.totalStats;
		
		int maxLevel = action.getMaxCardLevel(rank);
		int exp = card.experience;
		int nextLevelExp = action.getExpToNextLevel(rank, level, exp);
		float expPercent = 0f;
		bool changeLevel = false;

		// Only owned cards get an experience fill and can be flagged as levelled up; other cards
		// keep a fill of 0 and show no highlights. For example, exp 150 between rates 100 and 300
		// fills 0.25.
		if(card.cardType == BaseUserSelf.CardTypes.Own) {
			int MIN, MAX;
			MIN = action.getExpRate(level);
			MAX = action.getExpRate(level+1);
			expPercent = (float)(exp - MIN) / (float)(MAX - MIN);
			// Counts as changed only when the current level is strictly above the snapshot's
			// level.
			changeLevel = (mPrevCard != null && level > mPrevCard.level);
		}
		// REFRESH LARGE CARD
		rankObject35.SetActive(false);
		rankObject6.SetActive(false);
		rankObject7.SetActive(false);
		if(rank >= 3 && rank <= 5) {
			rankObject35.SetActive(true);
		} else if(rank == 6) {
			rankObject6.SetActive(true);
		} else if(rank == 7) {
			rankObject7.SetActive(true);
		}
		
		Color rankColor = getBorderColor();
		bgCard.color = rankColor;
		elementSprite.spriteName = "card_icon_element_"+element;    // ELEMENT

		List<string> playstyleSpriteNames = action.getPlaystyleSpriteName(playstyle);
		for(int i=0; i<playstyleSprites.Count; i++) {
			if(i < playstyleSpriteNames.Count) {
				playstyleSprites[i].spriteName = playstyleSpriteNames[i];
			} else {
				playstyleSprites[i].spriteName = "general_ps_empty";
			}
		}
		imageTexture.loadTexture("card_large_"+itemId);
		nameLabel.text = name;
		
		for(int i=0; i<statsLabel.Count; i++) {
			statsLabel[i].gameObject.SetActive(false);
		}

		UtilColor utilColor = UtilColor.GetInstance();
		string[] statStrings = BaseStats.StatString;
		int statIndex = 0;
		for(int i=0; i<statStrings.Length; i++) {
			string statString = statStrings[i];
			// Non-zero stats fill the six labels in order, starting from the first.
			if(stats[statString] != 0) {
				string strEffect = string.Empty;
				string strColor = utilColor.colorStatOther;

				// A stat whose value differs from the snapshot gets the upgrade colour code in
				// front of its name and no trailing colour. An unchanged stat has the other-stat
				// colour placed after its name, so that colour applies to the value.
				if(changeLevel && stats[statString] != mPrevCard.totalStats[statString]) {
					strEffect = utilColor.colorStatUpgrade;
					strColor = string.Empty;
				}
				statsLabel[statIndex].gameObject.SetActive(true);
				statsLabel[statIndex].text = string.Format(Localization.Get("0000 General - Stat"), strEffect + statString + strColor, UtilGeneral.GetDiffValue(stats[statString]));
				statIndex++;
			}
		}
		for(int i=0; i<rankObjects.Count; i++){
			if(i < rank){
				rankObjects[i].SetActive(true);
			} else{
				rankObjects[i].SetActive(false);
			}
		}
		// Unlike the large view, the level is not coloured, and the remaining experience is always
		// shown as a number, even at maximum level.
		levelLabel.text = string.Format(Localization.Get("0000 General - Value Limit"), level, maxLevel);
		nextExpLabel.text = UtilTextFormat.FormatNumber(nextLevelExp);
		nextExpSprite.fillAmount = expPercent;
	}
}
