// Stands in for the game's server: applies an action request batch (background actions in order,
// then the answered req_data) against the user's state, and holds the rules the action families share.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public delegate JObject Handler(Ctx c);

	public class Ctx
	{
		public Store S;
		public JObject U;
		public JObject D;
		public string Type;
		public int Now;
		public JObject Char { get { return (JObject)U["chardata"]; } }
		public JObject Conf { get { return S.Conf; } }
		public string Str(string key) { return (string)D[key]; }
		public int Int(string key) { return D[key] == null ? 0 : (int)D[key]; }
	}

	public static partial class Actions
	{
		public static readonly Dictionary<string, Handler> Table = new Dictionary<string, Handler>();

		static Actions()
		{
			RegisterProfile();
			Items.Register(Table);
			Quest.Register(Table);
			ClubRules.Register(Table);
			Social.Register(Table);
		}

		public static JObject Batch(Store s, string form)
		{
			JObject batch;
			try { batch = Server.DecodeBatch(form); }
			catch (Exception e) { return Failure(e, string.Empty); }
			JObject user = s.UserById((string)batch["user_id"]);
			if (user == null || (string)user["account"]["sesskey"] != (string)batch["sess_key"])
				return Server.Response("#2003", string.Empty, new JObject());

			int now = Store.Now();
			s.Tick(user, now);
			var done = (JArray)user["account"]["acts"];
			foreach (JToken signed in (JArray)batch["action"] ?? new JArray())
			{
				JObject act = null;
				try
				{
					act = Server.DecodeSigned((string)signed);
					string id = (string)act["act_id"];
					if (done.Any(t => (string)t == id)) continue;
					Run(s, user, act, now);
					done.Add(id);
					while (done.Count > 200) done.RemoveAt(0);
				}
				catch (Exception e) { return Failure(e, act == null ? string.Empty : (string)act["act_type"]); }
			}

			string req = (string)batch["req_data"];
			if (string.IsNullOrEmpty(req) || req == "none") return Server.Response("#0", string.Empty, new JObject());
			string type = string.Empty;
			try
			{
				JObject act = Server.DecodeSigned(req);
				type = (string)act["act_type"];
				return Server.Response("#0", type, Run(s, user, act, now));
			}
			catch (Exception e) { return Failure(e, type); }
		}

		// A rule's error code, or "#9000" for a request the server could not apply.
		public static JObject Failure(Exception e, string type)
		{
			if (!(e is GameError)) Console.Error.WriteLine(e);
			return Server.Response(e is GameError ? ((GameError)e).Code : "#9000", type, new JObject());
		}

		static JObject Run(Store s, JObject user, JObject act, int now)
		{
			var c = new Ctx { S = s, U = user, Type = (string)act["act_type"], D = act["act_data"] as JObject ?? new JObject(), Now = now };
			Handler h;
			if (!Table.TryGetValue(c.Type, out h)) throw new GameError("#9003");
			JObject ret = h(c) ?? new JObject();
			TrackQuests(c, c.D["trackquest"] as JArray);
			return ret;
		}

		// ---------------------------------------------------------------- shared rules

		// The spirit the config grants for this action, added to the character (clamped).
		public static int Spirit(Ctx c, string action)
		{
			var list = (JObject)c.Conf["confSpirit"]["incr_list"];
			int amount = list[action] == null ? 0 : (int)list[action];
			var conf = c.Conf["confSpirit"];
			c.Char["spirit"] = Math.Clamp((int)c.Char["spirit"] + amount, (int)conf["min"], (int)conf["max"]);
			return amount;
		}

		public static void Pay(Ctx c, string currency, int amount)
		{
			if (amount <= 0) return;
			if ((int)c.Char[currency] < amount) throw new GameError("#1002");
			c.Char[currency] = (int)c.Char[currency] - amount;
		}

		// Quest ids the client tracked for this action: each condition of the action's category moves one step.
		public static void TrackQuests(Ctx c, JArray ids)
		{
			if (ids == null || ids.Count == 0) return;
			string category = c.Type.Split('.')[1];
			foreach (JToken id in ids)
			{
				JObject active = Quest.Activate(c, (string)id);
				if (active == null) continue;
				JObject sys = c.S.SysById("quests", "quest_id", (string)id);
				var conds = (JArray)active["conditions"];
				for (int i = 0; i < conds.Count; i++)
				{
					if ((string)sys["conditions"][i]["category"] != category) continue;
					conds[i]["current"] = Math.Min((int)conds[i]["current"] + 1, (int)conds[i]["target"]);
				}
			}
		}

		public static void TrackRoutine(Ctx c, string questId)
		{
			JObject r = Quest.Routine(c, questId);
			if (r != null && (int)r["current"] < (int)r["target"]) r["current"] = (int)r["current"] + 1;
		}

		// Experience with level-ups as the client's BaseUserSelf.addExperience counts them.
		public static int AddExp(Ctx c, int amount)
		{
			JObject ch = c.Char, conf = (JObject)c.Conf["confCharExp"];
			int level = (int)ch["level"], maxLvl = (int)conf["max_lvl"];
			if (amount == 0 || level >= maxLvl) return 0;
			ch["experience"] = (int)ch["experience"] + amount;
			double mod = ExpMod(c, (int)ch["generation"]);
			for (int i = maxLvl; i > level; i--)
			{
				if ((int)ch["experience"] < (int)Math.Ceiling(mod * (int)conf["exp_base"][i])) continue;
				ch["level"] = i;
				ch["train_points"] = (int)ch["train_points"] + (i - level) * (int)conf["lvlup_tp"];
				return i - level;
			}
			return 0;
		}

		static double ExpMod(Ctx c, int generation)
		{
			var conf = c.Conf["confCharExp"];
			int limit = (int)conf["gen_dynamic_limit"];
			if (generation <= limit) return (double)conf["gen_expmod_dynamic"][generation];
			return (double)conf["gen_expmod_dynamic"][limit] + (generation - limit) * (double)conf["gen_expmod_static"];
		}

		public static void AddReputation(Ctx c, int amount)
		{
			JObject ch = c.Char;
			ch["reputation"] = Math.Max(0, (int)ch["reputation"] + amount);
			if (amount <= 0) return;
			var conf = c.Conf["confFameProgress"];
			for (int i = (int)conf["max_lvl"]; i > (int)ch["fame_level"]; i--)
			{
				if ((int)ch["reputation"] >= (int)conf["fame_target"][i]) { ch["fame_level"] = i; break; }
			}
		}

		// Gives a BaseReward: exp, fame, cash, gold, tokens, consumables, cards and equipment.
		// Returns the new card and equipment instances as {newcards, newequipments}.
		public static JObject Give(Ctx c, JToken reward)
		{
			var got = new JObject { ["newcards"] = new JArray(), ["newequipments"] = new JArray(), ["levelincr"] = 0 };
			if (reward == null || reward.Type != JTokenType.Object) return got;
			got["levelincr"] = AddExp(c, (int?)reward["exp"] ?? 0);
			AddReputation(c, (int?)reward["reputation"] ?? 0);
			c.Char["cash"] = (int)c.Char["cash"] + ((int?)reward["cash"] ?? 0);
			c.Char["gold"] = (int)c.Char["gold"] + ((int?)reward["gold"] ?? 0);
			foreach (JToken t in (JArray)reward["tokens"] ?? new JArray()) Items.AddGoods(c, "consumables", "tokens", Id(t), (int)t["amount"]);
			foreach (JToken t in (JArray)reward["consumables"] ?? new JArray()) Items.AddGoods(c, "consumables", "consumables", Id(t), (int)t["amount"]);
			foreach (JToken t in (JArray)reward["cards"] ?? new JArray())
				((JArray)got["newcards"]).Add(Items.NewCard(c, Id(t), Math.Max(1, (int?)t["level"] ?? 1)));
			foreach (JToken t in (JArray)reward["equipments"] ?? new JArray())
				((JArray)got["newequipments"]).Add(Items.NewEquipment(c, Id(t), Math.Max(1, (int?)t["grade"] ?? 1)));
			return got;
		}

		public static string Id(JToken t)
		{
			return (string)(t["item_id"] ?? t["itemId"] ?? t["itemID"]);
		}

		public static JObject Scale(JToken reward, double factor)
		{
			var r = (JObject)reward.DeepClone();
			foreach (string k in new[] { "exp", "cash", "gold", "reputation" })
				if (r[k] != null) r[k] = (int)Math.Round((int)r[k] * factor);
			return r;
		}
	}
}
