using Newtonsoft.Json.Linq;
using UnityEngine;

// Root of the quest screen: holds the footer, the button sound attacher for the city spots, the
// quest submenus and popups, and plays a quest's cutscene the first time the player opens the quest.
// The footer action on a quest's details claims a finished quest or starts its challenge, played in
// the challenge match against the quest's NPC; on the city map it offers the change of city.
public class QuestScreen : SubMenuScreen {

	public ButtonSFXAttacher sfxAttacher;
	public QuestPopupConfirmation popupConfirmation;
	public QuestPopupInfo popupInfo;
	public QuestMenuMain menuMain;
	public QuestMenuDetails menuDetails;
	public ChallengeMenuMatch menuMatch;

	private JObject result;
	private int condBefore;

	void Start() {
		SubMenuManager.GetInstance().setOnSubmenuChangeCallback(this, onSubmenuChange);
		footer.setActionEvent(doAction);
	}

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

	// details: a finished quest is claimed; a challenge quest asks to spend its energy
	public void doQuestAction() {
		string questId = QuestMenuDetails.GetQuest();
		BaseSystemQuestData quest = SystemQuest.GetInstance().getSystemQuestDataById(questId);
		UserSelf user = UserSelf.GetInstance();
		if (user.getQuestState(questId) == ConstQuest.STATE_COMPLETED) {
			QuestRequestHandler.ClaimRewards(questId, onClaimRewards);
		} else if (getChallengeIndex(quest) >= 0) {
			if (user.energy < quest.costEnergy) {
				popupConfirmation.showEnergyFailed(quest.costEnergy);
			} else {
				popupConfirmation.showChallengeConfirmation(quest.costEnergy);
			}
		}
	}

	private int getChallengeIndex(BaseSystemQuestData quest) {
		return quest.conditions.FindIndex(c => c.category == ConstQuest.CAT_CHALLENGENPC);
	}

	private void onClaimRewards(string type, JObject data) {
		if ((string)data["error"] == "#7010") {
			popupConfirmation.showQuestExpired();
			return;
		}

		UserSelf user = UserSelf.GetInstance();
		BaseReward rewards = data["rewards"].ToObject<BaseReward>();
		BaseUserSelf.AddExperienceReturnData levelResult, fameResult;
		user.claimRewards(rewards, data["newcards"].ToObject<BaseUserSelf.UserCard[]>(),
			data["newequipments"].ToObject<BaseUserSelf.UserEquipment[]>(), out levelResult, out fameResult);
		user.syncCityProgress(user.currCityID, data["progress"].ToObject<BaseUserSelf.QuestCity>());

		popupConfirmation.popupReward.setReward(rewards);
		popupConfirmation.showReward();
		SubMenuManager.GetInstance().gotoSubMenuLevel(1);
		SubMenuMain.GetThis().adjustSubMenuIndicator();
	}

	// the challenge confirmation's yes: the quest's challenge is played in the match against the quest's NPC,
	// its draws taken from the session's randomizer, and its turns sent when it ends
	public void doChallenge() {
		popupConfirmation.hide();
		BaseSystemQuestData quest = SystemQuest.GetInstance().getSystemQuestDataById(QuestMenuDetails.GetQuest());
		BaseUserNpc npc = SystemNPCData.GetInstance().getSystemNPCDataById(quest.conditions[getChallengeIndex(quest)].subcond["npc_id"].ToString());
		BaseSystemConfig.ActivityChallenge confChallenge = SystemConfig.GetInstance().config.confActivity.challenge;
		UserSelf user = UserSelf.GetInstance();

		BaseSystemConfig.ChallengeCategories category = null;
		foreach (BaseSystemConfig.ChallengeCategories cate in confChallenge.categories) {
			if (cate.code.Equals(user.challenge.setType)) category = cate;
		}

		BaseChallengeSimulator.VSData self = BaseChallengeSimulator.Helper_GetVSData(user, confChallenge, category.actions, false);
		BaseChallengeSimulator.VSData opp = BaseChallengeSimulator.Helper_GetVSData(npc, confChallenge, category.actions, true);
		menuMatch.setData(category.code, UtilRandomizer.GetInstance().mainRandomizer, self, opp);
		menuMatch.setOnChallengeEnd(onChallengeEndStart, onChallengeEndComplete, onChallengeSkipAuto);
		menuMatch.gameObject.SetActive(true);
	}

	private void onChallengeEndStart() {
		QuestRequestHandler.DoQuestChallenge(QuestMenuDetails.GetQuest(), menuMatch.getTurnActions(), onChallengeResult);
	}

	private void onChallengeResult(string type, JObject data) {
		applyResult(data);
		menuMatch.setLoadComplete();
	}

	private void onChallengeSkipAuto() {
		menuMatch.showPopupSkip(onChallengeSkipComplete);
		QuestRequestHandler.DoQuestChallenge(QuestMenuDetails.GetQuest(), menuMatch.getTurnActions(), menuMatch.popupSkipAuto.onComplete);
	}

	private void onChallengeSkipComplete(string type, JObject data) {
		applyResult(data);
		menuMatch.hidePopup();
		onChallengeEndComplete();
	}

	private void applyResult(JObject data) {
		UserSelf user = UserSelf.GetInstance();
		result = data;
		condBefore = user.condition;
		user.energy = (int)data["energy"];
		user.condition = (int)data["condition"];
		user.syncCityProgress(user.currCityID, data["progress"].ToObject<BaseUserSelf.QuestCity>());
		footer.updateFooter();
	}

	// the match is over: it hides and the result shows
	private void onChallengeEndComplete() {
		menuMatch.gameObject.SetActive(false);
		UserSelf user = UserSelf.GetInstance();
		string questId = (string)result["questid"];

		string vsName = SystemNPCData.GetInstance().getSystemNPCDataById((string)result["npc_id"]).nameFirst;
		if ((bool)result["winresult"]) {
			int index = getChallengeIndex(SystemQuest.GetInstance().getSystemQuestDataById(questId));
			BaseUserSelf.QuestCondition condition = user.getQuestProgress(questId)[index];
			popupInfo.showChallengeWin(vsName, condition.current, condition.target, menuDetails.refresh);
		} else {
			popupInfo.showChallengeLose(vsName, user.condition < condBefore, condBefore - user.condition, user.condition, menuDetails.refresh);
		}
	}

	// city map: the change of city popup, whose city buttons change to their city; with too little cash the cost popup shows
	public void showChangeCity() {
		popupConfirmation.showChangeCity();
	}

	public void changeCity(string cityId) {
		BaseSystemQuestCityData city = SystemQuest.GetInstance().getSystemQuestCityDataById(cityId);
		UserSelf user = UserSelf.GetInstance();
		if (user.cash < city.transferCost) {
			GeneralPopupCostNotEnough popup = UtilGeneral.ShowPrefab(ConstPrefab.COST_NOT_ENOUGH).GetComponent<GeneralPopupCostNotEnough>();
			popup.setDataGeneral(GeneralPopupCostNotEnough.CostType.Cash, city.transferCost, user.cash);
			return;
		}
		popupConfirmation.hide();
		user.modifyCash(-city.transferCost);
		QuestRequestHandler.ChangeCity(cityId);
		user.currCityID = city.cityID;
		user.currCityName = city.cityName;
		footer.updateFooter();
		popupInfo.showFlightAnimation();
		menuMain.refresh();
	}
}
