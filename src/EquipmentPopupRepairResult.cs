/*
 * Shows an equipment after repair. Durability is always drawn in the full-durability colour,
 * whereas the repair popup picks the colour by comparing durability with maxDurr.
 */
using UnityEngine;

public class EquipmentPopupRepairResult : MonoBehaviour {

	public EquipmentDetailMedium detailEquip;
	public UILabel nameLabel;
	public UILabel durrLabel;

	public void show(BaseUserSelf.UserEquipment equip){
		UtilColor utilColor = UtilColor.GetInstance ();

		detailEquip.setEquipment (equip);
		detailEquip.refresh ();
		nameLabel.text = equip.name;
		durrLabel.text = string.Format (Localization.Get ("0000 General - Value Limit"),
			utilColor.colorDurrFull + UtilTextFormat.FormatNumber (equip.durability) + utilColor.colorDurrMax,
			UtilTextFormat.FormatNumber (equip.maxDurr));
	}
}
