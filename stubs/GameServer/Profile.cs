// Stands in for the game's server: the profile.* actions (registration, training, the user's data,
// home hub data, regeneration, intro phase, account binding, transfer codes, leaderboards).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class Actions
	{
		static void RegisterProfile()
		{
			Table["profile.registername"] = c =>
			{
				string first = (c.Str("namefirst") ?? string.Empty).Trim(), last = (c.Str("namelast") ?? string.Empty).Trim();
				if (first.Length == 0 || last.Length == 0) throw new GameError("#1001");
				string uid = (string)c.U["account"]["user_id"];
				if (c.S.Users.Values.Any(u => (string)u["account"]["user_id"] != uid &&
					string.Equals((string)u["chardata"]["name_first"], first, StringComparison.OrdinalIgnoreCase) &&
					string.Equals((string)u["chardata"]["name_last"], last, StringComparison.OrdinalIgnoreCase)))
					throw new GameError("#6001");
				c.Char["name_first"] = first;
				c.Char["name_last"] = last;
				c.Char["name_shirt"] = last.ToUpperInvariant();
				return new JObject { ["name_first"] = first, ["name_last"] = last, ["name_shirt"] = c.Char["name_shirt"] };
			};

			Table["profile.createinitialavatarandpos"] = c =>
			{
				var avatar = new JObject { ["head"] = c.Int("head"), ["skincolor"] = c.Int("skincolor"), ["hair"] = c.Int("hair"), ["haircolor"] = c.Int("haircolor") };
				c.Char["avatar"] = avatar;
				string pos = c.Str("startpos");
				c.Char["extra_data"]["start_pos"] = pos;
				var got = new JArray();
				JToken eq = pos == null ? null : c.Conf["confIntroTutorial"]["reqistration_equipments"][pos];
				if (eq != null)
				{
					JObject item = Items.NewEquipment(c, Id(eq), Math.Max(1, (int?)eq["grade"] ?? 1));
					Items.Equip(c, item);
					got.Add(item);
				}
				return new JObject { ["avatar"] = avatar, ["start_pos"] = pos, ["newequipments"] = got, ["equipments"] = c.Char["equipments"] };
			};

			Table["profile.dotrainstats"] = c =>
			{
				var training = c.Conf["confActivity"]["training"];
				JToken kind = training["trainlist"][c.Str("trainingtype") ?? string.Empty];
				JToken load = training["workload"][c.Str("workload") ?? string.Empty];
				if (kind == null || load == null) throw new GameError("#1001");
				JObject ch = c.Char, t = (JObject)ch["training"];
				if ((int)t["train_expire"] < c.Now)
				{
					foreach (var p in ((JObject)ch["base_stats"]).Properties()) p.Value = 1;
					t["train_progress"] = 0;
				}
				if ((bool)kind["premium"]) Pay(c, "gold", (int)kind["cost"]);
				else ch["energy"] = Math.Max(0, (int)ch["energy"] - (int)kind["cost"]);
				ch["condition"] = Math.Max(0, (int)ch["condition"] - (int)load["cond"]);
				int limit = (int)training["limit_base"] + ((int)ch["generation"] - 1) + ((int)ch["level"] - 1) * (int)training["limit_lvlinc"];
				var stats = (JArray)kind["stat"];
				for (int i = 0; i < stats.Count; i++)
				{
					int inc = (int)kind["value"] + (int)load["stat"][Math.Min(i, load["stat"].Count() - 1)];
					string st = (string)stats[i];
					ch["base_stats"][st] = Math.Min(limit, (int)ch["base_stats"][st] + inc);
				}
				t["train_progress"] = (int)t["train_progress"] + 1;
				t["train_count"] = (int)t["train_count"] + 1;
				t["train_last"] = c.Now;
				t["train_expire"] = Math.Max((int)t["train_expire"], c.Now) + (int)load["extend"];
				var rand = c.D["randresults"] as JArray;
				if (rand != null) c.U["account"]["randcount"] = (int)c.U["account"]["randcount"] + rand.Count;
				ch["rec_pos"] = Items.RecPos(c.S, ch);
				return new JObject { ["training"] = t, ["base_stats"] = ch["base_stats"] };
			};

			Table["profile.getuserselfalldata"] = c =>
			{
				JObject ret = HomeData(c, c.D["arrexcludemail"] as JArray);
				foreach (string k in new[] { "chardata", "equipments", "consumables", "cards", "achievements", "quests", "contract" })
					ret[k] = c.U[k].DeepClone();
				return ret;
			};

			Table["profile.getuserhomehubdata"] = c =>
			{
				JObject ret = HomeData(c, c.D["arrexcludemail"] as JArray);
				ret["spiritreduce"] = c.Char["spirit_reduce"].DeepClone();
				if ((bool?)c.D["checksidejob"] == true)
				{
					JObject jobs = Quest.CompleteJobs(c);
					if (((JArray)jobs["jobResults"]).Count > 0) ret["sidejob"] = jobs;
					c.Type = "sidejobs.checkcompletedsidejobs";
					TrackQuests(c, c.D["sidejobtrackquest"] as JArray);
					c.Type = "profile.getuserhomehubdata";
				}
				if ((bool?)c.D["checkroutine"] == true)
				{
					JObject routine = Quest.ClaimRoutines(c);
					if (((JArray)routine["arrcompleted"]).Count > 0) ret["routine"] = routine;
				}
				return ret;
			};

			Table["profile.getusergifts"] = c => new JObject { ["gifts"] = c.U["consumables"]["gifts"].DeepClone() };

			Table["profile.getdatausers"] = c =>
			{
				var list = new JArray();
				foreach (JToken id in c.D["userids"] as JArray ?? new JArray())
				{
					JObject pub = c.S.Public((string)id);
					if (pub != null) list.Add(pub);
				}
				return new JObject { ["arrusersdata"] = list };
			};

			Table["profile.doregeneration"] = c =>
			{
				JObject ch = c.Char;
				var conf = c.Conf["confCharExp"];
				if ((int)ch["level"] < (int)conf["regen_lvl"]) throw new GameError("#1002");
				ch["generation"] = (int)ch["generation"] + 1;
				ch["level"] = 1;
				ch["experience"] = 0;
				ch["train_points"] = (int)ch["train_points"] + (int)conf["regen_tp"];
				foreach (var p in ((JObject)ch["base_stats"]).Properties()) p.Value = 1;
				ch["training"]["train_expire"] = 0;
				ch["training"]["train_progress"] = 0;
				foreach (var r in ((JObject)c.U["quests"]["routinequests"]).Properties().ToList())
					if ((int)r.Value["current"] == 0) r.Remove();
				JObject reward = Scale(c.S.World["regenrewards"], (int)ch["generation"] - 1);
				Give(c, reward);
				ch["rec_pos"] = Items.RecPos(c.S, ch);
				return new JObject { ["userchardata"] = ch.DeepClone(), ["userconsumables"] = c.U["consumables"].DeepClone(), ["regenrewards"] = reward };
			};

			Table["profile.updateintrophase"] = c =>
			{
				var phases = ((JArray)c.Conf["introPhases"]).Select(t => (string)t).ToList();
				string phase = c.Str("phase"), current = (string)c.U["account"]["intro_phase"];
				int idx = phases.IndexOf(phase);
				if (idx < 0) throw new GameError("#1001");
				if (string.IsNullOrEmpty(current) || idx > phases.IndexOf(current))
				{
					c.U["account"]["intro_phase"] = phase;
					if (idx == phases.Count - 1) Give(c, c.Conf["confIntroTutorial"]["completion_rewards"]);
				}
				return new JObject { ["intro_phase"] = c.U["account"]["intro_phase"] };
			};

			Table["profile.bindaccountfromoptions"] = c =>
			{
				string auth = c.Str("authid");
				if (string.IsNullOrEmpty(auth)) throw new GameError("#1001");
				string uid = (string)c.U["account"]["user_id"];
				JObject other = c.S.UserBy(u => (string)u["account"]["auth_id"] == auth && (string)u["account"]["user_id"] != uid);
				if (other != null)
					return new JObject { ["newbind"] = false, ["authid"] = auth, ["existchardata"] = c.S.Public((string)other["account"]["user_id"]) };
				c.U["account"]["auth_id"] = auth;
				c.U["account"]["device"] = c.D["device"]?.DeepClone();
				return new JObject { ["newbind"] = true, ["authid"] = auth };
			};

			Table["profile.loadexistingbindaccountfromoptions"] = c =>
			{
				string auth = c.Str("authid"), guid = c.Str("newguid");
				JObject other = string.IsNullOrEmpty(auth) ? null : c.S.UserBy(u => (string)u["account"]["auth_id"] == auth);
				if (other == null || string.IsNullOrEmpty(guid)) throw new GameError("#5001");
				other["account"]["guid"] = guid;
				other["account"]["device"] = c.D["device"]?.DeepClone();
				return new JObject { ["user_id"] = other["account"]["user_id"], ["guid"] = guid, ["authid"] = auth };
			};

			Table["profile.generatetransfercode"] = c =>
			{
				const string letters = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
				string code;
				do { code = new string(Enumerable.Range(0, 8).Select(_ => letters[c.S.Rng.Next(letters.Length)]).ToArray()); }
				while (c.S.UserBy(u => (string)u["account"]["transfer_code"] == code) != null);
				c.U["account"]["transfer_code"] = code;
				return new JObject { ["transfer_code"] = code };
			};

			Table["profile.getleaderboardrank"] = c =>
			{
				int type = c.Int("categorytype"), from = c.Int("startindex"), to = c.Int("endindex");
				var all = Ranking(c, type);
				return new JObject { ["categorytype"] = type, ["ranklist"] = new JArray(all.Where(r => (int)r["index"] >= from && (int)r["index"] <= to)) };
			};
		}

		// What HomeHubGetter.syncHomeBaseData reads: club, fixtures, competitions, interview, mails, gifts, leaderboards.
		static JObject HomeData(Ctx c, JArray excludeMails)
		{
			var ret = new JObject();
			JObject club = c.S.Club((string)c.Char["club_details"]["club_id"]);
			if (club != null)
			{
				ret["clubfixture"] = ClubRules.Fixtures(c.S, club, c.Now);
				ret["compfixture"] = new JObject { ["complist"] = new JArray(Competition.Of(c.S, (string)club["club_id"]).Select(x => Competition.View(c.S, x, c.Now, (string)club["club_id"]))) };
				JObject next = ClubRules.NextMatch(c.S, club, c.Now);
				ret["interviewdata"] = Competition.Interview(c.S, next == null ? null : (string)next["match_id"]);
				ret["clubdata"] = ClubRules.View(c.S, club, false, c.Now);
			}
			ret["mails"] = Social.Mails(c, excludeMails);
			ret["gifts"] = c.U["consumables"]["gifts"].DeepClone();
			ret["leaderboard"] = Leaderboards(c);
			return ret;
		}

		// Fame leaderboards: everyone, and the user's club. Each holds the top entries and the user's own.
		static JArray Leaderboards(Ctx c)
		{
			var boards = new JArray();
			string[] names = { "Leaderboard Global", "Leaderboard Club" };
			for (int type = 0; type < names.Length; type++)
			{
				List<JObject> all = Ranking(c, type);
				if (all.Count == 0) continue;
				string uid = (string)c.U["account"]["user_id"];
				int self = all.FindIndex(r => (string)r["user_id"] == uid);
				boards.Add(new JObject
				{
					["categorytype"] = type, ["categoryname"] = names[type], ["lastindex"] = all.Count - 1, ["selfindex"] = self,
					["ranklist"] = new JArray(all.Where(r => (int)r["index"] < 8 || (int)r["index"] == self))
				});
			}
			return boards;
		}

		static List<JObject> Ranking(Ctx c, int type)
		{
			IEnumerable<string> ids = c.S.Users.Keys.Concat(c.S.Others.Keys);
			if (type == 1)
			{
				JObject club = c.S.Club((string)c.Char["club_details"]["club_id"]);
				ids = club == null ? new string[0] : ((JArray)club["members"]).Select(t => (string)t);
			}
			var people = ids.Select(id => c.S.Person(id)).Where(p => p != null)
				.OrderByDescending(p => (int)p["reputation"]).ThenBy(p => (string)p["user_id"]).ToList();
			var list = new List<JObject>();
			for (int i = 0; i < people.Count; i++)
			{
				int rank = i > 0 && (int)people[i]["reputation"] == (int)people[i - 1]["reputation"] ? (int)list[i - 1]["rank"] : i + 1;
				list.Add(new JObject { ["index"] = i, ["rank"] = rank, ["name"] = (string)people[i]["name_first"] + " " + (string)people[i]["name_last"], ["fame"] = people[i]["reputation"], ["user_id"] = people[i]["user_id"] });
			}
			return list;
		}
	}
}
