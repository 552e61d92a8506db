/*
 * Builds equipment requests for equipping, removing, fusing, selling and repairing items, each
 * filling a private payload and sending it through the shared ActionRequest instance. Equip,
 * repair and fuse also feed QuestChecker with Track and Filter calls and attach
 * QuestBase.GetTrackedQuests to the payload. Equip and repair apply the quest check at once and
 * queue with addAction. Fusing instead parks the caller's callback in the static OnComplete and
 * sends through requestSideData to OnFuseEquipmentCompleted, which applies or resets the quest
 * check depending on the reply before forwarding it.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

/* 
 * Equipment Request Handler
 */

public class EquipmentRequestHandler {

	private class UseEquipmentRequest : ActionRequest.QuestActData {
		public string itemid;
		public string uidx;
	}

	private class RemoveEquipmentRequest : ActionRequest.ActData {
		public string category;
	}

	private class SellEquipmentRequest : ActionRequest.ActData {
		/// <summary>
		/// Starts as an empty list so SellEquipments can Add without a null check; an empty input
		/// list sends an empty arrsell.
		/// </summary>
		public List<EquipmentMaterial> arrsell = new List<EquipmentMaterial>();
	}

	/// <summary>
	/// EquipmentMaterial and SkillCardMaterial are parts of a payload, not request types: one
	/// identifies an item by itemid and uidx, the other a card by cardid and uidx.
	/// </summary>
	private class EquipmentMaterial {
		public string itemid;
		public string uidx;
	}

	private class SkillCardMaterial {
		public string cardid;
		public string uidx;
	}

	private class FuseEquipmentRequest : ActionRequest.QuestActData {
		public string itemid;
		public string uidx;
		public SkillCardMaterial fusemain;
		public List<SkillCardMaterial> fusematerials = new List<SkillCardMaterial>();
	}

	/// <summary>
	/// Keeps only the latest FuseEquipment caller's callback.
	/// </summary>
	private static ActionRequest.RequestCallback OnComplete = null;

	public EquipmentRequestHandler() {}

	public static void Reset() {
		OnComplete = null;
	}

	/// <summary>
	/// category and grade are used only as quest filters; the payload itself carries just itemid
	/// and uidx.
	/// </summary>
	public static void UseEquipment(string itemID, string uidx, string category, int grade) {
		ActionRequest reqInstance = ActionRequest.GetInstance();
		
		UseEquipmentRequest reqData = new UseEquipmentRequest();
		reqData.itemid = itemID;
		reqData.uidx= uidx;
		
		// do quest track for request
		QuestChecker.Track("equipment.useequipment");
		QuestChecker.Filter("item_id", itemID);
		QuestChecker.Filter("category", category);
		QuestChecker.Filter("grade", grade);
		reqData.trackquest = QuestBase.GetTrackedQuests();

		// trigger quest to passing signal when request success
		QuestChecker.Apply();
		
		reqInstance.addAction("equipment.useequipment", reqData);
	}

	public static void RemoveEquipment(string category) {
		ActionRequest reqInstance = ActionRequest.GetInstance();

		RemoveEquipmentRequest reqData = new RemoveEquipmentRequest();
		reqData.category = category;

		reqInstance.addAction("equipment.removeequipment", reqData);
	}

	public static void FuseEquipment(string itemID, string uidx, BaseUserSelf.UserCard fuseMain, List<BaseUserSelf.UserCard> fuseMaterials, int numUsedSlot, ActionRequest.RequestCallback callback) {
		ActionRequest reqInstance = ActionRequest.GetInstance();
		
		FuseEquipmentRequest reqData = new FuseEquipmentRequest();
		reqData.itemid = itemID;
		reqData.uidx = uidx;
		reqData.fusemain = new SkillCardMaterial();
		reqData.fusemain.cardid = fuseMain.itemID;
		reqData.fusemain.uidx = fuseMain.uidx;

		// Each material is appended and then written at index i. This lines up because
		// fusematerials starts empty, so two cards fill indexes 0 and 1 in input order.
		for (int i=0;i<fuseMaterials.Count;i++) {
			reqData.fusematerials.Add(new SkillCardMaterial());
			reqData.fusematerials[i].cardid = fuseMaterials[i].itemID;
			reqData.fusematerials[i].uidx = fuseMaterials[i].uidx;
		}

		// The category is derived from the item id and used only for the quest filter.
		string category = UtilGeneral.GetEquipmentCategory(itemID);

		// Do quest tracking for request
		QuestChecker.Track("equipment.fuseequipment");
		QuestChecker.Filter("category", category);
		reqData.trackquest = QuestBase.GetTrackedQuests();
		
		// set event to receive event to determine trigger feedback signal
		OnComplete = callback;
		reqInstance.requestSideData("equipment.fuseequipment", reqData, OnFuseEquipmentCompleted);
		
	}

	public static void SellEquipments(List<BaseUserSelf.UserEquipment> equipments) {
		ActionRequest reqInstance = ActionRequest.GetInstance();

		SellEquipmentRequest reqData = new SellEquipmentRequest();
		for (int i=0;i<equipments.Count;i++) {
			reqData.arrsell.Add(new EquipmentMaterial());
			reqData.arrsell[i].itemid = equipments[i].itemID;
			reqData.arrsell[i].uidx= equipments[i].uidx;
		}
		reqInstance.addAction("equipment.sellequipments", reqData);
	}

	/// <summary>
	/// Reuses the UseEquipmentRequest payload (itemid, uidx) under a different action name;
	/// repairAmount feeds only the durability quest filter.
	/// </summary>
	public static void RepairEquipment(string itemID, string uidx, string category, int repairAmount) {
		ActionRequest reqInstance = ActionRequest.GetInstance();

		UseEquipmentRequest reqData = new UseEquipmentRequest();
		reqData.itemid = itemID;
		reqData.uidx= uidx;

		// do quest track for request
		QuestChecker.Track("equipment.repairequipment");
		QuestChecker.Filter("category", category);
		QuestChecker.Filter("durability", repairAmount);
		reqData.trackquest = QuestBase.GetTrackedQuests();

		// trigger quest to passing signal when request success
		QuestChecker.Apply();

		reqInstance.addAction("equipment.repairequipment", reqData);
	}

	/// <summary>
	/// On success, reads equipdata.num_usedslot from the reply; a value of 3 becomes the filter
	/// target_slot = 3, and the quest check is then applied. On failure, QuestChecker.Reset is
	/// called instead. The stored callback runs in both cases.
	/// </summary>
	private static void OnFuseEquipmentCompleted(string type, JObject result) {
		bool Success = (bool)result["success"];
		if (Success) {
			// get quest data for current session, in case need to receive signal trigger feedback
			int targetslot = (int)result["equipdata"]["num_usedslot"];

			QuestChecker.Filter("target_slot", targetslot);
			QuestChecker.Apply();
		} else {
			// request is failed
			QuestChecker.Reset();
		}

		// then perform callback event
		OnComplete(type, result);
	}
}
