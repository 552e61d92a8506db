/*
 * Awake caches the card action and user singletons. OnEnable rebuilds the menu, but only once
 * setCard has given a card. A subclass supplies getMaxMaterials and extends adjustCards and
 * adjustMaterials. The inventory reports each tick to onCardsChange, which keeps the materials
 * list within the maximum and reruns adjustMaterials.
 */
using UnityEngine;
using System.Collections.Generic;

/*
 * Base of the skill card screen's submenus that feed a card with cards picked from the inventory (level up,
 * evolve summary): the inventory without the card, the picks up to the menu's maximum shown in their slots.
 */
public abstract class SkillCardMenuMaterials : MonoBehaviour
{
	public SkillCardScreen screen;
	public SkillCardDetailLarge cardDetail;
	public SkillCardInventory cardInventory;
	public List<SkillCardDetailMedium> materialDetails;

	protected SkillCardAction action;
	protected UserSelf user;
	protected BaseUserSelf.UserCard mCard;
	protected List<BaseUserSelf.UserCard> materials = new List<BaseUserSelf.UserCard>();
	private bool isInit;

	void Awake() {
		action = SkillCardAction.GetInstance();
		user = UserSelf.GetInstance();
		isInit = true;
	}

	void OnEnable() {
		refresh();
	}

	protected abstract int getMaxMaterials();

	protected virtual void adjustCards() {
		int timestamp = UtilTime.GetCurrentTimestamp();
		List<BaseUserSelf.UserCard> availableCards = new List<BaseUserSelf.UserCard>();
		foreach (BaseUserSelf.UserCard card in user.cards) {
			// Cards whose availTime is later than now, and the card itself, are left out, so a
			// card cannot feed itself.
			if (card.availTime > timestamp || card.uidx == mCard.uidx) {
				continue;
			}
			availableCards.Add(card);
		}
		cardInventory.setCardList(availableCards);
		cardInventory.setSelectType(SkillCardInventory.SelectType.MULTIPLE_ONLY);
		cardInventory.setOnCardsChangeCallback(onCardsChange);
		// The current picks are passed back so that they show selected again when the menu
		// reopens.
		cardInventory.setSelectedCards(materials);
		cardInventory.refresh();
	}

	protected virtual void adjustMaterials() {
		// Slots beyond the picks are shown empty.
		for (int i = 0; i < materialDetails.Count; i++) {
			if (i < materials.Count) {
				materialDetails[i].setCard(materials[i]);
			} else {
				materialDetails[i].setCardNull();
			}
			materialDetails[i].refresh();
		}
	}

	private void onCardsChange(bool value, BaseUserSelf.UserCard card) {
		if (value) {
			// A card already picked is not added twice.
			if (!materials.Contains(card)) {
				if (materials.Count < getMaxMaterials()) {
					materials.Add(card);
				} else {
					// At the maximum, the new tick is undone by resetting the inventory to the
					// current picks, and the slots are left as they are.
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
		// adjustCards reads mCard.uidx, so nothing is built without a card.
		if (!isInit || mCard == null) {
			return;
		}
		adjustCards();
		adjustMaterials();
	}
}
