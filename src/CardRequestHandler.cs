/*
 * Builds card requests (use, sell, expand, unlock slot, add experience, evolve) and sends them
 * through ActionRequest. Fire-and-forget actions go through addAction. AddCardExp and DoEvolveCard
 * use requestSideData with a local completion handler, which finishes the quest check from the
 * server result and then calls the caller's callback. Both share the single static OnComplete
 * slot, which holds whichever callback was stored last.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class CardRequestHandler
{
	/// <summary>
	/// One card identity pair, used as an entry in sale lists and in experience or evolution
	/// material lists.
	/// </summary>
	private class SkillCardMaterial
	{
		public string cardid;
		public string uidx;
	}

	#region Use Card
	private class UseSkillCardRequest: ActionRequest.QuestActData
	{
		public string cardid;
		public string uidx;
	}
	/// <summary>
	/// level and rank are used only as quest filters; the request itself carries just cardid and
	/// uidx.
	/// </summary>
	public static void UseSkillCard(string cardID, string uidx, int level, int rank)
	{
		UseSkillCardRequest req = new UseSkillCardRequest();
		req.cardid = cardID;
		req.uidx = uidx;

		// check quest
		QuestChecker.Track("card.useskillcard");
		QuestChecker.Filter("item_id", cardID);
		QuestChecker.Filter("level", level);
		QuestChecker.Filter("rank", rank);
		req.trackquest = QuestBase.GetTrackedQuests();
		QuestChecker.Apply();

		// add action
		ActionRequest.GetInstance().addAction("card.useskillcard", req);
	}
	#endregion

	#region Sell Card
	private class SellCardRequest: ActionRequest.ActData
	{
		public List<SkillCardMaterial> arrsell	=	new List<SkillCardMaterial>();
	}
	public static void SellCards(List<BaseUserSelf.UserCard> cards)
	{
		SellCardRequest	r	=	new SellCardRequest();
		// Each entry is appended and then filled by index, so arrsell[i] always matches cards[i].
		// An empty list queues the action with an empty arrsell.
		for ( int i = 0; i < cards.Count; ++i  )
		{
			r.arrsell.Add( new SkillCardMaterial() );
			r.arrsell[i].cardid			=	cards[i].itemID;
			r.arrsell[i].uidx			=	cards[i].uidx;
		}
		ActionRequest.GetInstance().addAction("card.sellcards", r);		
	}
	#endregion Sell Card

	#region Expand Max Card Qty
	public static void ExpandMaxCardQty()
	{
		ActionRequest.GetInstance().addAction("card.expandmaxcardqty");
	}
	#endregion

	#region Slot Card Qty
	public static void UnlockCardSlot()
	{
		ActionRequest.GetInstance().addAction("card.unlockcardslot");
	}
	#endregion

	#region Add Card Exp
	private class AddCardExpRequest: ActionRequest.QuestActData
	{
		public string cardid;
		public string uidx;
		public List<SkillCardMaterial> materials	=	new List<SkillCardMaterial>();
	}

	/// <summary>
	/// Holds the callback of the pending AddCardExp or DoEvolveCard call until its completion
	/// handler runs.
	/// </summary>
	private static ActionRequest.RequestCallback OnComplete;
	public static void AddCardExp(string cardID, string uidx, List<BaseUserSelf.UserCard> materials, ActionRequest.RequestCallback callback)
	{
		AddCardExpRequest	r				=	new AddCardExpRequest();
		r.cardid			=	cardID;
		r.uidx				=	uidx;
		for ( int i = 0; i < materials.Count; ++i  )
		{
			r.materials.Add( new SkillCardMaterial() );
			r.materials[i].cardid			=	materials[i].itemID;
			r.materials[i].uidx				=	materials[i].uidx;
		}

		// check quest
		QuestChecker.Track("card.addcardexp");
		// No Filter or Apply runs here. The quest tracking state stays open until
		// OnAddCardExpCompleted filters on the server result and applies it.
		r.trackquest = QuestBase.GetTrackedQuests();

		OnComplete = callback;
		ActionRequest.GetInstance().requestSideData("card.addcardexp", r, OnAddCardExpCompleted);
	}

	private static void OnAddCardExpCompleted(string type, JObject result)
	{
		// The result must carry maxlevel and lvlup. For example, lvlup 2 gives is_lvlup "yes" and
		// lvlupcount 2, while lvlup 0 gives "no" and 0.
		bool isMaxLevel = (bool)result["maxlevel"];
		int lvlUp = (int)result["lvlup"];
		bool isLvlUp = lvlUp > 0;
		QuestChecker.Filter("to_maxlvl", isMaxLevel ? "yes" : "no");
		QuestChecker.Filter("is_lvlup", isLvlUp ? "yes" : "no");
		QuestChecker.Filter("lvlupcount", lvlUp);
		QuestChecker.Apply();

		// The caller's callback runs only after quest progress has been applied.
		OnComplete(type, result);
	}
	#endregion

	#region Do Evolve Card
	private class EvolveCardRequest: ActionRequest.QuestActData
	{
		public string cardid;
		public string uidx;
		public List<SkillCardMaterial> materials	=	new List<SkillCardMaterial>();
	}
	public static void DoEvolveCard(string cardID, string uidx, List<BaseUserSelf.UserCard> materials, ActionRequest.RequestCallback callback)
	{
		EvolveCardRequest	r				=	new EvolveCardRequest();
		r.cardid			=	cardID;
		r.uidx				=	uidx;
		for ( int i = 0; i < materials.Count; ++i  )
		{
			r.materials.Add( new SkillCardMaterial() );
			r.materials[i].cardid			=	materials[i].itemID;
			r.materials[i].uidx				=	materials[i].uidx;			
		}
		
		// check quest
		QuestChecker.Track("card.doevolvecard");
		QuestChecker.Filter("item_id", cardID);
		r.trackquest = QuestBase.GetTrackedQuests();
		
		OnComplete = callback;
		ActionRequest.GetInstance().requestSideData("card.doevolvecard", r, OnDoEvolveCardComplete);
	}

	private static void OnDoEvolveCardComplete(string type, JObject result)
	{
		bool success = (bool)result["success"];	
		if (success)
		{
			// The rank is read from the newcard object, which is accessed only when success is
			// true.
			int cardRank = (int)result["newcard"]["rank"];
			QuestChecker.Filter("get_rank", cardRank);
			QuestChecker.Apply();
		}
		else
		{
			// On failure the pending tracking is thrown away instead of applied.
			// QuestChecker.Reset rebuilds the state of both QuestBase and QuestRoutine.
			QuestChecker.Reset();
		}

		OnComplete(type, result);
	}
	#endregion

	/// <summary>
	/// Clears only the stored callback; quest tracking state is not touched.
	/// </summary>
	public static void Reset()
	{
		OnComplete = null;
	}
}
