/// <summary>
/// Shows one daily-login reward slot. setReward picks an icon and an amount from the slot's reward
/// type and toggles the claimed overlay. Exp, cash, gold and reputation are scaled by the user's
/// generation through getModifiedValue.
/// </summary>
public class DailyRewardContent : UnityEngine.MonoBehaviour {

	public UISprite iconSprite;
	public UILabel valueLabel;
	public UnityEngine.GameObject blockClaimed;
	
	private float bonusPerGen;

	public void setReward(BaseDailyLogin.RewardsInfo rewardInfo, bool isClaimed) {
		bonusPerGen = rewardInfo.bonusPerGen;
		BaseReward reward = rewardInfo.reward;
		string spriteName = string.Empty;
		int value = 0;
		switch (rewardInfo.rwdType) {
		case "exp":
			spriteName = "home_icon_xp_01";
			value = getModifiedValue(reward.exp);
			break;	
		case "cash":
			spriteName = "home_icon_money_01";
			value = getModifiedValue(reward.cash);
			break;
		case "gold":
			spriteName = "home_icon_gold_01";
			value = getModifiedValue(reward.gold);
			break;
		case "reputation":
			spriteName = "home_icon_fame_01";
			value = getModifiedValue(reward.reputation);
			break;
		case "tokens":
			// Token and consumable slots show the first entry's amount unscaled; cards and
			// equipment show 1.
			spriteName = "icon_token_" + reward.tokens[0].itemId;
			value = reward.tokens[0].amount;
			break;
		case "consumables":
			spriteName = "icon_consumable_prize";
			value = reward.consumables[0].amount;
			break;
		case "cards":
			spriteName = "icon_card_prize";
			value = 1;
			break;
		case "equipments":
			spriteName = "icon_equipment_prize";
			value = 1;
			break;
		}

		iconSprite.spriteName = spriteName;
		valueLabel.text = UtilTextFormat.FormatNumber(value);
		blockClaimed.SetActive(isClaimed);
	}

	public int getModifiedValue(int value) {
		int generation = UserSelf.GetInstance().generation;
		// Uses the bonusPerGen stored by setReward, adding it once for each generation past the
		// first and rounding up. Bonus 0.05, generation 2 and value 30 give 1.05 * 30 = 31.5,
		// shown as 32; generation 1 leaves the value unchanged.
		return (int)UnityEngine.Mathf.Ceil((1f + bonusPerGen * (generation - 1)) * value);
	}
}
