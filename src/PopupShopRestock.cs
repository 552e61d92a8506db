/*
 * Announces an equipment shop restock: HandleCompletedRequirement shows the popup when the shop
 * feature is unlocked and the content ID counts as new, and HoldCheck stays set until hide or
 * gotoShop clears it.
 */
using UnityEngine;

public class PopupShopRestock : MonoBehaviour {
	public static bool HoldCheck;
	
	public static void Reset(){
		HoldCheck = false;
	}
	
	public static bool HandleCompletedRequirement(){
		UserSelf userSelf = UserSelf.GetInstance();
		UserPersistence userPersistence = UserPersistence.GetInstance();
		// Read before the HoldCheck test, so this lookup runs on every call.
		string newID = SystemShopEquipments.GetInstance().getSystemShopEquip().contentID;
		
		if(!HoldCheck && !userSelf.isFeatureLocked("shop_equipments") && userPersistence.other.isNewShopID(newID)){
			HoldCheck = true;
			ShowPopup();
			return true;
		}
		
		return false;
	}
	
	private static void ShowPopup(){
		UtilGeneral.ShowPrefab("00 Prefab/Popups/Popup Shop Restocked");
	}
	
	public void hide(){
		HoldCheck = false;
		
		this.gameObject.SetActive(false);
		Destroy(this.gameObject);
	}
	
	public void gotoShop(){
		HoldCheck = false;
		ChangeScene.Go("1301 Shop Equipment Screen");
	}
}
