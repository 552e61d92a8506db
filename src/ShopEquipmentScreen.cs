using UnityEngine;
using Newtonsoft.Json.Linq;

// Root of the equipment shop screen: the shop's items of the system data, one Block Item Equip Large each with its
// price after any discount, bought with cash (gold for a premium item) when its button is clicked; without enough,
// the cost-not-enough popup comes up instead. The bought item and the currencies left come from the server.
public class ShopEquipmentScreen : MonoBehaviour {

	public GeneralFooter footer;
	public UIGrid grid;

	void Start() {
		footer.hideAction();
		foreach (BaseShopEquipmentsData.ItemData item in SystemShopEquipments.GetInstance().getSystemShopEquip().items) {
			EquipmentDetailLarge detail = UtilGeneral.ShowPrefab(ConstPrefab.BLOCK_EQUIP_LARGE, grid.transform).GetComponent<EquipmentDetailLarge>();
			detail.setEquipment(SystemEquipment.GetInstance().getEquipmentById(item.itemID), item.grade);
			detail.adjustEquipmentShop(item);
			detail.setAction(() => buyEquipment(detail));
		}
		grid.Reposition();
	}

	public void buyEquipment(EquipmentDetailLarge detail) {
		UserSelf user = UserSelf.GetInstance();
		int price = detail.getShopPrice();
		int owned = detail.isPremium() ? user.gold : user.cash;
		if (owned < price) {
			GeneralPopupCostNotEnough popup = UtilGeneral.ShowPrefab(ConstPrefab.COST_NOT_ENOUGH).GetComponent<GeneralPopupCostNotEnough>();
			popup.setDataGeneral(detail.isPremium() ? GeneralPopupCostNotEnough.CostType.Gold : GeneralPopupCostNotEnough.CostType.Cash, price, owned);
			return;
		}
		string contentID = SystemShopEquipments.GetInstance().getSystemShopEquip().contentID;
		PremiumRequestHandler.BuyShopEquipments(contentID, detail.shopItem.itemID, detail.shopItem.grade, onBought);
	}

	private void onBought(string type, JObject data) {
		UserSelf user = UserSelf.GetInstance();
		user.cash = (int)data["currcash"];
		user.gold = (int)data["currgold"];
		user.addEquipment(data["newequipment"].ToObject<BaseUserSelf.UserEquipment>());
	}
}
