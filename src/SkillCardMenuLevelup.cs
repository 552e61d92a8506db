using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

/*
 * The skill card screen's level-up submenu: the card to level up, the cards picked from the inventory to
 * feed it (the exp they give previewed on the card), and the level-up through the confirmation,
 * progression and result popups.
 */
public class SkillCardMenuLevelup : MonoBehaviour
{
	public SkillCardScreen screen;
	public SkillCardDetailLarge cardDetail;
	public SkillCardInventory cardInventory;
	public List<SkillCardDetailMedium> materialDetails;
	public UILabel expLabel;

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

		int exp = action.getMaterialExp(materials);
		expLabel.text = UtilTextFormat.FormatNumber(exp);

		BaseUserSelf.UserCard preview = new BaseUserSelf.UserCard(mCard);
		preview.experience += exp;
		int maxLevel = action.getMaxCardLevel(preview.rank);
		while (preview.level < maxLevel && action.getExpRate(preview.level + 1) > 0 && preview.experience >= action.getExpRate(preview.level + 1)) {
			preview.level++;
		}

		cardDetail.setCard(mCard);
		cardDetail.setPreviewCard(materials.Count > 0 ? preview : null);
		cardDetail.refresh();

		if (materials.Count > 0) {
			screen.footer.enableAction();
		} else {
			screen.footer.disableAction();
		}
	}

	private void onCardsChange(bool value, BaseUserSelf.UserCard card) {
		if (value) {
			if (!materials.Contains(card)) {
				if (materials.Count < SystemConfig.GetInstance().config.confSkillCards.maxExpMat) {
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

	public void levelupCard() {
		if (mCard == null || materials.Count == 0) {
			Debug.LogWarning(Localization.Get("0801 Error - No Material"));
			return;
		}
		screen.popupConfirmation.showLevelup(mCard, onAccept);
	}

	private void onAccept() {
		ActionRequest.RequestCallback callback = screen.popupConfirmation.showLevelupProgression(onLevelup);
		CardRequestHandler.AddCardExp(mCard.itemID, mCard.uidx, materials, callback);
	}

	private void onLevelup(string type, JObject data) {
		screen.popupConfirmation.hide();
		int prevLevel = mCard.level;

		user.syncDataWithJSON("cards", data["usercards"]);
		user.modifySpirit((int)data["spiritincr"]);
		BaseUserSelf.UserCard card = user.getCard(mCard.itemID, mCard.uidx);
		mCard = null;
		materials.Clear();

		screen.popupProgression.gameObject.SetActive(true);
		screen.popupProgression.show(card, () => screen.popupResult.showLevelup(card, prevLevel));
		screen.showMenuMain();
	}
}
