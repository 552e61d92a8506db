/*
 * Offers a gold-paid refill of the player's energy or condition up to its cap. ShowPopupRefill
 * prices the refill first and opens either this popup or a not-enough-gold popup; setActionType
 * then shows the matching details panel. The buy buttons call doRefillEnergy or doRefillCondition,
 * which recompute amount and cost at that moment, apply them locally, send the premium request,
 * notify the caller and swap to the result panel. Amount and cost always come from the same static
 * helpers, so the price shown and the price charged match as long as user data hasn't changed in
 * between.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopupRecovery : MonoBehaviour
{
	/// <summary>
	/// Callback run after a successful refill; when none is given, the footer is refreshed instead.
	/// </summary>
	public delegate void OnRefill();

	public enum RecoverType {REFILL_ENERGY, REFILL_CONDITION};

	public PopupDestroy popupDestroy;
	public PopupRecoveryDetails popupRecoverEnergy;
	public PopupRecoveryDetails popupRecoverCondition;
	public PopupRecoveryResult popupResultEnergy;
	public PopupRecoveryResult popupResultCondition;

	private BaseSystemConfig.ConfigEnergy confEnergy;
	private BaseSystemConfig.ConfigEnergy confCondition;

	private OnRefill onRefill;

	/// <summary>
	/// Gold is checked against the full refill cost before any popup opens, and equal gold counts
	/// as enough. A cost of 0 (already at cap) passes, and the details panel then shows its at-max
	/// state.
	/// </summary>
	public static void ShowPopupRefill(RecoverType _type, OnRefill _callback)
	{
		int gold = UserSelf.GetInstance().gold;
		int requiredGold = GetTotalCost(_type);
		if (gold >= requiredGold)
		{
			GameObject popup = UtilGeneral.ShowPrefab("00 Prefab/Popups/Popup Recovery");
			PopupRecovery instance = popup.GetComponent<PopupRecovery>();
			instance.setActionType(_type, _callback);
		}
		else
		{
			GameObject popup = UtilGeneral.ShowPrefab("00 Prefab/Popups/Popup Cost Not Enough");
			GeneralPopupCostNotEnough instance = popup.GetComponent<GeneralPopupCostNotEnough>();
			instance.setDataGeneral(GeneralPopupCostNotEnough.CostType.Gold, requiredGold, gold);
		}
	}

	/// <summary>
	/// Any type other than the two refills is priced at int.MaxValue, so the gold check in
	/// ShowPopupRefill fails and the not-enough popup is shown.
	/// </summary>
	private static int GetTotalCost(RecoverType _type)
	{
		int amount, cost;
		switch (_type)
		{
		case RecoverType.REFILL_ENERGY:
			amount = AmountRefillEnergy();
			cost = CostRefillEnergy(amount);
			break;
		case RecoverType.REFILL_CONDITION:
			amount = AmountRefillCondition();
			cost = CostRefillCondition(amount);
			break;
		default:
			cost = int.MaxValue;
			break;
		}
		return cost;
	}

	private static int AmountRefillEnergy ()
	{
		// Missing points up to the configured cap, clamped to 0 when energy is above it. Example:
		// max 100 and energy 70 give 30.
		int amount = SystemConfig.GetInstance().config.confEnergy.max - UserSelf.GetInstance().energy;
		if (amount < 0) {
			amount = 0;
		}
		return amount;
	}
	
	private static int AmountRefillCondition ()
	{
		int max = SystemConfig.GetInstance().config.confCondition.max;
		BaseUser.UserInjury injury = UserSelf.GetInstance().injury;
		// A state above -1 marks an active injury, and the injury type then supplies the cap in
		// place of the configured one.
		if (injury.state > -1) {
			max = UtilInjury.GetMaxCondition(injury.type);
		}
		int amount = max - UserSelf.GetInstance().condition;
		if (amount < 0) {
			amount = 0;
		}
		return amount;
	}
	
	private static int CostRefillEnergy (int amountRefill)
	{
		// Price is linear in the points refilled, and a negative product is clamped to 0. Example:
		// 30 points at costRefill 2 cost 60.
		int cost = amountRefill * SystemConfig.GetInstance().config.confEnergy.costRefill;
		if (cost < 0) {
			cost = 0;
		}
		return cost;
	}
	
	private static int CostRefillCondition (int amountRefill)
	{
		int cost = amountRefill * SystemConfig.GetInstance().config.confCondition.costRefill;
		if (cost < 0) {
			cost = 0;
		}
		return cost;
	}

	public void setActionType (RecoverType _type, OnRefill refillCallback)
	{
		onRefill = refillCallback;

		int amount, cost;
		bool forceDisable = false;

		// Result panels are hidden first so the popup always opens on a details panel.
		popupResultEnergy.gameObject.SetActive(false);
		popupResultCondition.gameObject.SetActive(false);

		switch (_type)
		{
		case RecoverType.REFILL_ENERGY:
			amount = AmountRefillEnergy();
			cost = CostRefillEnergy(amount);
			// forceDisable only disables the buy button; the panel still shows the amount and
			// cost.
			forceDisable = (UserSelf.GetInstance().gold < cost);
			popupRecoverCondition.gameObject.SetActive(false);
			popupRecoverEnergy.gameObject.SetActive(true);
			popupRecoverEnergy.setInfo(amount, cost, forceDisable);
			break;
		case RecoverType.REFILL_CONDITION:
			amount = AmountRefillCondition();
			cost = CostRefillCondition(amount);
			forceDisable = (UserSelf.GetInstance().gold < cost);
			popupRecoverEnergy.gameObject.SetActive(false);
			popupRecoverCondition.gameObject.SetActive(true);
			popupRecoverCondition.setInfo(amount, cost, forceDisable);
			break;
		}
	}

	public void doRefillEnergy ()
	{
		int amount = AmountRefillEnergy();
		int cost = CostRefillEnergy(amount);

		// Energy and gold change locally before the premium request is sent, so onRefillComplete
		// lets the caller redraw with the new values.
		UserSelf.GetInstance().modifyEnergy(amount);
		UserSelf.GetInstance().gold -= cost;

		PremiumRequestHandler.RefillEnergy();

		onRefillComplete();

		// Track the event
		string trackEventName = "Use Premium";
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		parameters.Add("feature", "refill_energy");
		UtilAnalytics.TrackCustomEvent(trackEventName, parameters);

		popupRecoverEnergy.gameObject.SetActive(false);
		popupResultEnergy.setInfo(amount);
		popupResultEnergy.gameObject.SetActive(true);
	}

	public void doRefillCondition ()
	{
		int amount = AmountRefillCondition();
		int cost = CostRefillCondition(amount);

		UserSelf.GetInstance().modifyCondition(amount);
		UserSelf.GetInstance().gold -= cost;

		PremiumRequestHandler.RefillCondition();
		
		onRefillComplete();

		// Track the event
		string trackEventName = "Use Premium";
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		parameters.Add("feature", "refill_condition");
		UtilAnalytics.TrackCustomEvent(trackEventName, parameters);
		
		popupRecoverCondition.gameObject.SetActive(false);
		popupResultCondition.setInfo(amount);
		popupResultCondition.gameObject.SetActive(true);
	}

	/// <summary>
	/// Invokes the caller's callback if one was set; otherwise finds a GeneralFooter in the scene
	/// and refreshes it, doing nothing if there is none.
	/// </summary>
	private void onRefillComplete()
	{
		if (onRefill != null)
		{
			onRefill.Invoke();
		}
		else
		{
			GeneralFooter footer = FindObjectOfType<GeneralFooter>();
			if (footer != null)
			{
				footer.updateFooter();
			}
		}
	}
}
