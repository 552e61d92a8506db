using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

// Root of the sports lab (lottery) screen: one button per lab machine of the system data, a go on a machine for its
// cost (gold, or a token) once the player is seen to hold it, and the item it gives (a card, a piece of equipment
// or a good, by the machine's category) shown and added to the player's data as the server holds it.
public class LotteryScreen : MonoBehaviour {

	public GeneralFooter footer;
	public List<UIButton> machineButtons;
	public UILabel resultLabel;

	private BaseSystemLottery selectedMachine;

	void Start() {
		footer.hideAction();
		List<BaseSystemLottery> machines = SystemLottery.GetInstance().getAllSystemLottery();
		for (int i = 0; i < machineButtons.Count; i++) {
			machineButtons[i].gameObject.SetActive(i < machines.Count);
			if (i >= machines.Count) {
				continue;
			}
			BaseSystemLottery machine = machines[i];
			machineButtons[i].GetComponentInChildren<UILabel>().text = machine.name;
			EventDelegate.Set(machineButtons[i].onClick, () => useMachine(machine));
		}
	}

	public void useMachine(BaseSystemLottery machine) {
		UserSelf user = UserSelf.GetInstance();
		bool isPremium = machine.costType == BaseSystemLottery.COST_TYPE_GOLD;
		int owned = isPremium ? user.gold : user.getTokenAmount(machine.costID);
		if (owned < machine.costQty) {
			GeneralPopupCostNotEnough popup = UtilGeneral.ShowPrefab(ConstPrefab.COST_NOT_ENOUGH).GetComponent<GeneralPopupCostNotEnough>();
			if (isPremium) {
				popup.setDataGeneral(GeneralPopupCostNotEnough.CostType.Gold, machine.costQty, owned);
			} else {
				popup.setDataToken(machine.costQty, owned, machine.costID);
			}
			return;
		}
		selectedMachine = machine;
		PremiumRequestHandler.UseSportsLab(machine.machine, machine.category, isPremium, onLabUsed);
	}

	private void onLabUsed(string type, JObject data) {
		UserSelf user = UserSelf.GetInstance();
		List<BaseUserSelf.UserCard> newCards = data["newcards"].ToObject<List<BaseUserSelf.UserCard>>();
		List<BaseUserSelf.UserEquipment> newEquipments = data["newequipments"].ToObject<List<BaseUserSelf.UserEquipment>>();
		user.gold = (int)data["currgold"];
		user.syncDataWithJSON("consumables", data["userconsumables"]);
		user.cards.AddRange(newCards);
		foreach (BaseUserSelf.UserEquipment equipment in newEquipments) {
			user.addEquipment(equipment);
		}

		switch (selectedMachine.category) {
			case ConstLotteryMachine.CAT_CARD:
				resultLabel.text = newCards[0].name;
				break;
			case ConstLotteryMachine.CAT_EQUIP:
				resultLabel.text = newEquipments[0].name;
				break;
			case ConstLotteryMachine.CAT_CONS:
				BaseReward reward = data["rewards"].ToObject<BaseReward>();
				resultLabel.text = SystemConsumable.GetInstance().getConsumableById(reward.consumables[0].itemId).name;
				break;
		}
	}
}
