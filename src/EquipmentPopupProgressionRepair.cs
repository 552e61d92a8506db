/*
 * Shows a repair progress bar for one equipment. show resets the bar and points the base class's
 * finish at finishRepair, which runs the caller's callback.
 */
using UnityEngine;

public class EquipmentPopupProgressionRepair : GeneralPopupProgression {

	public EquipmentDetailMedium detailEquip;

	private EventDelegate.Callback onRepairFinish;

	public void show(BaseUserSelf.UserEquipment equip, EventDelegate.Callback callback){
		onRepairFinish = callback;
		onFinish = finishRepair;

		barSprite.fillAmount = 0;
		timeUpdate = 0;
		isFinished = false;

		detailEquip.setEquipment (equip);
		detailEquip.refresh ();
	}

	private void finishRepair(){
		// The callback is cleared before it runs, so a repeated finish calls nothing.
		EventDelegate.Callback callback = onRepairFinish;
		onRepairFinish = null;
		if (callback != null) {
			callback ();
		}
	}
}
