using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

/*
 * The skill card screen's evolve summary submenu: the card at its max level, the card it evolves into,
 * the cards picked from the inventory to raise the chance, the chance and the cost, and the evolve
 * through the confirmation, progression and result popups.
 */
public class SkillCardMenuEvolveSummary : MonoBehaviour
{
	public SkillCardScreen screen;
	public SkillCardDetailLarge cardDetail;
	public SkillCardDetailLarge evolveDetail;
	public SkillCardInventory cardInventory;
	public List<SkillCardDetailMedium> materialDetails;
	public UILabel chanceLabel;
	public UILabel costLabel;

	private SkillCardAction action;
	private UserSelf user;
	private BaseUserSelf.UserCard mCard;
	private List<BaseUserSelf.UserCard> materials = new List<BaseUserSelf.UserCard>();
	private bool isInit;

	void Awake() {
		action = SkillCardAction.GetInstance();
		user = UserSelf.GetInstance();
		isInit = true;
	}

	void OnEnable() {
		refresh();
	}

	private void adjustCards() {
		int timestamp = UtilTime.GetCurrentTimestamp();
		List<BaseUserSelf.UserCard> availableCards = new List<BaseUserSelf.UserCard>();
		foreach (BaseUserSelf.UserCard card in user.cards) {
			if (card.availTime > timestamp || card.uidx == mCard.uidx) {
				continue;
			}
			availableCards.Add(card);
		}
		cardInventory.setCardList(availableCards);
		cardInventory.setSelectType(SkillCardInventory.SelectType.MULTIPLE_ONLY);
		cardInventory.setOnCardsChangeCallback(onCardsChange);
		cardInventory.setSelectedCards(materials);
		cardInventory.refresh();

		cardDetail.setCard(mCard);
		cardDetail.refresh();
		SystemCard systemCard = SystemCard.GetInstance();
		evolveDetail.setCard(systemCard.getCardById(systemCard.getCardById(mCard.itemID).evolve));
		evolveDetail.refresh();
	}

	private void adjustMaterials() {
		for (int i = 0; i < materialDetails.Count; i++) {
			if (i < materials.Count) {
				materialDetails[i].setCard(materials[i]);
			} else {
				materialDetails[i].setCardNull();
			}
			materialDetails[i].refresh();
		}

		chanceLabel.text = string.Format(Localization.Get("0000 General - Percent"), action.getEvolveChance(mCard, materials));
		costLabel.text = UtilTextFormat.FormatNumber(action.getEvolveCost(mCard));
		screen.footer.enableAction();
	}

	private void onCardsChange(bool value, BaseUserSelf.UserCard card) {
		if (value) {
			if (!materials.Contains(card)) {
				if (materials.Count < SystemConfig.GetInstance().config.confSkillCards.maxEvolveMat) {
					materials.Add(card);
				} else {
					cardInventory.setSelectedCards(materials);
					cardInventory.refreshSelected();
					return;
				}
			}
		} else {
			materials.Remove(card);
		}
		adjustMaterials();
	}

	public void setCard(BaseUserSelf.UserCard card) {
		mCard = card;
		materials.Clear();
	}

	private void refresh() {
		if (!isInit || mCard == null) {
			return;
		}
		adjustCards();
		adjustMaterials();
	}

	public void evolveCard() {
		if (mCard == null) {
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
