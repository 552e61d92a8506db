/*
 * Adds tier and price symbol strings to a premium product detail; only tier is set to empty, so
 * priceSymbol starts null.
 */
using UnityEngine;

public class IOSProductDetail : PremiumProductDetail
{
	public string tier;

	public string priceSymbol;

	public IOSProductDetail()
	{
		this.tier = string.Empty;
	}
}
