// Stands in for the app store's billing plug-in (Google Play in-app billing): no store is here, so every purchase
// answers unpaid and nothing is bought. Only test code sets Paid, to have a purchase answer paid with a receipt
// that no server can verify.
using System;

public static class BillingStore
{
	public static bool Paid;

	// callback(paid, signedData, signature)
	public static void Purchase(string skuID, Action<bool, string, string> callback)
	{
		if (!Paid)
		{
			callback(false, string.Empty, string.Empty);
			return;
		}
		callback(true, "{\"productId\":\"" + skuID + "\"}", string.Empty);
	}
}
