using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

// Root of the gift box screen: lists the gifts waiting for the player (kept fresh by GiftGetter), one Block Content
// Gift Box each, claims one when its block is clicked or all with the claim-all button, and takes what the server
// then holds for the player: the character's currencies, the goods and the gifts left, the new cards and equipment.
public class GiftBoxScreen : MonoBehaviour {

	public GeneralFooter footer;
	public UIGrid grid;
	public UIButton buttonClaimAll;

	void Start() {
		footer.hideAction();
		EventDelegate.Set(buttonClaimAll.onClick, claimAllGifts);
		refresh();
		GiftGetter.GetInstance().getGiftData(refresh, false);
	}

	public void refresh() {
		foreach (Transform child in grid.transform) {
			Destroy(child.gameObject);
		}
		List<BaseUserSelf.UserGift> gifts = UserSelf.GetInstance().gifts;
		foreach (BaseUserSelf.UserGift gift in gifts) {
			string giftID = gift.giftID;
			GameObject block = UtilGeneral.ShowPrefab(ConstPrefab.GIFT, grid.transform);
			block.GetComponentInChildren<UILabel>().text = gift.name;
			EventDelegate.Set(block.GetComponent<UIButton>().onClick, () => claimGift(giftID));
		}
		buttonClaimAll.isEnabled = gifts.Count > 0;
		grid.Reposition();
	}

	public void claimGift(string giftID) {
		ConsumableRequestHandler.ClaimSingleGift(giftID, onClaimed);
	}

	public void claimAllGifts() {
		ConsumableRequestHandler.ClaimAllGifts(onClaimed);
	}

	private void onClaimed(string type, JObject data) {
		UserSelf user = UserSelf.GetInstance();
		user.syncDataWithJSON("chardata", data["chardata"]);
		user.syncDataWithJSON("consumables", data["userconsumables"]);
		user.cards.AddRange(data["newcards"].ToObject<List<BaseUserSelf.UserCard>>());
		foreach (BaseUserSelf.UserEquipment equipment in data["newequipments"].ToObject<List<BaseUserSelf.UserEquipment>>()) {
			user.addEquipment(equipment);
		}
		refresh();
	}
}
