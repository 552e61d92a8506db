/*
 * Handles the player's gear on the client. Each action finds the item in the cached user state,
 * checks it, and updates that state before it sends the matching server request. It then returns a
 * JObject whose "error" field is "#0" on success or an error code otherwise. Methods that take an
 * item ID get the category by looking up the ID's fourth character in the config's category map.
 * The price, repair and fusion helpers only read config and item fields. The shared instance keeps
 * the config and user it read when it was built, until Destroy clears it.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class EquipmentAction
{
	/// <summary>
	/// Created lazily by GetInstance. Destroy sets it to null so the next call builds a new
	/// instance that reads config and user again.
	/// </summary>
	private static EquipmentAction Instance;
	
	private BaseSystemConfig	systemConfig;
	private UserSelf			user;
	
	public EquipmentAction()
	{
		systemConfig = SystemConfig.GetInstance().config;
		
		user = UserSelf.GetInstance();
	}
	
	public static readonly string[] CategoryList = new string[] { "head", "shirt", "shorts", "socks", "shoes", "acc" };
	
	public static readonly string[] ElementList = new string[] 
	{ 
		"courage",
		"passion", 
		"intelligent", 
		"spirit",
		"loyalty",
		"composure",
		"wickedness"
	};
	
	public static EquipmentAction GetInstance()
	{
		if(Instance == null)
		{
			Instance = new EquipmentAction();
		}
		
		return Instance;
	}
	
	public static void Destroy()
	{
		Instance = null;
	}
	
	
	public JObject useEquipment(string itemID, string uidx)
	{
		JObject returnObject = new JObject();
		
		// The type code is the single character at index 3. An ID shorter than four characters
		// throws, and a code missing from equipCategories throws KeyNotFoundException.
		string typeID = itemID.Substring(3, 1);
		string category = systemConfig.equipCategories[typeID];
		
		BaseUserSelf.UserEquipment equipment = null;
		
		// check valid
		foreach (BaseUserSelf.UserEquipment e in user.equipments[category])
		{
			if(e.itemID == itemID && e.uidx == uidx)
			{
				equipment = e;
				break;
			}
		}
		
		// An item that isn't owned and an item whose level is too high give the same "#1002", so a
		// caller can't tell the two apart.
		if(equipment == null)
		{
			returnObject["error"] = "#1002";
			return returnObject;
		}
		
		if(user.level < equipment.equipLvl)
		{
			returnObject["error"] = "#1002";
			return returnObject;
		}
		
		// temp change
		BaseUser.UserEquipEquipment changeItem = new BaseUser.UserEquipEquipment();;
		changeItem.itemID = itemID;
		changeItem.uidx = uidx;
		changeItem.grade = equipment.grade;
		changeItem.numUsedSlot = equipment.numUsedSlot;
		changeItem.totalStats = equipment.totalStats;
		changeItem.skill = equipment.skill;
		user.equipEquipments[category] = changeItem;
		
		// recPos is recomputed after every change to equipped items, in both use and remove.
		user.recPos = user.getRecPos();
		
		// request
		EquipmentRequestHandler.UseEquipment(itemID, uidx, category, equipment.grade);
		
		returnObject["error"] = "#0";
		return returnObject;
		
	}
	
	public JObject removeEquipment(string category)
	{
		JObject returnObject = new JObject();
		
		// Only a missing category key is rejected. A slot that is already null passes, is set to
		// null again and still sends the request.
		if(!user.equipEquipments.ContainsKey(category))
		{
			returnObject["error"] = "#1002";
			return returnObject;
		}
		
		user.equipEquipments[category] = null;
		
		user.recPos = user.getRecPos();
		
		EquipmentRequestHandler.RemoveEquipment(category);
		
		returnObject["error"] = "#0";
		return returnObject;
		
	}
	
	public JObject sellEquipments(List<BaseUserSelf.UserEquipment> equipments)
	{
		JObject returnObject = new JObject();
		
		if(equipments == null || equipments.Count == 0)
		{
			returnObject["error"] = "#1001";
			return returnObject;
		}
		
		int totalPrice = 0;
		
		// check every item is owned before taking any
		foreach (BaseUserSelf.UserEquipment eq in equipments)
		{
			if(user.getEquipment(eq.itemID, eq.uidx) == null)
			{
				returnObject["error"] = "#1002";
				return returnObject;
			}
		}
		
		foreach (BaseUserSelf.UserEquipment eq in equipments)
		{
			// take the equipmnet
			BaseUserSelf.UserEquipment take = user.takeEquipment(eq.itemID, eq.uidx);
			
			if(take == null)
			{
				returnObject["error"] = "#1002";
				return returnObject;
			}
			
			// The price comes from the record returned by takeEquipment, not from the passed-in
			// item.
			totalPrice += take.sellPrice;
			
		}
		
		// add cash/gold/money
		user.modifyCash(totalPrice);
		
		// request
		EquipmentRequestHandler.SellEquipments(equipments);
		
		returnObject["error"] = "#0";
		return returnObject;
	}
	
	public JObject repairEquipment(string itemID, string uidx)
	{
		JObject returnObject = new JObject();
		
		string typeID = itemID.Substring(3, 1);
		string category = systemConfig.equipCategories[typeID];
		
		int costRepair = systemConfig.confEquipments.costRepair;
		
		BaseUserSelf.UserEquipment equipment = null;
		int damageDurr = 0;
		int repairCost = 0;
		
		// check valid
		foreach (BaseUserSelf.UserEquipment e in user.equipments[category])
		{
			if(e.itemID == itemID && e.uidx == uidx)
			{
				equipment = e;
				
				// The repair is always a full one. For example, maxDurr 100, durability 70 and
				// costRepair 5 give 30 × 5 = 150 gold. An undamaged item costs 0 and still sends a
				// request.
				damageDurr = equipment.maxDurr - equipment.durability;
				repairCost = damageDurr * costRepair;
				
				break;
			}
		}
		
		if(equipment == null || user.gold < repairCost)
		{
			returnObject["error"] = "#1002";
			return returnObject;
		}
		
		// The amount repaired is read before the next line resets durability, or it would be 0.
		int repairAmount = equipment.maxDurr - equipment
		                          .durability;
		equipment.durability = equipment.maxDurr;
		user.modifyGold(-repairCost);
		
		EquipmentRequestHandler.RepairEquipment(itemID, uidx, category, repairAmount);
		
		returnObject["error"] = "#0";
		return returnObject;
		
	}
	
	/// <summary>
	/// Wraps the item in a list so single and bulk prices share one summing path.
	/// </summary>
	public int getSellPrice(BaseUserSelf.UserEquipment equipment)
	{
		List<BaseUserSelf.UserEquipment> equipments = new List<BaseUserSelf.UserEquipment>();
		equipments.Add(equipment);
		
		return getSellPrice(equipments);
	}
	
	public int getSellPrice(List<BaseUserSelf.UserEquipment> equipments)
	{
		int total = 0;
		
		foreach (BaseUserSelf.UserEquipment eq in equipments)
		{
			total += eq.sellPrice;
		}
		
		return total;
	}
	
	public int getRepairCost(BaseUserSelf.UserEquipment equipment)
	{
		// Uses the same formula as repairEquipment, so this preview matches what a repair charges.
		int costRepair = systemConfig.confEquipments.costRepair;
		int damageDurr = equipment.maxDurr - equipment.durability;
			
		return damageDurr * costRepair;
	}
	
	public string getEquipmentCategory(string itemID)
	{
		string typeID = itemID.Substring(3, 1);
		return systemConfig.equipCategories[typeID];
	}
	
	/// <summary>
	/// Compares only uidx within the category. isEquipmentEquipped also compares the item ID.
	/// </summary>
	public bool isEquipmentEquippedFast(string itemID, string uidx)
	{
		string typeID = itemID.Substring(3, 1);
		string category = systemConfig.equipCategories[typeID];
		
		if(!user.equipEquipments.ContainsKey(category) || user.equipEquipments[category] == null)
		{
			return false;
		}
		
		if(user.equipEquipments[category].uidx == uidx)
		{
			return true;
		}
		
		return false;
	}
	
	public bool isEquipmentEquipped(string itemID, string uidx)
	{
		string typeID = itemID.Substring(3, 1);
		string category = systemConfig.equipCategories[typeID];
		
		
		if(!user.equipEquipments.ContainsKey(category) || user.equipEquipments[category] == null)
		{
			return false;
		}
		
		if(user.equipEquipments[category].itemID == itemID && 
			user.equipEquipments[category].uidx == uidx)
		{
			return true;
		}
		
		return false;
	}
	
	public int getFuseCost(int targetSlot, int equipLevel, int equipGrade)
	{
		Dictionary<string, int> fuseCostConfig = systemConfig.confEquipments.fuseCost;
		
		// For example, slot 2, grade 3, a "grade" factor of 10, level 20 and a "level" factor of 5
		// give 2×3×10 + 20×5 = 160. Both keys must be present in fuseCost.
		return targetSlot * equipGrade * fuseCostConfig["grade"] +
			equipLevel * fuseCostConfig["level"];
	}
	
	public int getFuseDurabilityLost(int targetSlot)
	{
		return targetSlot;
	}
	
	public float getMaterialChance(List<BaseUserSelf.UserCard> materials)
	{
		BaseSystemConfig.ConfigEquipments conf = systemConfig.confEquipments;
		
		float total = 0.0f;
		
		if(materials == null)
		{
			return total;
		}
		
		for (int i=0; i<materials.Count; i++)
		{
			BaseUserSelf.UserCard mat = materials[i];
			
			// Each material adds its rank chance plus the bonus of the first inclusive [min, max]
			// level range that holds its level. For example, 0.1 plus 0.05 from range [10, 20] at
			// level 15 gives 0.15. The total is not capped.
			float chance = (float)conf.fuseRankChance[mat.rank];
			
			
			foreach (List<double> lvlChance in conf.fuseLvlChance)
			{
				if(mat.level >= (int)lvlChance[0] && mat.level <= (int)lvlChance[1])
				{
					chance += (float)lvlChance[2];
					
					break;
				}
			}
			
			total += chance;
		}
		
		return total;
	}
	
	public float getFuseChance(BaseUserSelf.UserEquipment equipment, 
		List<BaseUserSelf.UserCard> materials)
	{
		BaseSystemConfig.ConfigEquipments conf = systemConfig.confEquipments;
		
		// Indexed by the slot that will be filled next, so an item with 2 used slots reads entry
		// 3. The sum with material chance is not clamped.
		float baseChance = (float)conf.fuseBaseChance[equipment.numUsedSlot + 1];
		
		return baseChance + getMaterialChance(materials);
	}

	/// <summary>
	/// Returns null for an element that has no entry in fuseElements, so callers must check for
	/// null.
	/// </summary>
	public List<string> getIncStat(string element)
	{
		BaseSystemConfig.ConfigEquipments conf = systemConfig.confEquipments;
		
		if(conf.fuseElements.ContainsKey(element))
		{
			return conf.fuseElements[element];
		}
		
		return null;
	}
	
}
