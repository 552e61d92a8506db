/*
 * Lets the user pick up to five material cards to fuse, along with a main card, onto an equipment
 * item. setData supplies the equipment, the main card and any preselected materials. refresh, run
 * on each enable, fills the equipment and main card views and gives cardInventory the cards
 * available now, minus the main card. It then mirrors the chosen materials into the slot views and
 * the chance label. Selection changes come back through onCardsChange into arrSelectedCards, which
 * getMaterials exposes.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipmentMenuMaterial : MonoBehaviour {

	public EquipmentScreen 	screen;
	public SkillCardInventory 		cardInventory;
	public SkillCardDetailMedium	fuseDetailMedium;
	public EquipmentDetailMedium  equipDetailMedium;
	public UILabel				    chanceLabel;
	public List<SkillCardDetailMedium> selectedMaterialDetails;

	private EquipmentAction			action;
	private UserSelf				user;
	private BaseUserSelf.UserEquipment	equipmentData;
	private BaseUserSelf.UserCard			mainFuseCard;
	private List<BaseUserSelf.UserCard>	arrSelectedCards;
	private bool					isInit;

	void Awake(){
		action 					= EquipmentAction.GetInstance();
		user					= UserSelf.GetInstance ();
		arrSelectedCards 		= new List<BaseUserSelf.UserCard> ();
		isInit 					= true;
	}

	void OnEnable(){
		screen.content3D.SetActive (false);
		refresh ();
	}

	private void adjustInitial(){
		// Does nothing until setData has given both the equipment and the main card.
		if (!isInit || mainFuseCard == null || equipmentData == null)
			return;

		equipDetailMedium.setEquipment (equipmentData);
		equipDetailMedium.refresh ();

		fuseDetailMedium.setCard (mainFuseCard);
		fuseDetailMedium.refresh ();
		int timestamp = UtilTime.GetCurrentTimestamp();
		List<BaseUserSelf.UserCard> availableCards = new List<BaseUserSelf.UserCard> ();
		for (int i=0; i<user.cards.Count; i++) {
			// Skips cards whose availTime is still in the future, and the main card itself.
			if (user.cards[i].availTime > timestamp || mainFuseCard.uidx == user.cards [i].uidx) {
				continue;
			}
			availableCards.Add(user.cards[i]);
		}
		cardInventory.setCardList (availableCards);
		cardInventory.setSelectType (SkillCardInventory.SelectType.MULTIPLE_ONLY);
		cardInventory.setOnCardsChangeCallback (onCardsChange);
		cardInventory.setSelectedCards (arrSelectedCards);
		cardInventory.refresh ();
	}

	private void adjustSelectedCards(){
		int count = arrSelectedCards.Count;
		for (int i = 0; i < selectedMaterialDetails.Count; i ++) {
			SkillCardDetailMedium currDetail = selectedMaterialDetails[i];
			if(i < count){
				currDetail.setCard(arrSelectedCards[i]);
			}else{
				currDetail.setCardNull();
			}
			currDetail.setOnClick(onSelectedCardsClick);
			currDetail.refresh();
		}

		string format =  Localization.Get("0000 General - Percent");
		string chanceText = Localization.Get("0000 General - Increase");
		// The chance is put into the percent text, which is then put into the increase text.
		chanceLabel.text = string.Format(chanceText, string.Format(format, action.getMaterialChance(arrSelectedCards)));


		screen.footer.enableAction ();
	}


	private void onCardsChange (bool value, BaseUserSelf.UserCard card){
		if (value) {
			if (!arrSelectedCards.Contains(card)){
				// At five cards a new pick is refused: the inventory gets the unchanged list again
				// so its toggle reverts, and the slots are not redrawn.
				if(arrSelectedCards.Count < 5){
					arrSelectedCards.Add(card);
				}else{
					cardInventory.setSelectedCards(arrSelectedCards);
					cardInventory.refreshSelected();
					return;
				}
			}
		} else {
			arrSelectedCards.Remove(card);
		}

		adjustSelectedCards ();
	}

	public void onSelectedCardsClick(SkillCardDetailMedium currDetail){
		int index = selectedMaterialDetails.IndexOf (currDetail);
		// Clicks on empty slots, or on views not in the list, are ignored.
		if (index < 0 || index >= arrSelectedCards.Count)
			return;

		BaseUserSelf.UserCard removedCard = arrSelectedCards [index];
		arrSelectedCards.Remove (removedCard);

		cardInventory.setSelectedCards (arrSelectedCards);
		cardInventory.refreshSelected ();
	}

	public void setData(BaseUserSelf.UserEquipment _equipmentData, BaseUserSelf.UserCard _mainFuseCard, List<BaseUserSelf.UserCard> _arrMaterials){
		equipmentData = _equipmentData;
		mainFuseCard = _mainFuseCard;

		// Copies the materials into a new list, so later edits leave the caller's list unchanged.
		arrSelectedCards = new List<BaseUserSelf.UserCard> ();
		arrSelectedCards.AddRange (_arrMaterials);
	}

	public void refresh(){
		adjustInitial ();
		adjustSelectedCards ();
	}

	public void clearMaterials(){
		if (arrSelectedCards != null && arrSelectedCards.Count > 0) {
			arrSelectedCards.Clear ();

			// Views are redrawn only while active; otherwise the next OnEnable refresh shows the
			// cleared list.
			if (gameObject.activeSelf){
				adjustSelectedCards();
				cardInventory.clearSelectedCards ();
				cardInventory.refreshSelected ();

			}
		}
	}

	public List<BaseUserSelf.UserCard> getMaterials(){
		return arrSelectedCards;
	}
}
