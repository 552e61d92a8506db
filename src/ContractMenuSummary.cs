using UnityEngine;

// The contract summary submenu: one text set per outcome (a transfer waiting for the season end,
// a salary raise accepted, rejected, failed in negotiation, not possible or not offered by an
// amateur club).
public class ContractMenuSummary : MonoBehaviour {

	public enum SCREEN_TYPE {
		TRANSFER,
		RAISE_SUCCESS,
		RAISE_REJECT,
		RAISE_FAILED,
		RAISE_INVALID,
		RAISE_AMATEUR
	}

	private static readonly string[] TypeKeys = { "Transfer", "Success", "Reject", "Failed", "Invalid", "Amateur" };

	public UILabel titleLabel;
	public UILabel contentLabel;
	public UILabel infoTitleLabel;
	public UILabel infoDescLabel;

	private SCREEN_TYPE screenType;

	void OnEnable() {
		refresh();
	}

	public void setType(SCREEN_TYPE type) {
		screenType = type;
		refresh();
	}

	public void refresh() {
		string key = TypeKeys[(int)screenType];
		titleLabel.text = Localization.Get("1401 Summary - Title " + key);
		contentLabel.text = Localization.Get("1401 Summary - Content " + key);
		infoTitleLabel.text = Localization.Get("1401 Summary - InfoTitle " + key);
		infoDescLabel.text = Localization.Get("1401 Summary - InfoDesc " + key);
	}
}
