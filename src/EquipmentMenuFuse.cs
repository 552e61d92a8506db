/*
 * Lets the player choose one card to fuse into the equipment given by setEquipment. adjustCards
 * keeps only the cards that are available now and whose element the equipment's total stats allow,
 * tints the element icons, and loads the inventory in single-select mode. adjustSelected shows the
 * chosen card, the stats it would raise and the increase for its rank, and enables the footer
 * action only once a card is chosen. The chosen card stays across OnEnable until clearFuseCard is
 * called.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using UnityEngine;

public class EquipmentMenuFuse : MonoBehaviour {

	#region Variables

	public EquipmentScreen screen;

	public List<UISprite> elementSprites;
	public EquipmentDetailMedium equipDetail;
	public SkillCardDetailMedium fuseDetail;
	public SkillCardInventory cardInventory;
	public UILabel statList;
	public UILabel statIncLabel;

	private EquipmentAction action;
	private UserSelf user;

	private BaseUserSelf.UserEquipment mEquipment;
	private BaseUserSelf.UserCard mFuse;
	private bool isInit;

	#endregion

	#region MonoBehaviour

	private void Awake() {
		action = EquipmentAction.GetInstance();
		user = UserSelf.GetInstance();
		isInit = true;
	}

	private void OnEnable() {
		screen.content3D.SetActive(false);
		refresh();
	}

	#endregion

	#region Private

	private void adjustCards() {
		if (!isInit) {
			return;
		}

		var timestamp = UtilTime.GetCurrentTimestamp();
		var allowedCards = new List<BaseUserSelf.UserCard>();
		var allowedElements = UtilGeneral.GetAllowedFuseElement(mEquipment.totalStats);
		for (var i = 0; i < user.cards.Count; i++) {
			// Cards whose availTime is still in the future are skipped, and so are cards with
			// elements that aren't allowed.
			if (user.cards[i].availTime > timestamp || !allowedElements.Contains(user.cards[i].element)) { continue; }
			allowedCards.Add(user.cards[i]);
		}

		var elementSpritePositions = UtilGeneral.GetAllowedFuseElement(mEquipment.totalStats);
		// Sprite i stands for EquipmentAction.ElementList[i]. Allowed elements are shown white,
		// and the rest get the configured element color.
		for (var i = 0; i < elementSprites.Count; i++) {
			if (elementSpritePositions.Contains(EquipmentAction.ElementList[i])) {
				elementSprites[i].color = Color.white;
			}
			else {
				elementSprites[i].color = UtilColor.GetInstance().colorEquipmentElement;
			}
		}

		equipDetail.setEquipment(mEquipment);
		equipDetail.refresh();
		cardInventory.setCardList(allowedCards);
		cardInventory.setSelectType(SkillCardInventory.SelectType.SINGLE_ONLY);
		cardInventory.setOnCardsChangeCallback(onCardsChange);
		cardInventory.setSelectedCard(mFuse);
		cardInventory.refresh();
	}

	private void adjustSelected() {
		fuseDetail.setCardNull();
		if (mFuse == null) {
			statList.applyGradient = false;
			statList.text = UtilColor.GetInstance().colorMainFuseNone + Localization.Get("0701 Fuse - Select Main Card");
			statIncLabel.text = string.Empty;
			screen.footer.disableAction();
		}
		else {
			fuseDetail.setCard(mFuse);
			var incStats = action.getIncStat(mFuse.element);
			var listText = UtilColor.GetInstance().colorMainFuseSelected;
			var isFirst = true;
			foreach (var stat in incStats) {
				// Only stats the equipment already has above zero are listed, joined by the
				// separator. If the first and third of three raised stats are positive, the text
				// is first, separator, third.
				if (mEquipment.totalStats[stat] > 0) {
					if (isFirst) {
						isFirst = false;
					}
					else {
						listText += Localization.Get("0000 General - Separator");
					}
					listText += stat;
				}
			}
			statList.applyGradient = true;
			statList.text = listText;

			// The increase shown depends on the chosen card's rank, which indexes fuseStatInc.
			var incValue = SystemConfig.GetInstance().config.confEquipments.fuseStatInc[mFuse.rank];
			statIncLabel.text = UtilGeneral.GetDiffValue(incValue);
			screen.footer.enableAction();
		}
		fuseDetail.refresh();
	}

	#endregion

	#region Callback

	private void onCardsChange(bool value, BaseUserSelf.UserCard card) {
		// A deselection leaves the previous choice in mFuse.
		if (value) {
			mFuse = card;
			adjustSelected();
		}
	}

	#endregion

	#region Public

	public void setEquipment(BaseUserSelf.UserEquipment equipment) {
		mEquipment = equipment;
	}

	public void refresh() {
		adjustCards();
		adjustSelected();
	}

	public void clearFuseCard() {
		mFuse = null;
		cardInventory.clearSelectedCards();
	}

	public BaseUserSelf.UserCard getFuseCard() {
		return mFuse;
	}

	#endregion

}
