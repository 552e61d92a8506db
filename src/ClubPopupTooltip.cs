/*
 * Fills a player detail pop-up from a user record and activates it. Condition and spirit bars
 * scale against the maxima in the system config, and position icon sprite names are built from the
 * recommended positions. Stat labels follow the order of BaseStats.StatString, and the card, ban,
 * injury and suggestion blocks are switched on or off from the user's data.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClubPopupTooltip : MonoBehaviour {

	public AvatarItem avatar;
	public UILabel shirtNumberLabel,
				   nameLabel,
				   lvlGenLabel;
	public UISprite condSprite,
					spiritSprite;
	public List<UISprite> recposLabel;
	public List<UILabel> statsLabel;
	public GameObject[] yellowCardObject;
	public GameObject redCardObject,
					  banObject;
	public GameObject blockInjuryNone,
					  blockInjuryState;
	public UILabel injuryStateLabel,
				   recoveryLabel;
	public GameObject blockSuggest;
	public UILabel suggestCountLabel;
	
	public void show (BaseUser user, int shirtNumber) {
		show (user, shirtNumber, -1);
	}

	public void show (BaseUser user, int shirtNumber, int suggestCount) {
		BaseSystemConfig baseSystemConfig = SystemConfig.GetInstance().config;

		gameObject.SetActive(true);

		avatar.setAvatar(user.avatar);
		avatar.refresh();

		shirtNumberLabel.text = UtilTextFormat.FormatNumber((long)shirtNumber);
		nameLabel.text = user.getShortName();
		lvlGenLabel.text = string.Format(Localization.Get("0000 General - Level Gen"), user.level, user.generation);
		// Each bar fills by the current value over the configured maximum, e.g. condition 60 with
		// a maximum of 100 gives 0.6.
		condSprite.fillAmount = (float)user.condition / (float)baseSystemConfig.confCondition.max;
		spiritSprite.fillAmount = (float)user.spirit / (float)baseSystemConfig.confSpirit.max;

		// position
		recposLabel[0].spriteName = string.Format("general_icon_pos_{0}", user.recPos[0].ToLower());
		Vector3 recPosPos = recposLabel[0].transform.localPosition;
		// With one recommended position its icon is centred at x 0 and the second icon is hidden;
		// with two it moves to x -16 beside the second.
		if (user.recPos.Count == 1) {
			recPosPos.x = 0;
			recposLabel[1].gameObject.SetActive(false);
		} else {
			recPosPos.x = -16;
			recposLabel[1].gameObject.SetActive(true);
			recposLabel[1].spriteName = string.Format("general_icon_pos_{0}", user.recPos[1].ToLower());
		}
		recposLabel[0].transform.localPosition = recPosPos;

		// stats
		string[] statString = BaseStats.StatString;
		BaseStats stats = user.getTotalStats(false);

		// All stat rows start hidden and then one row per stat name is shown, so statsLabel needs
		// at least as many entries as StatString.
		for (int i=0; i<statsLabel.Count; ++i) {
			statsLabel[i].transform.parent.gameObject.SetActive(false);
		}

		for (int i=0; i<statString.Length; ++i) {
			string statName = statString[i];
			statsLabel[i].transform.parent.gameObject.SetActive(true);
			statsLabel[i].text = UtilColor.GetInstance().colorStatOther + UtilTextFormat.FormatNumber((long)stats[statName]);
		}

		// comp cards
		int yellow = user.compCards.yellow;
		int red = user.compCards.red;
		int ban = user.compCards.ban;
		// One icon is shown per yellow card, e.g. two yellows show indexes 0 and 1 and hide the
		// rest.
		for (int i=0; i<yellowCardObject.Length; ++i) {
			yellowCardObject[i].SetActive(i < yellow);
		}
		redCardObject.SetActive(red > 0);
		banObject.SetActive(ban > 0);

		// injury
		if (user.injury.state == -1) {
			blockInjuryNone.SetActive(true);
			blockInjuryState.SetActive(false);
		} else {
			blockInjuryNone.SetActive(false);
			blockInjuryState.SetActive(true);

			string recoverKey = Localization.Get("0001 Recover In");
			// Time left is the stored recovery timestamp minus the current one, shown as hours,
			// minutes and seconds.
			int recovery = user.injury.recovery - UtilTime.GetCurrentTimestamp();

			injuryStateLabel.text = Localization.Get(string.Format("0000 Injury Type {0}", user.injury.type));
			recoveryLabel.text = string.Format(recoverKey, UtilTime.GetFormattedTimeLeft(recovery, UtilTime.TimeFormat.HOURMINUTESECONDS));
		}

		// suggest
		if (suggestCount >= 0) {
			// The shorter show overload passes -1, which hides this block.
			blockSuggest.SetActive(true);
			suggestCountLabel.text = string.Format(Localization.Get("1101 Formation - Suggest Position"), suggestCount);
		} else {
			blockSuggest.SetActive(false);
		}
	}

	public void hide () {
		gameObject.SetActive(false);
	}

}
