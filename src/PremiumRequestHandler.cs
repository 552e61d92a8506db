/*
 * Sends premium actions through the shared ActionRequest instance: energy and condition refills,
 * shop equipment purchases, Android and iOS purchase logging, and sports lab use. Shop purchases
 * and sports lab use feed QuestChecker filters and attach the tracked quests to their payloads.
 * Buying shop equipment keeps the caller's callback in the static OnComplete and routes the reply
 * through OnBuyShopEquipmentsCompleted, which adds a cash filter from the reply before applying
 * the quest check and forwarding the result.
 */
using Newtonsoft.Json.Linq;

/*
 * Premium Request Handler
 */

public class PremiumRequestHandler {

	private class BuyShopEquipmentsRequest : ActionRequest.QuestActData {
		public string contentid;
		public string itemid;
	}

	private class AndroidPremiumRequest : ActionRequest.ActData {
		public string sku_id;
		public string phase;
		public string signature;
		public string signed_data;
	}

	private class IOSPremiumRequest : ActionRequest.ActData {
		public string receipt;
	}

	private class UseSportsLabRequest : ActionRequest.QuestActData {
		public string machine;
	}

	private static ActionRequest.RequestCallback OnComplete = null;

	public PremiumRequestHandler() {}

	public static void Reset() {
		OnComplete = null;
	}

	// premium.refillenergy
	public static void RefillEnergy() {
		ActionRequest reqInstance = ActionRequest.GetInstance();
		reqInstance.addAction("premium.refillenergy");
	}

	// premium.refillcondition
	public static void RefillCondition() {
		ActionRequest reqInstance = ActionRequest.GetInstance();
		reqInstance.addAction("premium.refillcondition");
	}

	/// <summary>
	/// itemID must resolve through getEquipmentById, because equipLvl is read from the result for
	/// the equiplevel filter.
	/// </summary>
	public static void BuyShopEquipments(string contentID, string itemID, int grade, ActionRequest.RequestCallback cback) {
		BuyShopEquipmentsRequest reqData = new BuyShopEquipmentsRequest();
		reqData.contentid = contentID;
		reqData.itemid = itemID;

		BaseSystemEquipment sysEquipment = SystemEquipment.GetInstance().getEquipmentById(itemID);
		string category = UtilGeneral.GetEquipmentCategory(itemID);
		
		// do quest track for request
		QuestChecker.Track("premium.buyshopequipments");
		QuestChecker.Filter("category", category);
		QuestChecker.Filter("grade", grade);
		QuestChecker.Filter("item_id", itemID);
		QuestChecker.Filter("equiplevel", sysEquipment.equipLvl);
		reqData.trackquest = QuestBase.GetTrackedQuests();

		// set event to receive event to determine trigger feedback signal
		OnComplete = cback;
		ActionRequest.GetInstance().requestData("premium.buyshopequipments", reqData, OnBuyShopEquipmentsCompleted);
	}

	/// <summary>
	/// The store's signed data and signature are copied into the payload unchanged.
	/// </summary>
	public static void LogAndroidPurchase(string sku_id, string phase, string signedData, string signature, ActionRequest.RequestCallback cback) {
		AndroidPremiumRequest reqdata = new AndroidPremiumRequest();
		reqdata.sku_id = sku_id;
		reqdata.phase = phase;
		reqdata.signature = signature;
		reqdata.signed_data = signedData;
		ActionRequest.GetInstance().requestData("premium.androidiap", reqdata, cback);
	}

	public static void LogIOSPurchase(string receipt, ActionRequest.RequestCallback cback) {
		IOSPremiumRequest reqdata = new IOSPremiumRequest();
		reqdata.receipt = receipt;
		ActionRequest.GetInstance().requestData("premium.iosiap", reqdata, cback);
	}

	public static void UseSportsLab(string machine, string category, bool isPremium, ActionRequest.RequestCallback callback) {
		UseSportsLabRequest reqData = new UseSportsLabRequest();
		reqData.machine = machine;
		
		// do quest track for request
		QuestChecker.Track("premium.usesportslab");
		QuestChecker.Filter("category", category);
		// The bool becomes a string filter: isPremium false gives premium = no, and true gives
		// premium = yes.
		QuestChecker.Filter("premium", isPremium==false ? "no" : "yes");
		reqData.trackquest = QuestBase.GetTrackedQuests();

		// trigger quest to passing signal when request success
		QuestChecker.Apply();

		ActionRequest reqInstance = ActionRequest.GetInstance();
		reqInstance.requestSideData("premium.usesportslab", reqData, callback);
	}

	/// <summary>
	/// With premium false and totalPrice 120, the filter is cash = 120; with premium true, it is
	/// cash = 0 whatever the price. The reply is then forwarded unchanged to OnComplete.
	/// </summary>
	private static void OnBuyShopEquipmentsCompleted(string type, JObject result) {
		bool isFreeCredit = (bool)result["premium"];

		int cashPrice = (int)result["totalPrice"];
		
		// Set event to determine trigger or close signal
		QuestChecker.Filter("cash", (!isFreeCredit==true ? cashPrice : 0));
		QuestChecker.Apply();

		// callback event
		OnComplete(type, result);
	}
}
