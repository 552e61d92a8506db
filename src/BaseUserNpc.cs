/*
 * Fills an NPC's fields from a JSON record. Only the "chardata" collection is read: it copies the
 * scalar fields, avatar, stats and skills, then rebuilds the equipment map from the "visual"
 * object. Any other collection name leaves the object unchanged.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;


public class BaseUserNpc : BaseUser
{
	public List<BaseSystemEquipment.SkillData> skills;

	public BaseUserNpc()
	{
	}

	public override void syncDataWithJSON(string collection, JToken data)
	{
		string key = collection;
		if (key != null)
		{
			switch (key)
			{
				case "chardata":
					this.condition = (int)data["condition"];
					this.generation = (int)data["generation"];
					this.level = (int)data["level"];
					this.avatar = data["avatar"].ToObject<BaseUser.UserAvatar>();
					this.baseStats = data["base_stats"].ToObject<BaseStats>();
					this.userID = (string)data["npc_id"];
					this.nameFirst = (string)data["name"];
					this.skills = data["skills"].ToObject<List<BaseSystemEquipment.SkillData>>();
					Dictionary<string, string> visual = data["visual"].ToObject<Dictionary<string, string>>();
					// A fresh dictionary replaces the previous equipment, so repeated syncs don't
					// pile up old slots.
					this.equipEquipments = new Dictionary<string, BaseUser.UserEquipEquipment>();
					foreach (KeyValuePair<string, string> keyValuePair in visual)
					{
						// An empty or null item keeps the slot with a null entry, e.g. {"head":
						// ""} gives head mapped to null.
						if (string.IsNullOrEmpty(keyValuePair.Value))
						{
							this.equipEquipments.Add(keyValuePair.Key, null);
						}
						else
						{
							BaseUser.UserEquipEquipment userEquipEquipment = new BaseUser.UserEquipEquipment();
							userEquipEquipment.itemID = keyValuePair.Value;
							// Only the item ID comes from the visual data, so stats start empty.
							userEquipEquipment.totalStats = new BaseStats();
							this.equipEquipments.Add(keyValuePair.Key, userEquipEquipment);
						}
					}
					break;
			}
		}
	}
}
