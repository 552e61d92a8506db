using UnityEngine;

// A quest spot (button) of the quest city map. setQuest shows the spot for a quest that is started or
// open at the player's level, with the quest's title, and returns its button; otherwise the spot
// stays hidden and no button is returned.
public class QuestSpot : MonoBehaviour {

	public UIButton setQuest(BaseUserSelf.QuestActive questActive) {
		if (questActive == null) {
			return null;
		}

		UserSelf user = UserSelf.GetInstance();
		BaseSystemQuestData quest = SystemQuest.GetInstance().getSystemQuestDataById(questActive.questID);
		if (user.getQuestState(questActive.conditions) == ConstQuest.STATE_NONE && user.level < quest.minLevel) {
			return null;
		}

		gameObject.SetActive(true);
		GetComponentInChildren<UILabel>().text = quest.title;

		return GetComponent<UIButton>();
	}
}
