using UnityEngine;

// Root of the goods screen: lists the consumables the player holds, one Block Item Consumables each with its
// quantity, and uses one when its block is clicked (GoodsAction applies the effect and tells the server).
public class GoodsScreen : MonoBehaviour {

	public GeneralFooter footer;
	public UIGrid grid;

	void Start() {
		footer.hideAction();
		refresh();
	}

	public void refresh() {
		foreach (Transform child in grid.transform) {
			Destroy(child.gameObject);
		}
		foreach (BaseUserSelf.UserConsumable item in UserSelf.GetInstance().consumables) {
			string itemID = item.itemID;
			GameObject block = UtilGeneral.ShowPrefab(ConstPrefab.BLOCK_GOODS, grid.transform);
			GoodsDetailMedium detail = block.GetComponent<GoodsDetailMedium>();
			detail.setGoods(SystemConsumable.GetInstance().getConsumableById(itemID));
			detail.setQuantity(UtilTextFormat.FormatNumber(item.qty));
			detail.refresh();
			EventDelegate.Set(block.GetComponent<UIButton>().onClick, () => useGoods(itemID));
		}
		grid.Reposition();
	}

	public void useGoods(string itemID) {
		GoodsAction.GetInstance().useConsumable(itemID);
		refresh();
	}
}
