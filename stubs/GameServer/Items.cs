// Stands in for the game's server: the card.*, equipment.*, consumable.* and premium.* actions
// (skill cards, equipment, goods and gifts, the shop, sports lab and the in-app purchase check).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static class Items
	{
		public static string[] Stats = { "aer", "con", "drb", "han", "mar", "pas", "phy", "rfx", "sho", "spc", "spd", "tac" };

		public static string Category(Ctx c, string itemId)
		{
			JToken cat = itemId != null && itemId.Length > 3 ? c.Conf["equipCategories"][itemId.Substring(3, 1)] : null;
			if (cat == null) throw new GameError("#1002");
			return (string)cat;
		}

		// ---------------------------------------------------------------- goods

		public static void AddGoods(Ctx c, string section, string list, string itemId, int amount)
		{
			var items = (JArray)c.U[section][list];
			JObject have = items.OfType<JObject>().FirstOrDefault(o => (string)o["item_id"] == itemId);
			if (have == null)
			{
				if (amount <= 0) return;
				JObject sys = c.S.SysById(list, "item_id", itemId);
				if (sys == null) throw new GameError("#1002");
				items.Add(new JObject { ["item_id"] = itemId, ["name"] = sys["name"], ["qty"] = amount });
			}
			else if ((int)have["qty"] + amount > 0) have["qty"] = (int)have["qty"] + amount;
			else have.Remove();
		}

		// ---------------------------------------------------------------- cards

		public static JObject NewCard(Ctx c, string itemId, int level)
		{
			JObject sys = c.S.SysById("cards", "item_id", itemId);
			if (sys == null) throw new GameError("#1002");
			var cards = (JObject)c.U["cards"];
			cards["counter"] = (int)cards["counter"] + 1;
			var card = new JObject
			{
				["item_id"] = itemId, ["uidx"] = cards["counter"].ToString(), ["name"] = sys["name"], ["element"] = sys["element"],
				["seed"] = c.S.Rng.Next(1, 100000), ["rank"] = sys["rank"], ["level"] = level, ["experience"] = 0,
				["duration"] = sys["duration"], ["cooldown"] = sys["cooldown"], ["avail_time"] = 0, ["stat_points"] = 0,
				["playstyle"] = sys["playstyle"].DeepClone()
			};
			SetCardLevel(c, card, level);
			((JArray)cards["cards"]).Add(card);
			return card;
		}

		// A card's stats grow with its level by the config's mod_stats factor.
		static void SetCardLevel(Ctx c, JObject card, int level)
		{
			JObject sys = c.S.SysById("cards", "item_id", (string)card["item_id"]);
			var mod = (JArray)c.Conf["confSkillCards"]["mod_stats"];
			double factor = (double)mod[Math.Min(level, mod.Count - 1)];
			var stats = new JObject();
			double points = 0;
			foreach (string st in Stats)
			{
				int v = (int)Math.Round(((int?)sys["stats"][st] ?? 0) * factor);
				stats[st] = v;
				points += v;
			}
			card["level"] = level;
			card["total_stats"] = stats;
			card["stat_points"] = points;
		}

		public static JObject TakeCard(Ctx c, string itemId, string uidx)
		{
			var list = (JArray)c.U["cards"]["cards"];
			JObject card = list.OfType<JObject>().FirstOrDefault(o => (string)o["item_id"] == itemId && (string)o["uidx"] == uidx);
			if (card == null) throw new GameError("#1002");
			card.Remove();
			return card;
		}

		static JObject FindCard(Ctx c, string itemId, string uidx)
		{
			JObject card = ((JArray)c.U["cards"]["cards"]).OfType<JObject>().FirstOrDefault(o => (string)o["item_id"] == itemId && (string)o["uidx"] == uidx);
			if (card == null) throw new GameError("#1002");
			return card;
		}

		// ---------------------------------------------------------------- equipment

		public static JObject NewEquipment(Ctx c, string itemId, int grade)
		{
			JObject sys = c.S.SysById("equipments", "item_id", itemId);
			if (sys == null) throw new GameError("#1002");
			var mod = c.Conf["confEquipments"]["grade_mod"];
			int g = Math.Min(grade, mod["durability"].Count() - 1);
			int durability = (int)sys["durability"] + (grade > 1 ? (int)mod["durability"][g] : 0);
			int sell = (int)sys["sell_price"] + (grade > 1 ? (int)Math.Ceiling((double)mod["sell_price"][g] * (int)sys["sell_price"]) : 0);
			int slots = Math.Min((int)c.Conf["confEquipments"]["fuse_maxslot"], (int)sys["num_slots"] + (grade > 1 ? (int)mod["num_slots"][g] : 0));
			int level = Math.Max((int)c.Conf["confEquipments"]["min_equiplvl"], (int)sys["equip_lvl"] + (grade > 1 ? (int)mod["equip_lvl"][g] : 0));
			var eq = (JObject)c.U["equipments"];
			eq["counter"] = (int)eq["counter"] + 1;
			var item = new JObject
			{
				["item_id"] = itemId, ["uidx"] = eq["counter"].ToString(), ["name"] = sys["name"], ["durability"] = durability,
				["max_durr"] = durability, ["equip_lvl"] = level, ["grade"] = grade, ["num_slots"] = slots, ["num_usedslot"] = 0,
				["sell_price"] = sell, ["slot_details"] = new JArray(), ["total_stats"] = sys["stats"].DeepClone(), ["skill"] = sys["skill"].DeepClone()
			};
			string cat = (string)sys["category"];
			if (eq[cat] == null) eq[cat] = new JArray();
			((JArray)eq[cat]).Add(item);
			return item;
		}

		static JObject FindEquipment(Ctx c, string itemId, string uidx)
		{
			var list = c.U["equipments"][Category(c, itemId)] as JArray;
			JObject item = list?.OfType<JObject>().FirstOrDefault(o => (string)o["item_id"] == itemId && (string)o["uidx"] == uidx);
			if (item == null) throw new GameError("#1002");
			return item;
		}

		public static void Equip(Ctx c, JObject item)
		{
			c.Char["equipments"][Category(c, (string)item["item_id"])] = new JObject
			{
				["item_id"] = item["item_id"], ["uidx"] = item["uidx"], ["grade"] = item["grade"],
				["num_usedslot"] = item["num_usedslot"], ["total_stats"] = item["total_stats"].DeepClone(), ["skill"] = item["skill"].DeepClone()
			};
			c.Char["rec_pos"] = RecPos(c.S, c.Char);
		}

		// Drops an item from the inventory and from the equipped set when it is worn.
		static void Unequip(Ctx c, JObject item)
		{
			string cat = Category(c, (string)item["item_id"]);
			JToken worn = c.Char["equipments"][cat];
			if (worn != null && worn.Type == JTokenType.Object && (string)worn["uidx"] == (string)item["uidx"] && (string)worn["item_id"] == (string)item["item_id"])
				c.Char["equipments"][cat] = null;
			item.Remove();
			c.Char["rec_pos"] = RecPos(c.S, c.Char);
		}

		// ---------------------------------------------------------------- stats

		// BaseUser.getTotalStats(false): base stats (defaults once training expired), active cards, worn equipment.
		public static Dictionary<string, int> TotalStats(JObject ch, int now)
		{
			bool trained = (int)ch["training"]["train_expire"] >= now;
			var total = Stats.ToDictionary(s => s, s => trained ? (int)ch["base_stats"][s] : 1);
			foreach (JToken slot in (JArray)ch["card_slots"])
				if ((bool)slot["active"] && slot["details"].Type == JTokenType.Object)
					foreach (string s in Stats) total[s] += (int?)slot["details"]["eff_stats"][s] ?? 0;
			foreach (var p in ((JObject)ch["equipments"]).Properties())
				if (p.Value.Type == JTokenType.Object && p.Value["total_stats"] != null)
					foreach (string s in Stats) total[s] += (int?)p.Value["total_stats"][s] ?? 0;
			return total;
		}

		// BaseUser.getRecPos: the positions the character's stats suit best.
		public static JArray RecPos(Store store, JObject ch)
		{
			var st = TotalStats(ch, Store.Now());
			var mods = new List<KeyValuePair<string, int>>
			{
				new KeyValuePair<string, int>("GK", st["han"] + st["rfx"] + st["con"] + st["aer"]),
				new KeyValuePair<string, int>("CB", st["tac"] + st["mar"] + st["phy"] + st["aer"]),
				new KeyValuePair<string, int>("WB", st["spd"] + st["tac"] + st["mar"] + st["drb"]),
				new KeyValuePair<string, int>("MF", st["sho"] + st["pas"] + st["con"] + st["spc"]),
				new KeyValuePair<string, int>("MW", st["spd"] + st["pas"] + st["drb"] + st["con"]),
				new KeyValuePair<string, int>("ST", st["rfx"] + st["sho"] + st["phy"] + st["aer"])
			};
			if (mods.All(m => m.Value == mods[0].Value)) return new JArray("ANY");
			var sorted = mods.OrderByDescending(m => m.Value).ToList();
			var ret = new JArray(sorted[0].Key);
			if (sorted[1].Value >= (int)Math.Ceiling(0.75 * sorted[0].Value)) ret.Add(sorted[1].Key);
			return ret;
		}

		// ---------------------------------------------------------------- actions

		public static void Register(Dictionary<string, Handler> t)
		{
			t["card.useskillcard"] = c =>
			{
				JObject card = FindCard(c, c.Str("cardid"), c.Str("uidx"));
				card["avail_time"] = c.Now + (int)card["cooldown"] * 60;
				var slots = (JArray)c.Char["card_slots"];
				int avail = slots.Count(s => (bool)s["available"]), used = slots.Count(s => (bool)s["active"]);
				if (used > avail) throw new GameError("#1002");
				var slot = new JObject
				{
					["available"] = true, ["active"] = true,
					["details"] = new JObject
					{
						["item_id"] = card["item_id"], ["uidx"] = card["uidx"], ["name"] = card["name"], ["level"] = card["level"],
						["eff_stats"] = card["total_stats"].DeepClone(), ["playstyle"] = card["playstyle"].DeepClone(), ["active_time"] = c.Now + (int)card["duration"] * 60
					}
				};
				int index = used;
				if (used < avail) slots[used] = slot;
				else { slots.RemoveAt(0); slots.Insert(used - 1, slot); index = used - 1; }
				c.Char["rec_pos"] = RecPos(c.S, c.Char);
				Actions.Spirit(c, c.Type);
				return new JObject { ["slot"] = index, ["card_slots"] = slots.DeepClone() };
			};

			t["card.sellcards"] = c =>
			{
				var price = (JArray)c.Conf["confSkillCards"]["sell_price"];
				int total = 0;
				foreach (JToken m in c.D["arrsell"] as JArray ?? new JArray())
					total += (int)price[(int)TakeCard(c, (string)m["cardid"], (string)m["uidx"])["rank"]];
				c.Char["cash"] = (int)c.Char["cash"] + total;
				return new JObject { ["totalprice"] = total, ["currcash"] = c.Char["cash"] };
			};

			t["card.expandmaxcardqty"] = c =>
			{
				var conf = c.Conf["confSkillCards"];
				c.Char["max_cardqty"] = (int)c.Char["max_cardqty"] + (int)conf["maxqty_inc"];
				c.Char["gold"] = (int)c.Char["gold"] - (int)conf["cost_qtyinc"];
				return new JObject { ["max_cardqty"] = c.Char["max_cardqty"], ["currgold"] = c.Char["gold"] };
			};

			t["card.unlockcardslot"] = c =>
			{
				var conf = c.Conf["confSkillCards"];
				var slots = (JArray)c.Char["card_slots"];
				JToken locked = slots.FirstOrDefault(s => !(bool)s["available"]);
				if (locked == null) throw new GameError("#1002");
				int avail = slots.Count(s => (bool)s["available"]), pos = avail - (int)conf["starting_slots"];
				var costs = (JArray)conf["cost_unlockslot"];
				int cost = pos >= 0 && pos < costs.Count ? (int)costs[pos] : 0;
				locked["available"] = true;
				c.Char["gold"] = (int)c.Char["gold"] - cost;
				return new JObject { ["card_slots"] = slots.DeepClone(), ["currgold"] = c.Char["gold"] };
			};

			t["card.addcardexp"] = c =>
			{
				var conf = c.Conf["confSkillCards"];
				JObject card = FindCard(c, c.Str("cardid"), c.Str("uidx"));
				int exp = 0;
				foreach (JToken m in c.D["materials"] as JArray ?? new JArray())
				{
					JObject mat = TakeCard(c, (string)m["cardid"], (string)m["uidx"]);
					exp += (int)conf["addexp_rank"][(int)mat["rank"]] + (int)mat["level"] + (int)conf["addexp_level"];
				}
				int before = (int)card["level"], max = (int)conf["max_level"][(int)card["rank"]], level = before;
				var rate = (JArray)conf["exp_rate"];
				card["experience"] = (int)card["experience"] + exp;
				while (level < max && level + 1 < rate.Count && (int)card["experience"] >= (int)rate[level + 1]) level++;
				if (level == max) card["experience"] = Math.Min((int)card["experience"], (int)rate[Math.Min(max, rate.Count - 1)]);
				SetCardLevel(c, card, level);
				return new JObject
				{
					["maxlevel"] = level == max, ["lvlup"] = level - before, ["usercards"] = c.U["cards"].DeepClone(),
					["spiritincr"] = Actions.Spirit(c, c.Type)
				};
			};

			t["card.doevolvecard"] = c =>
			{
				var evolve = c.Conf["confSkillCards"]["evolve"];
				JObject card = FindCard(c, c.Str("cardid"), c.Str("uidx"));
				JObject sys = c.S.SysById("cards", "item_id", (string)card["item_id"]);
				string next = (string)sys["evolve"];
				int rank = (int)card["rank"];
				if (string.IsNullOrEmpty(next) || evolve["cost"].Count() <= rank + 1) throw new GameError("#1002");
				Actions.Pay(c, "cash", (int)evolve["cost"][rank + 1]);
				double chance = (double)evolve["base_percent"][rank + 1];
				foreach (JToken m in c.D["materials"] as JArray ?? new JArray())
				{
					JObject mat = TakeCard(c, (string)m["cardid"], (string)m["uidx"]);
					chance += (double)evolve["add_rank"][(int)mat["rank"]];
					JToken row = ((JArray)evolve["add_level"]).FirstOrDefault(r => (int)mat["level"] >= (int)r[0] && (int)mat["level"] <= (int)r[1]);
					if (row != null) chance += (double)row[2];
				}
				bool success = c.S.Rng.NextDouble() < chance;
				var ret = new JObject { ["success"] = success };
				if (success)
				{
					card.Remove();
					ret["newcard"] = NewCard(c, next, 1).DeepClone();
				}
				ret["usercards"] = c.U["cards"].DeepClone();
				ret["currcash"] = c.Char["cash"];
				ret["spiritincr"] = success ? Actions.Spirit(c, c.Type) : 0;
				return ret;
			};

			t["equipment.useequipment"] = c =>
			{
				JObject item = FindEquipment(c, c.Str("itemid"), c.Str("uidx"));
				if ((int)c.Char["level"] < (int)item["equip_lvl"]) throw new GameError("#1002");
				Equip(c, item);
				return new JObject { ["equipments"] = c.Char["equipments"].DeepClone() };
			};

			t["equipment.removeequipment"] = c =>
			{
				string cat = c.Str("category");
				if (cat == null || c.Char["equipments"][cat] == null) throw new GameError("#1002");
				c.Char["equipments"][cat] = null;
				c.Char["rec_pos"] = RecPos(c.S, c.Char);
				return new JObject { ["equipments"] = c.Char["equipments"].DeepClone() };
			};

			t["equipment.sellequipments"] = c =>
			{
				int total = 0;
				foreach (JToken m in c.D["arrsell"] as JArray ?? new JArray())
				{
					JObject item = FindEquipment(c, (string)m["itemid"], (string)m["uidx"]);
					total += (int)item["sell_price"];
					Unequip(c, item);
				}
				c.Char["cash"] = (int)c.Char["cash"] + total;
				return new JObject { ["totalprice"] = total, ["currcash"] = c.Char["cash"] };
			};

			t["equipment.repairequipment"] = c =>
			{
				JObject item = FindEquipment(c, c.Str("itemid"), c.Str("uidx"));
				Actions.Pay(c, "gold", ((int)item["max_durr"] - (int)item["durability"]) * (int)c.Conf["confEquipments"]["cost_repair"]);
				item["durability"] = item["max_durr"];
				return new JObject { ["equipdata"] = item.DeepClone(), ["currgold"] = c.Char["gold"] };
			};

			t["equipment.fuseequipment"] = c =>
			{
				var conf = c.Conf["confEquipments"];
				JObject item = FindEquipment(c, c.Str("itemid"), c.Str("uidx"));
				int target = (int)item["num_usedslot"] + 1;
				if (target > (int)item["num_slots"] || c.D["fusemain"] == null) throw new GameError("#1002");
				Actions.Pay(c, "cash", target * (int)item["grade"] * (int)conf["fuse_cost"]["grade"] + (int)item["equip_lvl"] * (int)conf["fuse_cost"]["level"]);
				JObject main = TakeCard(c, (string)c.D["fusemain"]["cardid"], (string)c.D["fusemain"]["uidx"]);
				double chance = (double)conf["fuse_basechance"][target];
				foreach (JToken m in c.D["fusematerials"] as JArray ?? new JArray())
				{
					JObject mat = TakeCard(c, (string)m["cardid"], (string)m["uidx"]);
					chance += (double)conf["fuse_rankchance"][(int)mat["rank"]];
					JToken row = ((JArray)conf["fuse_lvlchance"]).FirstOrDefault(r => (int)mat["level"] >= (int)r[0] && (int)mat["level"] <= (int)r[1]);
					if (row != null) chance += (double)row[2];
				}
				var elements = conf["fuse_elements"][(string)main["element"]] as JArray;
				string bonus = elements == null || elements.Count == 0 ? Stats[c.S.Rng.Next(Stats.Length)] : (string)elements[c.S.Rng.Next(elements.Count)];
				bool success = c.S.Rng.NextDouble() < chance, broken = false;
				int penalty = 0;
				if (success)
				{
					int inc = (int)conf["fuse_statinc"][Math.Min(target, conf["fuse_statinc"].Count() - 1)];
					item["num_usedslot"] = target;
					((JArray)item["slot_details"]).Add(new JObject { ["item_id"] = main["item_id"], ["rank"] = main["rank"], ["level"] = main["level"], ["stat"] = bonus, ["value"] = inc });
					item["total_stats"][bonus] = ((int?)item["total_stats"][bonus] ?? 0) + inc;
				}
				else
				{
					penalty = target;
					item["durability"] = Math.Max(0, (int)item["durability"] - penalty);
					broken = (int)item["durability"] <= 0;
				}
				JToken worn = c.Char["equipments"][Category(c, (string)item["item_id"])];
				if (broken) Unequip(c, item);
				else if (worn != null && worn.Type == JTokenType.Object && (string)worn["uidx"] == (string)item["uidx"]) Equip(c, item);
				return new JObject
				{
					["success"] = success, ["break"] = broken, ["bonusstat"] = success ? bonus : string.Empty, ["durrpenalty"] = penalty,
					["equipdata"] = item.DeepClone(), ["currcash"] = c.Char["cash"], ["usercards"] = c.U["cards"].DeepClone(),
					["spiritincr"] = Actions.Spirit(c, c.Type)
				};
			};

			t["consumable.useconsumable"] = c =>
			{
				string id = c.Str("itemid");
				JObject have = ((JArray)c.U["consumables"]["consumables"]).OfType<JObject>().FirstOrDefault(o => (string)o["item_id"] == id);
				if (have == null) throw new GameError("#1002");
				AddGoods(c, "consumables", "consumables", id, -1);
				JToken effect = c.S.SysById("consumables", "item_id", id)["effect"];
				if (effect["energy"] != null) Modify(c, "energy", "regen_energy", (int)effect["energy"], (int)c.Conf["confEnergy"]["max"]);
				if (effect["condition"] != null) Modify(c, "condition", "regen_cond", (int)effect["condition"], (int)c.Conf["confCondition"]["max"]);
				return new JObject(); // a background action: the client has applied it already and reads no answer
			};

			t["consumable.claimsinglegift"] = c =>
			{
				var gifts = (JArray)c.U["consumables"]["gifts"];
				JObject gift = gifts.OfType<JObject>().FirstOrDefault(g => (string)g["gift_id"] == c.Str("giftid"));
				if (gift == null) throw new GameError("#1002");
				return Claim(c, new List<JObject> { gift });
			};

			t["consumable.claimallgifts"] = c => Claim(c, ((JArray)c.U["consumables"]["gifts"]).OfType<JObject>().ToList());

			t["premium.refillenergy"] = c =>
			{
				var conf = c.Conf["confEnergy"];
				Actions.Pay(c, "gold", Math.Max(0, (int)conf["max"] - (int)c.Char["energy"]) * (int)conf["cost_refill"]);
				Modify(c, "energy", "regen_energy", (int)conf["max"], (int)conf["max"]);
				return new JObject { ["energy"] = c.Char["energy"], ["currgold"] = c.Char["gold"] };
			};

			t["premium.refillcondition"] = c =>
			{
				var conf = c.Conf["confCondition"];
				Actions.Pay(c, "gold", Math.Max(0, (int)conf["max"] - (int)c.Char["condition"]) * (int)conf["cost_refill"]);
				Modify(c, "condition", "regen_cond", (int)conf["max"], (int)conf["max"]);
				return new JObject { ["condition"] = c.Char["condition"], ["currgold"] = c.Char["gold"] };
			};

			t["premium.getshopequipmentsdata"] = c => (JObject)c.S.Sys["shopequipments"].DeepClone();

			t["premium.buyshopequipments"] = c =>
			{
				var shop = c.S.Sys["shopequipments"];
				string itemId = c.Str("itemid");
				JToken entry = (string)shop["contentData"]["content_id"] != c.Str("contentid") ? null :
					((JArray)shop["contentData"]["items"]).FirstOrDefault(i => (string)i["item_id"] == itemId);
				JObject sys = c.S.SysById("equipments", "item_id", itemId);
				if (entry == null || sys == null) throw new GameError("#1002");
				bool premium = (bool)sys["premium"];
				int discount = 0;
				foreach (JToken d in (JArray)shop["evtDiscounts"])
				{
					string type = (string)d["disc_type"];
					if ((int)d["time_start"] <= c.Now && (int)d["time_end"] >= c.Now &&
						(type == "all" || (type == "cash" && !premium) || (type == "gold" && premium) || (type == "specific" && (string)d["item_id"] == itemId)))
					{ discount = (int)d["disc_val"]; break; }
				}
				int total = ((int?)entry["grade"] ?? 1) * (int)sys["buy_price"];
				int price = (total * (100 - discount) + 99) / 100; // the client's UtilGeneral.GetDiscountedPrice rounds up
				Actions.Pay(c, premium ? "gold" : "cash", price);
				JObject item = NewEquipment(c, itemId, (int?)entry["grade"] ?? 1);
				return new JObject { ["premium"] = premium, ["totalPrice"] = price, ["newequipment"] = item.DeepClone(), ["currcash"] = c.Char["cash"], ["currgold"] = c.Char["gold"] };
			};

			t["premium.usesportslab"] = c =>
			{
				JObject machine = c.S.SysById("lottery", "machine", c.Str("machine"));
				if (machine == null) throw new GameError("#1002");
				if ((string)machine["cost_type"] == "token")
				{
					string token = (string)machine["cost_id"];
					JObject have = ((JArray)c.U["consumables"]["tokens"]).OfType<JObject>().FirstOrDefault(o => (string)o["item_id"] == token);
					if (have == null || (int)have["qty"] < (int)machine["cost_qty"]) throw new GameError("#1002");
					AddGoods(c, "consumables", "tokens", token, -(int)machine["cost_qty"]);
				}
				else Actions.Pay(c, "gold", (int)machine["cost_qty"]);
				// One item of the machine's category (ConstLotteryMachine): equipments, consumables or cards.
				var reward = new JObject();
				string category = (string)machine["category"];
				if (category == "equipments")
				{
					var pool = ((JArray)c.S.Sys["equipments"]).Where(e => !(bool)e["premium"]).ToList();
					reward["equipments"] = new JArray(new JObject { ["item_id"] = pool[c.S.Rng.Next(pool.Count)]["item_id"], ["grade"] = 1 });
				}
				else if (category == "consumables")
				{
					var pool = (JArray)c.S.Sys["consumables"];
					reward["consumables"] = new JArray(new JObject { ["item_id"] = pool[c.S.Rng.Next(pool.Count)]["item_id"], ["amount"] = 1 });
				}
				else
				{
					var pool = (JArray)c.S.Sys["cards"];
					reward["cards"] = new JArray(new JObject { ["item_id"] = pool[c.S.Rng.Next(pool.Count)]["item_id"], ["level"] = 1 });
				}
				JObject got = Actions.Give(c, reward);
				got.Remove("levelincr");
				got["rewards"] = reward;
				got["currgold"] = c.Char["gold"];
				got["userconsumables"] = c.U["consumables"].DeepClone();
				return got;
			};

			// No store is here to verify a receipt against, so no purchase is ever paid and nothing is granted.
			Handler unpaid = c => new JObject { ["currgold"] = c.Char["gold"] };
			t["premium.androidiap"] = unpaid;
			t["premium.iosiap"] = unpaid;
		}

		static void Modify(Ctx c, string value, string stamp, int amount, int max)
		{
			int before = (int)c.Char[value];
			c.Char[value] = Math.Clamp(before + amount, 0, max);
			if ((int)c.Char[value] >= max || before >= max) c.Char[stamp] = c.Now;
		}

		// Claimed gifts move into the inventory (goods, cards, equipment or currency).
		static JObject Claim(Ctx c, List<JObject> gifts)
		{
			var got = new JObject { ["newcards"] = new JArray(), ["newequipments"] = new JArray() };
			foreach (JObject gift in gifts)
			{
				string type = (string)gift["type"], id = (string)gift["item_id"];
				int amount = (int)gift["amount"];
				var reward = new JObject();
				switch (type)
				{
					case "cash": case "gold": case "exp": case "reputation": reward[type] = amount; break;
					case "consumable": reward["consumables"] = new JArray(new JObject { ["item_id"] = id, ["amount"] = amount }); break;
					case "token": reward["tokens"] = new JArray(new JObject { ["item_id"] = id, ["amount"] = amount }); break;
					case "card": reward["cards"] = new JArray(Enumerable.Range(0, Math.Max(1, amount)).Select(_ => new JObject { ["item_id"] = id, ["level"] = gift["level"] })); break;
					case "equipment": reward["equipments"] = new JArray(Enumerable.Range(0, Math.Max(1, amount)).Select(_ => new JObject { ["item_id"] = id, ["grade"] = gift["grade"] })); break;
					default: throw new GameError("#1002");
				}
				JObject one = Actions.Give(c, reward);
				foreach (JToken x in (JArray)one["newcards"]) ((JArray)got["newcards"]).Add(x);
				foreach (JToken x in (JArray)one["newequipments"]) ((JArray)got["newequipments"]).Add(x);
				gift.Remove();
			}
			got["chardata"] = c.Char.DeepClone();
			got["userconsumables"] = c.U["consumables"].DeepClone();
			return got;
		}
	}
}
