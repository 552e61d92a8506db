/*
 * Two panels sit under one root. show activates the root and only the panel asked for, so the
 * upgrade and fail panels never show together, and hide turns all three off. Broken and plain
 * failures share showFail and differ only in whether the broken block is shown.
 */
using UnityEngine;

// The result of fusing an equipment: the stat it gained, or the durability it lost (and whether it
// broke).
public class EquipmentPopupResult : MonoBehaviour {

	public GameObject popupUpgrade;
	public EquipmentDetailMedium upgradeDetail;
	public UILabel bonusStatLabel;
	public UILabel fuseCardLabel;

	public GameObject popupFail;
	public EquipmentDetailMedium failDetail;
	public UILabel lostLabel;
	public GameObject brokenBlock;

	public void showUpgrade(BaseUserSelf.UserEquipment equipment, string bonusStat, string fuseCardName) {
		show(popupUpgrade);
		upgradeDetail.setEquipment(equipment);
		upgradeDetail.refresh();
		bonusStatLabel.text = bonusStat;
		fuseCardLabel.text = fuseCardName;
	}

	public void showUpgradeBroken(BaseUserSelf.UserEquipment equipment, int durrPenalty) {
		showFail(equipment, durrPenalty, true);
	}

	public void showUpgradeFail(BaseUserSelf.UserEquipment equipment, int durrPenalty) {
		showFail(equipment, durrPenalty, false);
	}

	public void hide() {
		popupUpgrade.SetActive(false);
		popupFail.SetActive(false);
		gameObject.SetActive(false);
	}

	private void showFail(BaseUserSelf.UserEquipment equipment, int durrPenalty, bool broken) {
		show(popupFail);
		failDetail.setEquipment(equipment);
		failDetail.refresh();
		// The penalty is formatted into the localised lost text. For example, 15 is inserted as
		// "15".
		lostLabel.text = string.Format(Localization.Get("0701 Popup Upgrade Fail - Label Lost"), UtilTextFormat.FormatNumber(durrPenalty));
		brokenBlock.SetActive(broken);
	}

	private void show(GameObject popup) {
		gameObject.SetActive(true);
		// Each panel's state is set by comparison, so one call can switch from one result to the
		// other without hiding first.
		popupUpgrade.SetActive(popup == popupUpgrade);
		popupFail.SetActive(popup == popupFail);
	}
}
