// Stands in for the game's server: the in-memory state (users, clubs, competitions, other players),
// started from the seed data in data/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public class Store
	{
		public readonly object Gate = new object();
		public JObject Sys, Tpl, World;
		public Dictionary<string, JObject> Users = new Dictionary<string, JObject>();
		public Dictionary<string, JObject> Clubs = new Dictionary<string, JObject>();
		public Dictionary<string, JObject> Others = new Dictionary<string, JObject>();
		public List<JObject> Comps = new List<JObject>();
		public Dictionary<string, JObject> Interviews = new Dictionary<string, JObject>();
		public Dictionary<string, string> MatchFiles = new Dictionary<string, string>();
		public Random Rng = new Random(7);
		public string DataDir;
		int userSeq;

		public static readonly string[] Positions = { "GK", "CB", "CB", "WB", "WB", "MF", "MF", "MW", "MW", "ST", "ST", "GK", "CB", "MF", "MW", "ST" };

		public JObject Conf { get { return (JObject)Sys["configgamepublic"]; } }

		// A stable hash (string.GetHashCode differs between runs).
		public static int Hash(string text)
		{
			int h = 17;
			foreach (char ch in text) h = unchecked(h * 31 + ch);
			return h & 0x7fffffff;
		}

		public static int Now() { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }

		public Store(string dir)
		{
			DataDir = dir;
			int now = Now();
			Sys = (JObject)Load("system.json", now);
			Tpl = JObject.Parse(File.ReadAllText(Path.Combine(dir, "newuser.json")));
			World = (JObject)Load("world.json", now);
			foreach (JObject club in (JArray)World["clubs"]) Clubs[(string)club["club_id"]] = club;
			foreach (JObject comp in (JArray)World["competitions"]) Comps.Add(Competition.Build(this, comp));
			var names = World["names"];
			int n = 0;
			foreach (JObject club in Clubs.Values)
			{
				string id = (string)club["club_id"];
				var members = new JArray();
				for (int i = 0; i < 16; i++, n++)
				{
					string pid = "NPC" + id.Substring(3) + i.ToString("00");
					var first = names["first"][(n * 7) % names["first"].Count()];
					var last = names["last"][(n * 11 + i) % names["last"].Count()];
					Others[pid] = MakeOther(pid, (string)first, (string)last, Positions[i], (int)club["level"], club, n);
					members.Add(pid);
				}
				club["members"] = members;
				club["lineup"] = new JArray(members);
				club["shirt_numbers"] = new JObject(members.Select((m, i) => new JProperty((string)m, i + 1)));
				club["suggestions"] = new JObject();
			}
		}

		JToken Load(string file, int now)
		{
			return Resolve(JToken.Parse(File.ReadAllText(Path.Combine(DataDir, file))), now);
		}

		// Seed times are written "@now", "@now+3600" or "@now-86400"; they become timestamps at load.
		public static JToken Resolve(JToken t, int now)
		{
			if (t is JObject o) { foreach (var p in o.Properties().ToList()) p.Value = Resolve(p.Value, now); return o; }
			if (t is JArray a) { for (int i = 0; i < a.Count; i++) a[i] = Resolve(a[i], now); return a; }
			if (t.Type == JTokenType.String && ((string)t).StartsWith("@now"))
			{
				string rest = ((string)t).Substring(4);
				return new JValue(now + (rest.Length == 0 ? 0 : int.Parse(rest)));
			}
			return t;
		}

		// A teammate or opponent of the seed: a character (BaseUser chardata shape) with a season history.
		JObject MakeOther(string id, string first, string last, string pos, int level, JObject club, int n)
		{
			var stats = new JObject();
			foreach (string st in (JArray)Conf["constStatTypes"]) stats[st] = 3 + level + (n * 5 + st[0] + st[2]) % 6;
			foreach (string st in (JArray)World["posstats"][pos]) stats[st] = (int)stats[st] + 4 + level;
			var ch = (JObject)World["othertemplate"].DeepClone();
			ch["user_id"] = id;
			ch["name_first"] = first;
			ch["name_last"] = last;
			ch["level"] = level;
			ch["reputation"] = 40 * level + n % 50;
			ch["avatar"] = new JObject { ["head"] = 1 + n % 4, ["skincolor"] = 1 + n % 3, ["hair"] = 1 + n % 5, ["haircolor"] = 1 + n % 4 };
			ch["base_stats"] = stats;
			ch["rec_pos"] = new JArray(pos);
			ch["training"]["train_expire"] = Now() + 365 * 86400;
			ch["club_details"] = new JObject { ["club_id"] = club["club_id"], ["type"] = club["type"], ["name"] = club["name"], ["comp_fullname"] = club["comp_fullname"], ["salary"] = 10 * level, ["joined"] = Now() - 30 * 86400, ["raised"] = 0, ["number"] = 0 };
			var rec = new JArray(9 + n % 4, pos == "ST" ? n % 6 : n % 2, n % 3, 0, n % 4, pos == "GK" ? n % 5 : 0, pos == "GK" ? 8 : 0, pos == "GK" ? 20 : 0, 5 + n % 9, n % 2, 60 + n % 20, 6.0 + (n % 15) / 10.0);
			ch["history"] = new JArray(new JObject { ["season_id"] = club["season_id"], ["club_id"] = club["club_id"], ["name"] = club["name"], ["records"] = rec });
			ch["trophies"] = new JArray();
			return ch;
		}

		// ---------------------------------------------------------------- lookups

		public JObject UserById(string id)
		{
			JObject u;
			return id != null && Users.TryGetValue(id, out u) ? u : null;
		}

		public JObject UserBy(Func<JObject, bool> match)
		{
			return Users.Values.FirstOrDefault(match);
		}

		// A member's character: a user's chardata or a seed player's.
		public JObject Person(string id)
		{
			JObject u = UserById(id);
			if (u != null) return (JObject)u["chardata"];
			JObject o;
			return id != null && Others.TryGetValue(id, out o) ? o : null;
		}

		// A character as other screens read it (BaseUser through Newtonsoft or syncDataWithJSON "chardata"
		// and "achievements").
		public JObject Public(string id)
		{
			JObject ch = Person(id);
			if (ch == null) return null;
			JObject pub = new JObject();
			foreach (string k in new[] { "user_id", "name_first", "name_last", "regen_energy", "regen_cond", "energy", "condition", "generation", "level", "reputation", "spirit", "avatar", "base_stats", "card_slots", "equipments", "rec_pos", "challenge", "club_details", "comp_cards", "injury", "training" })
				pub[k] = ch[k]?.DeepClone();
			pub["equipEquipments"] = ch["equipments"]?.DeepClone();
			JObject u = UserById(id);
			JToken ach = u != null ? u["achievements"] : ch;
			pub["history"] = ach["history"]?.DeepClone() ?? new JArray();
			pub["trophies"] = ach["trophies"]?.DeepClone() ?? new JArray();
			return pub;
		}

		public string Name(string id)
		{
			JObject ch = Person(id);
			return ch == null ? string.Empty : (string)ch["name_first"] + " " + (string)ch["name_last"];
		}

		public JObject SysById(string table, string key, string id)
		{
			return ((JArray)Sys[table]).OfType<JObject>().FirstOrDefault(o => (string)o[key] == id);
		}

		public JObject Club(string id)
		{
			JObject c;
			return id != null && Clubs.TryGetValue(id, out c) ? c : null;
		}

		// ---------------------------------------------------------------- users

		public JObject NewUser(string guid, JToken device)
		{
			int now = Now();
			var u = (JObject)Resolve(Tpl.DeepClone(), now);
			string id = "USR" + (100001 + userSeq++);
			u["account"] = new JObject
			{
				["user_id"] = id, ["guid"] = guid, ["created"] = now, ["device"] = device?.DeepClone(),
				["intro_phase"] = u["intro_phase"], ["sesskey"] = string.Empty, ["transfer_code"] = null, ["auth_id"] = null,
				["randseed"] = Rng.Next(1, int.MaxValue), ["randcount"] = 0, ["loginday"] = -1, ["acts"] = new JArray()
			};
			u.Remove("intro_phase");
			JObject ch = (JObject)u["chardata"];
			ch["user_id"] = id;
			ch["regen_energy"] = now;
			ch["regen_cond"] = now;
			ch["last_regen"] = now;
			Users[id] = u;
			var c = new Ctx { S = this, U = u, Type = "login", D = new JObject(), Now = now };
			foreach (JToken card in (JArray)u["start"]["cards"]) Items.NewCard(c, Actions.Id(card), (int)card["level"]);
			foreach (JToken eq in (JArray)u["start"]["equipments"])
			{
				JObject item = Items.NewEquipment(c, Actions.Id(eq), (int)eq["grade"]);
				if ((bool)eq["equip"]) Items.Equip(c, item);
			}
			u.Remove("start");
			ch["rec_pos"] = Items.RecPos(this, ch);
			return u;
		}

		// Time passing for a user: energy and condition regenerate as the client's checkEnergyCondRegen counts.
		public void Tick(JObject user, int now)
		{
			JObject ch = (JObject)user["chardata"];
			Regen(ch, (JObject)Conf["confEnergy"], "energy", "regen_energy", now);
			Regen(ch, (JObject)Conf["confCondition"], "condition", "regen_cond", now);
			Match.PayEnded(this, user, now);
		}

		static void Regen(JObject ch, JObject conf, string value, string stamp, int now)
		{
			int max = (int)conf["max"];
			if ((int)ch[value] >= max) return;
			int gains = (now - (int)ch[stamp]) / Math.Max(1, (int)conf["regen_time"]);
			if (gains <= 0) return;
			ch[value] = Math.Min(max, (int)ch[value] + gains * (int)conf["regen_inc"]);
			ch[stamp] = (int)ch[value] >= max ? now : (int)ch[stamp] + gains * (int)conf["regen_time"];
		}

		public string NewSessKey()
		{
			return Guid.NewGuid().ToString("N");
		}
	}
}
