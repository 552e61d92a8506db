/*
 * show moves the container to the given x and y and fills the tooltip from the card data. It shows
 * the name, element sprite and large texture, the level or the max label, the nonzero stats, the
 * duration and cooldown, and the playstyle icons.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillCardPopupTooltip : MonoBehaviour {

	public Transform container;
	public UILabel nameLabel;
	public UILabel levelLabel;
	public UISprite elementSprite;
	public UtilUITextureSwitcher cardTexture;
	public List<UILabel> statsLabels;
	public UILabel durationLabel;
	public UILabel cooldownLabel;
	public List<UISprite> playstyleSprites;

	public void show(SkillCardDetailBase.CardData card, float x, float y){
		container.localPosition = new Vector3 (x, y, 0f);

		SkillCardAction action = SkillCardAction.GetInstance ();
		UtilColor utilColor = UtilColor.GetInstance ();

		nameLabel.text = card.name;
		elementSprite.spriteName = "card_icon_element_" + card.element;
		cardTexture.loadTexture ("card_large_" + card.itemID);

		string levelString;
		// At the max level of the card's rank, the max label replaces the number.
		if (action.getMaxCardLevel (card.rank) == card.level) {
			levelString = Localization.Get ("0801 General - Label Max");
		} else {
			levelString = UtilTextFormat.FormatNumber (card.level);
		}
		levelLabel.text = string.Format (Localization.Get ("0000 General - Level"), levelString);

		// Every stat label is hidden first so that none left over from an earlier show stays
		// visible.
		for (int i = 0; i < statsLabels.Count; i++) {
			statsLabels [i].gameObject.SetActive (false);
		}
		string[] statStrings = BaseStats.StatString;
		int statIndex = 0;
		// Nonzero stats fill the labels in StatString order with no gaps, until the labels run
		// out. Example: with stats 0, 5, 0, -2 and three labels, labels 0 and 1 are used and label
		// 2 stays hidden.
		for (int i = 0; i < statStrings.Length && statIndex < statsLabels.Count; i++) {
			int statValue = card.totalStats [statStrings [i]];
			if (statValue != 0) {
				statsLabels [statIndex].gameObject.SetActive (true);
				statsLabels [statIndex].text = string.Format (Localization.Get ("0000 General - Stat"), statStrings [i],
					utilColor.colorStatOther + UtilGeneral.GetDiffValue (statValue));
				statIndex++;
			}
		}

		durationLabel.text = string.Format (Localization.Get ("0801 Detail - Label Active Time"), UtilTextFormat.FormatNumber (card.duration));
		cooldownLabel.text = string.Format (Localization.Get ("0801 Detail - Label Cooldown Time"), UtilTextFormat.FormatNumber (card.cooldown));

		List<string> playstyleNames = action.getPlaystyleSpriteName (card.playstyle);
		// Slots beyond the card's playstyles show the empty sprite.
		for (int i = 0; i < playstyleSprites.Count; i++) {
			if (i < playstyleNames.Count) {
				playstyleSprites [i].spriteName = playstyleNames [i];
			} else {
				playstyleSprites [i].spriteName = "general_ps_empty";
			}
		}
	}
}
