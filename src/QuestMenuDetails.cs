using UnityEngine;

// The quest details submenu of the quest screen. SetQuest picks the quest to show (from a quest spot
// or from the to-do list) and marks it forwarded: the quest main menu then opens this submenu, which
// takes the quest on enable, shows it and marks it viewed.
public class QuestMenuDetails : MonoBehaviour {

	private static string QuestID = string.Empty;
	private static bool Forwarded;

	public UILabel titleLabel;
	public UILabel descriptionLabel;
	public UILabel energyLabel;
	public UILabel completionLabel;
	public UtilUITextureSwitcher questTexture;
	public UIGrid rewardContainer;

	public static void Reset() {
		QuestID = string.Empty;
		Forwarded = false;
	}

	public static void SetQuest(string questId) {
		QuestID = questId;
		Forwarded = true;
	}

	public static string GetQuest() {
		return QuestID;
	}

	public static bool IsForwarded() {
		return Forwarded;
	}

	void OnEnable() {
		Forwarded = false;
		refresh();
	}

	public void refresh() {
		if (string.IsNullOrEmpty(QuestID)) {
			return;
		}

		BaseSystemQuestData quest = SystemQuest.GetInstance().getSystemQuestDataById(QuestID);
		UserSelf user = UserSelf.GetInstance();

		titleLabel.text = quest.title;
		descriptionLabel.text = quest.description;
		energyLabel.text = UtilTextFormat.FormatNumber(quest.costEnergy);
		questTexture.loadTexture(quest.texName);

		int completion = Mathf.FloorToInt(user.getQuestCompletion(QuestID) * 100);
		completionLabel.text = string.Format(Localization.Get("0000 General - Percent"), completion);

		foreach (Transform child in rewardContainer.transform) {
			Destroy(child.gameObject);
		}
		UtilReward.SetMultiReward(quest.rewards, rewardContainer.transform);
		rewardContainer.Reposition();

		UserPersistence.GetInstance().quest.setQuestViewed(QuestID, true);
	}
}
