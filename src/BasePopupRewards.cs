using UnityEngine;

// A popup listing a reward: the fame, exp, cash and gold values on their labels and the other items
// (equipments, cards, consumables, tokens) as item blocks in the container.
public class BasePopupRewards : MonoBehaviour {

	public UILabel fameLabel;
	public UILabel expLabel;
	public UILabel cashLabel;
	public UILabel goldLabel;
	public UIGrid itemContainer;

	public void setReward(BaseReward reward) {
		setValue(reward.reputation, reward.exp, reward.cash, reward.gold);

		foreach (Transform child in itemContainer.transform) {
			Destroy(child.gameObject);
		}
		UtilReward.SetMultiReward(reward, itemContainer.transform, true);
		itemContainer.Reposition();
	}

	public void setValue(int fame, int exp, int cash, int gold) {
		fameLabel.text = UtilTextFormat.FormatNumber(fame);
		expLabel.text = UtilTextFormat.FormatNumber(exp);
		cashLabel.text = UtilTextFormat.FormatNumber(cash);
		goldLabel.text = UtilTextFormat.FormatNumber(gold);
	}

	public void hide() {
		gameObject.SetActive(false);
	}
}
