using UnityEngine;

// One skill button of a challenge: shows the skill's icon and level, greyed once the skill is used
// (a used skill leaves its owner's skill list).
public class ChallengeItemSkill : MonoBehaviour
{
	public UISprite iconSprite;
	public UILabel levelLabel;

	private static readonly Color COLOR_USED = new Color(0.4f, 0.4f, 0.4f);

	private BaseChallengeSimulator.VSData vsData;
	private BaseSystemEquipment.SkillData skill;

	public void setSkill(BaseChallengeSimulator.VSData data, int index)
	{
		vsData = data;
		skill = data.skills[index];
	}

	public BaseSystemEquipment.SkillData getSkill()
	{
		return skill;
	}

	public bool isEnabled()
	{
		return skill != null && vsData.skills.Contains(skill);
	}

	public void refresh()
	{
		if (skill == null) return;
		iconSprite.spriteName = "icon_ability_" + skill.code;
		levelLabel.text = UtilTextFormat.FormatNumber((long)skill.level);
		iconSprite.color = isEnabled() ? Color.white : COLOR_USED;
	}
}
