/*
 * Consumable Request Handler
 */

public class ConsumableRequestHandler {

	/// <summary>
	/// The QuestActData base carries the trackquest list set in UseConsumable.
	/// </summary>
	private class UseConsumableRequest : ActionRequest.QuestActData {
		public string itemid;
	}

	private class ClaimSingleGiftRequest : ActionRequest.ActData {
		public string giftid;
	}
	
	public ConsumableRequestHandler() {}
	
	/// <summary>
	/// Filters quests by the item id, applies the quest check, then queues the action with
	/// addAction. Because addAction takes no callback, no reply reaches the caller.
	/// </summary>
	public static void UseConsumable(string itemID) {
		ActionRequest reqInstance = ActionRequest.GetInstance();

		UseConsumableRequest reqData = new UseConsumableRequest();
		reqData.itemid = itemID;

		// do quest track for request
		QuestChecker.Track("consumable.useconsumable");
		QuestChecker.Filter("item_id", itemID);
		reqData.trackquest = QuestBase.GetTrackedQuests();

		// trigger quest to passing signal when request success
		QuestChecker.Apply();

		reqInstance.addAction("consumable.useconsumable", reqData);
	}

	public static void ClaimSingleGift(string giftID, ActionRequest.RequestCallback callback) {
		ActionRequest reqInstance = ActionRequest.GetInstance();

		ClaimSingleGiftRequest reqData = new ClaimSingleGiftRequest();
		reqData.giftid = giftID;
		reqInstance.requestData("consumable.claimsinglegift", reqData, callback);
	}

	/// <summary>
	/// Sends a bare ActData, since claiming every gift needs no argument; the reply goes to the
	/// caller's callback.
	/// </summary>
	public static void ClaimAllGifts(ActionRequest.RequestCallback callback) {
		ActionRequest reqInstance = ActionRequest.GetInstance();
		reqInstance.requestData("consumable.claimallgifts", new ActionRequest.ActData(), callback);
	}
	
}
