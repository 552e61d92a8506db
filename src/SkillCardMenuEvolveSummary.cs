using UnityEngine;
using Newtonsoft.Json.Linq;

/*
 * The skill card screen's evolve summary submenu: the card at its max level, the card it evolves into,
 * the cards picked from the inventory to raise the chance, the chance and the cost, and the evolve
 * through the confirmation, progression and result popups (with too little cash, the cost popup instead).
 */
public class SkillCardMenuEvolveSummary : SkillCardMenuMaterials
{
	public SkillCardDetailLarge evolveDetail;
	public UILabel chanceLabel;
	public UILabel costLabel;

	protected override int getMaxMaterials() {
		return SystemConfig.GetInstance().config.confSkillCards.maxEvolveMat;
	}

	protected override void adjustCards() {
		base.adjustCards();

		cardDetail.setCard(mCard);
		cardDetail.refresh();
		SystemCard systemCard = SystemCard.GetInstance();
		evolveDetail.setCard(systemCard.getCardById(systemCard.getCardById(mCard.itemID).evolve));
		evolveDetail.refresh();
	}

	protected override void adjustMaterials() {
		base.adjustMaterials();

		chanceLabel.text = string.Format(Localization.Get("0000 General - Percent"), action.getEvolveChance(mCard, materials));
		costLabel.text = UtilTextFormat.FormatNumber(action.getEvolveCost(mCard));
		screen.footer.enableAction();
	}

	public void evolveCard() {
		if (mCard == null) {
			return;
		}
		int cost = action.getEvolveCost(mCard);
		if (user.cash < cost) {
			GeneralPopupCostNotEnough popup = UtilGeneral.ShowPrefab(ConstPrefab.COST_NOT_ENOUGH).GetComponent<GeneralPopupCostNotEnough>();
			popup.setDataGeneral(GeneralPopupCostNotEnough.CostType.Cash, cost, user.cash);
			return;
		}
		screen.popupConfirmation.showEvolve(mCard, onAccept);
	}

	private void onAccept() {
		ActionRequest.RequestCallback callback = screen.popupConfirmation.showEvolveProgression(onEvolve);
		CardRequestHandler.DoEvolveCard(mCard.itemID, mCard.uidx, materials, callback);
	}

	private void onEvolve(string type, JObject data) {
		screen.popupConfirmation.hide();
		string prevName = mCard.name;

		user.cash = (int)data["currcash"];
		user.syncDataWithJSON("cards", data["usercards"]);
		user.modifySpirit((int)data["spiritincr"]);
		BaseUserSelf.UserCard card;
		if ((bool)data["success"]) {
			card = user.getCard((string)data["newcard"]["item_id"], (string)data["newcard"]["uidx"]);
			screen.popupProgression.gameObject.SetActive(true);
			screen.popupProgression.show(card, () => screen.popupResult.showEvolution(card, prevName));
		} else {
			card = user.getCard(mCard.itemID, mCard.uidx);
			screen.popupResult.showEvolveFail(card);
		}
		mCard = null;
		materials.Clear();
		screen.showMenuMain();
	}
}
