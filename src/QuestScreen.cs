using UnityEngine;

// Root of the quest screen: holds the footer, the button sound attacher for the city spots and the
// quest popups, and plays a quest's cutscene the first time the player opens the quest.
public class QuestScreen : MonoBehaviour {

	public GeneralFooter footer;
	public ButtonSFXAttacher sfxAttacher;
	public QuestPopupConfirmation popupConfirmation;

	public void showCutscene(string cutsceneId, EventDelegate.Callback onFinish) {
		UserPersistence.UserQuest quest = UserPersistence.GetInstance().quest;
		if (string.IsNullOrEmpty(cutsceneId) || quest.isCutsceneWatched(cutsceneId)) {
			if (onFinish != null) {
				onFinish();
			}
			return;
		}

		quest.setCutsceneWatched(cutsceneId);
		popupConfirmation.showCutscene(cutsceneId, onFinish);
	}
}
