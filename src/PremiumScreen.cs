using UnityEngine;
using Newtonsoft.Json.Linq;

// Root of the premiums screen: the gold products the store sells on this platform (the config's payment list), one
// Block Premiums each, bought through the store when its block is clicked. A paid purchase is logged with the
// server, which answers the gold the player then holds; an unpaid one sends nothing and gives nothing.
public class PremiumScreen : MonoBehaviour {

	public GeneralFooter footer;
	public UIGrid grid;

	void Start() {
		footer.hideAction();
		foreach (BaseSystemConfig.IAPProduct product in SystemConfig.GetInstance().config.confPayment[UtilTextFormat.GetPlatformString()]) {
			AndroidProductDetail detail = new AndroidProductDetail();
			detail.skuID = product.sku_id;
			GameObject block = UtilGeneral.ShowPrefab(ConstPrefab.PREMIUM_ITEM, grid.transform);
			block.GetComponentInChildren<UILabel>().text = product.sku_id;
			EventDelegate.Set(block.GetComponent<UIButton>().onClick, () => buyProduct(detail));
		}
		grid.Reposition();
	}

	public void buyProduct(AndroidProductDetail detail) {
		BillingStore.Purchase(detail.skuID, (paid, signedData, signature) => {
			if (paid) {
				PremiumRequestHandler.LogAndroidPurchase(detail.skuID, "purchase", signedData, signature, onPurchaseLogged);
			}
		});
	}

	private void onPurchaseLogged(string type, JObject data) {
		UserSelf.GetInstance().gold = (int)data["currgold"];
	}
}
