/*
 * Extends the premium product detail with a currency code string that starts empty.
 */
using UnityEngine;

public class AndroidProductDetail : PremiumProductDetail
{
	public string priceCurrencyCodeText;

	public AndroidProductDetail()
	{
		this.priceCurrencyCodeText = string.Empty;
	}
}
