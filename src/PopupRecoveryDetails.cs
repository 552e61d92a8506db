/*
 * Fills the confirmation panel for one refill type with amount, cost and current gold, and decides
 * whether buying is allowed. A cost of 0 or less means nothing to refill: the button is disabled
 * and the at-max text is shown whatever forceDisable says. Otherwise forceDisable alone controls
 * the button, and an amount of 0 shows a blank label.
 */
using UnityEngine;

public class PopupRecoveryDetails : MonoBehaviour
{
	public GameObject icon;
	public GameObject labelQuestion;
	public UILabel labelInfo;
	public UILabel labelAmount;
	public UILabel labelCost;
	public UILabel labelCurrent;
	public UIButton btnBuy;
	
	public void setInfo (int amount, int cost, bool forceDisable)
	{
		labelAmount.text = amount > 0 ? UtilTextFormat.FormatNumber(amount) : string.Empty;
		labelCost.text = cost > 0 ? UtilTextFormat.FormatNumber(cost) : Localization.Get("0000 General - None");
		labelCurrent.text = UtilTextFormat.FormatNumber(UserSelf.GetInstance().gold);

		if (cost <= 0) {
			btnBuy.isEnabled = false;
			icon.SetActive(false);
			labelQuestion.SetActive(false);
			labelInfo.text = Localization.Get("0201 Popup Refill Condition - Info At Max");
		} else {
			btnBuy.isEnabled = !forceDisable;
			icon.SetActive(true);
			labelQuestion.SetActive(true);
			labelInfo.text = Localization.Get("0201 Popup Refill - Info Confirm");
		}
	}
}
