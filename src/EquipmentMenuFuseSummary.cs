/*
 * Summarises a pending fuse (equipment, main card and material cards with cost and success
 * chance), sends the fuse request and applies the server's result. The equipment, card and
 * materials are passed in through the setters before refresh or OnEnable draws them. fuseEquipment
 * needs both an equipment and a main card. Its callback updates the user's cash, cards, spirit and
 * equipment, and clears the selections here and in the fuse and material menus. It then shows a
 * success, fail or broken popup and returns to submenu level 1.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using UnityEngine;

public class EquipmentMenuFuseSummary : MonoBehaviour {

	#region Variables

	public EquipmentScreen screen;

	public GameObject fuseDetailButton;
	public SkillCardDetailLarge fuseDetail;
	public EquipmentDetailLarge equipmentDetail;

	public UILabel chanceLabel;
	public UILabel costLabel;
	public UIButton materialAddButton;

	private EquipmentAction action;
	private UserSelf user;

	private BaseUserSelf.UserEquipment mEquipment;
	private BaseUserSelf.UserCard mFuseCard;
	private List<BaseUserSelf.UserCard> mMaterials;
	private bool isInit;

	#endregion

	#region MonoBehaviour

	private void Awake() {
		action = EquipmentAction.GetInstance();
		user = UserSelf.GetInstance();
		mMaterials = new List<BaseUserSelf.UserCard>();
		isInit = true;
	}

	private void OnEnable() {
		screen.content3D.SetActive(false);
		refresh();
	}

	#endregion

	#region Private

	private void adjustInfo() {
		if (!isInit) {
			return;
		}

		// The footer is set from the card alone, before the equipment check, so it is updated even
		// when no equipment is set.
		if (mFuseCard == null) {
			screen.footer.disableAction();
		}
		else {
			screen.footer.enableAction();
		}

		if (mEquipment == null) {
			return;
		}

		List<string> incStats = null;
		if (mFuseCard != null) {
			incStats = action.getIncStat(mFuseCard.element);
		}
		equipmentDetail.setEquipment(mEquipment, action.isEquipmentEquipped(mEquipment.itemID, mEquipment.uidx));
		equipmentDetail.adjustEquipmentFuse(incStats);

		// The cost is for the next slot: with numUsedSlot = 2, slot 3 is priced.
		var cost = action.getFuseCost((mEquipment.numUsedSlot + 1), mEquipment.equipLvl, mEquipment.grade);
		var chance = action.getFuseChance(mEquipment, mMaterials);
		chanceLabel.text = string.Format(Localization.Get("0000 General - Percent"), chance);
		costLabel.text = UtilTextFormat.FormatNumber(cost);

		if (mFuseCard != null) {
			fuseDetailButton.SetActive(false);
			fuseDetail.gameObject.SetActive(true);
			fuseDetail.setCard(mFuseCard);
			fuseDetail.refresh();
			// Materials can only be added once a main card is chosen.
			materialAddButton.isEnabled = true;
		}
		else {
			fuseDetailButton.SetActive(true);
			fuseDetail.gameObject.SetActive(false);
			materialAddButton.isEnabled = false;
		}
	}

	#endregion

	#region Public

	public void showMenuFuseAddMaterials() {
		screen.showMenuFuseAddMaterials(mEquipment, mFuseCard, mMaterials);
	}

	public void setEquipment(BaseUserSelf.UserEquipment equipment) {
		mEquipment = equipment;
	}

	public void setFuseCard(BaseUserSelf.UserCard card) {
		mFuseCard = card;
	}

	public void setMaterialsCard(List<BaseUserSelf.UserCard> materials) {
		// The materials are copied into a new list, so later changes to the caller's list don't
		// reach this menu.
		mMaterials = new List<BaseUserSelf.UserCard>();
		mMaterials.AddRange(materials);
	}

	public void clearFuseCard() {
		mFuseCard = null;
	}

	public void clearMaterials() {
		if (mMaterials != null) {
			mMaterials.Clear();
		}
	}

	public void refresh() {
		adjustInfo();
	}

	public BaseUserSelf.UserEquipment getFuseEquipment() {
		return mEquipment;
	}

	public void fuseEquipment() {
		if (mEquipment == null || mFuseCard == null) {
			Debug.LogWarning("#1001");
			return;
		}
		if (mMaterials == null) {
			mMaterials = new List<BaseUserSelf.UserCard>();
		}
		// The progress popup returns the callback that wraps fuseEquipmentCallback, and that
		// callback is handed to the request.
		var callback = screen.popupConfirmation.showProgressionFuse(fuseEquipmentCallback);
		EquipmentRequestHandler.FuseEquipment(mEquipment.itemID, mEquipment.uidx, mFuseCard, mMaterials, mEquipment.numUsedSlot, callback);
	}

	private void fuseEquipmentCallback(string type, JObject data) {
		screen.popupConfirmation.hide();
		// The name is read before mFuseCard is cleared, because the success popup needs it.
		var fuseCardName = mFuseCard.name;

		user.cash = (int)data["currcash"];
		user.syncDataWithJSON("cards", data["usercards"]);
		user.modifySpirit((int)data["spiritincr"]);
		var isSuccess = (bool)data["success"];
		var isBreak = (bool)data["break"];
		// The local equipment is replaced with the server's copy, which then goes to the user and
		// the result popup.
		mEquipment = data["equipdata"].ToObject<BaseUserSelf.UserEquipment>();
		var bonusStat = (string)data["bonusstat"];
		mFuseCard = null;
		mMaterials.Clear();
		screen.menuFuse.clearFuseCard();
		screen.menuMaterial.clearMaterials();

		user.setNewEquipment(mEquipment);
		if (isSuccess) {
			screen.popupResult.showUpgrade(mEquipment, bonusStat, fuseCardName);
		}
		else {
			var durrPenalty = (int)data["durrpenalty"];
			// A broken item also resets the main menu selection and redresses the character model
			// from the user's equipped items.
			if (isBreak) {
				screen.menuMain.resetSelected();
				screen.popupResult.showUpgradeBroken(mEquipment, durrPenalty);
				screen.charModel.changeEquip(user.equipEquipments);
			}
			else {
				screen.popupResult.showUpgradeFail(mEquipment, durrPenalty);
			}
		}

		screen.submenuManager.gotoSubMenuLevel(1);
		screen.submenuMain.adjustSubMenuIndicator();
		screen.footer.updateFooter();
	}

	#endregion

}
