/*
 * Opens the quest screen's popups through the base multi-popup control, after Awake registers all
 * six. The two energy popups also fill in their energy label. The challenge confirmation focuses
 * the first footer currency, and hideImmediate removes that focus before the base hide runs.
 */
using UnityEngine;

public class QuestPopupConfirmation : BaseMultiPopupControl {
	public QuestScreen screen;

	public GameObject popupChangeCity;
	public GameObject popupChallengeConfirmation;
	public GameObject popupEnergyFailed;
	public GameObject popupQuestExpired;

	public BasePopupRewards popupReward;
	public QuestPopupCutscene popupCutscene;

	private void Awake() {
		this.registerPopup(this.popupChangeCity);
		this.registerPopup(this.popupChallengeConfirmation);
		this.registerPopup(this.popupEnergyFailed);
		this.registerPopup(this.popupQuestExpired);
		this.registerPopup(this.popupReward.gameObject);
		this.registerPopup(this.popupCutscene.gameObject);
	}

	public void showChangeCity() {
		this.show(this.popupChangeCity);
	}

	public void showChallengeConfirmation(int requiredEnergy) {
		screen.footer.getFooterCurrency(0).setFocus(true);		
		this.show(this.popupChallengeConfirmation);
		// The popup must contain Popup Content with a Label Energy child; the label is filled only
		// after show.
		UILabel energyLabel = popupChallengeConfirmation.transform.Find("Popup Content").Find("Label Energy").GetComponent<UILabel>();
		energyLabel.text = UtilTextFormat.FormatNumber(requiredEnergy);
	}

	public void showCutscene(string cutsceneId, EventDelegate.Callback onFinish) {
		this.show(this.popupCutscene.gameObject);
		
		// Without a callback, the finished cutscene closes the popups through hide.
		if (onFinish == null) {
			this.popupCutscene.onFinished = new EventDelegate.Callback(this.hide);
		} else {
			this.popupCutscene.onFinished = onFinish;
		}

		this.popupCutscene.playCutscene(SystemCutsceneData.GetInstance().getSystemCutsceneById(cutsceneId));
	}

	public void showEnergyFailed(int requiredEnergy) {
		this.show(this.popupEnergyFailed);
		UILabel energyLabel = popupEnergyFailed.transform.Find("Popup Content").Find("Label Energy").GetComponent<UILabel>();
		energyLabel.text = UtilTextFormat.FormatNumber(requiredEnergy);
	}

	public void showQuestExpired() {
		this.show(this.popupQuestExpired);
	}

	public void showReward() {
		this.show(this.popupReward.gameObject);
	}

	protected override void hideImmediate() {
		// This undoes the focus from showChallengeConfirmation, even when another popup was open.
		screen.footer.getFooterCurrency(0).setFocus(false);
		base.hideImmediate();
	}
}
