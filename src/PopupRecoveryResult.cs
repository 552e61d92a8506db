/*
 * Shows the number-formatted count of points restored after a refill.
 */
using UnityEngine;

public class PopupRecoveryResult : MonoBehaviour
{
	public UILabel labelAmount;
	
	public void setInfo (int amount)
	{
		labelAmount.text = UtilTextFormat.FormatNumber(amount);
	}
	
}
