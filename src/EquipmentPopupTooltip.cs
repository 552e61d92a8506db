/*
 * Fills a floating tooltip for one equipment at a given local position. Name and grade are tinted
 * with the grade colour, and the required level turns red when it is above the user's level.
 * Durability appears only when maxDurr is above zero. Nonzero stats are packed into the first stat
 * labels, and a skill line appears when the item has a skill code.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipmentPopupTooltip : MonoBehaviour {

	public Transform container;
	public UILabel nameLabel;
	public UILabel gradeLabel;
	public UILabel reqLevelLabel;
	public UILabel durabilityLabel;
	public List<UILabel> statLabels;
	public UILabel skillLabel;

	public void show(EquipmentDetailBase.EquipmentData equipment, float x, float y){
		container.localPosition = new Vector3 (x, y, 0f);

		UtilColor utilColor = UtilColor.GetInstance ();
		Color gradeColor = UtilColor.GetEquipmentGradeColor (equipment.grade, false);

		nameLabel.text = equipment.name;
		nameLabel.color = gradeColor;
		gradeLabel.text = Localization.Get (string.Format ("0000 Equipment - Grade {0}", equipment.grade)).ToUpper ();
		gradeLabel.color = gradeColor;

		reqLevelLabel.text = string.Format (Localization.Get ("0701 Popup Tooltip - Label Req Level"), equipment.equipLvl);
		// The level shows red only when it is strictly above the user's, so an equal level stays
		// white.
		reqLevelLabel.color = equipment.equipLvl > UserSelf.GetInstance ().level ? Color.red : Color.white;

		durabilityLabel.gameObject.SetActive (equipment.maxDurr > 0);
		if (equipment.maxDurr > 0) {
			string durColor = equipment.durability < equipment.maxDurr ? utilColor.colorDurrValue : utilColor.colorDurrFull;
			durabilityLabel.text = string.Format (Localization.Get ("0000 General - Value Limit"),
				durColor + UtilTextFormat.FormatNumber (equipment.durability) + utilColor.colorDurrMax,
				UtilTextFormat.FormatNumber (equipment.maxDurr));
		}

		for (int i = 0; i < statLabels.Count; i++) {
			// All stat labels are hidden first, so labels used by a previous item do not linger.
			statLabels [i].gameObject.SetActive (false);
		}
		string[] statNameList = BaseStats.StatString;
		int cntStat = 0;
		// Stats are read in StatString order, and nonzero ones fill labels from the top. For
		// example, with values 0, 3 and -2 for the first three stats, label 0 shows the second
		// stat and label 1 the third. Stats past the label count are dropped.
		for (int i = 0; i < statNameList.Length && cntStat < statLabels.Count; i++) {
			int statValue = equipment.totalStats [statNameList [i]];
			if (statValue != 0) {
				// A negative value takes the minus colour. Zero never reaches here.
				string valueColor = (statValue < 0) ? utilColor.colorEqpMinus : utilColor.colorEqpPlus;
				statLabels [cntStat].gameObject.SetActive (true);
				statLabels [cntStat].text = string.Format (Localization.Get ("0000 General - Stat"), statNameList [i], 
					valueColor + UtilGeneral.GetDiffValue (statValue));
				cntStat++;
			}
		}

		bool hasSkill = equipment.skill != null && !string.IsNullOrEmpty (equipment.skill.code);
		skillLabel.gameObject.SetActive (hasSkill);
		if (hasSkill) {
			string skillCode = equipment.skill.code;
			// The skill is looked up by code in the challenge skill config. modpercent is indexed
			// by the item's skill level and scaled by 100 and rounded, so 0.15 shows as 15.
			BaseSystemConfig.ChallengeSkill skill = SystemConfig.GetInstance ().config.confActivity.challenge.skills [skillCode];
			int skillMod = Mathf.RoundToInt (skill.modpercent [equipment.skill.level] * 100f);
			skillLabel.text = string.Format (Localization.Get ("0000 Skill - Show Effect"), 
				Localization.Get ("0000 Skill - " + skillCode), skillMod);
		}
	}
}
