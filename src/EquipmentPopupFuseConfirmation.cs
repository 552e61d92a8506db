/*
 * Shows what fusing one more slot into an equipment item costs in durability, and whether to
 * repair first. setEquip stores the item and refreshes. adjustInfo then fills the detail view, the
 * current durability and the durability after the fuse, and picks a message and the repair button
 * state.
 */
using UnityEngine;

public class EquipmentPopupFuseConfirmation : MonoBehaviour {
	public EquipmentDetailMedium detailEquip;
	public UILabel		   nameLabel;
	public UILabel		   durrLabel;
	public UILabel 		   durrLostLabel;
	public GameObject	   repairObject;
	public UILabel		   infoLabel;
	public UIButton		    repairButton;

	private EquipmentAction action;
	private BaseUserSelf.UserEquipment mEquip;
	private bool isInit;
	
	void Awake(){
		action = EquipmentAction.GetInstance ();
		isInit = true;
	}

	void OnEnable(){
		refresh ();
	}

	private void adjustInfo(){
		// Waits until setEquip has given an item.
		if (!isInit || mEquip == null)
			return;

		UtilColor utilColor = UtilColor.GetInstance ();

		// Cost of the next slot: with 2 used slots, this asks for slot 3.
		int slotDurability = action.getFuseDurabilityLost (mEquip.numUsedSlot + 1);

		detailEquip.setEquipment (mEquip);
		detailEquip.setUpgrade (true);
		detailEquip.refresh ();
		nameLabel.text = mEquip.name;
		// Current durability is coloured differently when below maximum.
		string color = utilColor.colorDurrFull;
		if(mEquip.durability < mEquip.maxDurr)
			color = utilColor.colorDurrValue;
		durrLabel.text = string.Format (Localization.Get ("0000 General - Value Limit"),
		                                color + UtilTextFormat.FormatNumber (mEquip.durability) + utilColor.colorDurrMax,
		                               UtilTextFormat.FormatNumber (mEquip.maxDurr));
		// Shown as durability minus the cost, so durability 30 with cost 40 reads -10.
		durrLostLabel.text = string.Format (Localization.Get("0000 General - Value Limit"), 
		                                   UtilTextFormat.FormatNumber(mEquip.durability - slotDurability),
		                                   UtilTextFormat.FormatNumber(mEquip.maxDurr));
		if (mEquip.durability < mEquip.maxDurr) {
			repairObject.SetActive (true);
			// Both damaged branches enable repair; the destroy message is chosen when durability
			// would reach zero or below.
			if(mEquip.durability - slotDurability <= 0){
				infoLabel.text = Localization.Get("0701 Popup Fuse Confirmation - Label Fuse Destroy");
				repairButton.isEnabled = true;
			}else{
				infoLabel.text = Localization.Get("0701 Popup Fuse Confirmation - Label Fuse Repair");
				repairButton.isEnabled = true;
			}
		} else {
			// At full durability the max message shows and repair is off, whatever the cost.
			repairObject.SetActive (false);
			infoLabel.text = Localization.Get("0701 Popup Fuse Confirmation - Label Fuse Max");
			repairButton.isEnabled = false;
		}
	}

	public void setEquip(BaseUserSelf.UserEquipment equip){
		mEquip = equip;
		refresh ();
	}

	public void refresh(){
		adjustInfo ();
	}
}
