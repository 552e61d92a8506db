// Stands in for the game's server: the quest.* and sidejobs.* actions (city quests, quest
// challenges, routine quests, side jobs).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static class Quest
	{
		static readonly string[] Spots = { "A", "B", "C", "D", "E", "F", "G" };

		static JObject City(Ctx c, string cityId)
		{
			var progress = (JObject)c.U["quests"]["progress"];
			if (progress[cityId] == null)
				progress[cityId] = new JObject { ["active"] = new JArray(), ["spots_data"] = new JObject(Spots.Select(s => new JProperty(s, new JObject { ["linear"] = null, ["side"] = null }))) };
			return (JObject)progress[cityId];
		}

		// The quest's entry among the current city's active quests, added (no progress) when missing.
		public static JObject Activate(Ctx c, string questId)
		{
			string cityId = (string)c.U["quests"]["curr_cityid"];
			JObject sys = c.S.SysById("quests", "quest_id", questId), city = c.S.SysById("questcities", "city_id", cityId);
			if (sys == null || city == null) return null;
			var active = (JArray)City(c, cityId)["active"];
			JObject have = active.OfType<JObject>().FirstOrDefault(q => (string)q["quest_id"] == questId);
			if (have != null) return have;
			var spot = ((JObject)city["spots_data"]).Properties().FirstOrDefault(p => p.Value["linear"].Any(q => (string)q == questId) || p.Value["side"].Any(q => (string)q == questId));
			if (spot == null || (int)c.Char["level"] < (int)sys["min_level"]) return null;
			if (active.Any(q => (string)q["spot"] == spot.Name)) return null;
			var done = City(c, cityId)["spots_data"][spot.Name];
			var linear = ((JArray)spot.Value["linear"]).Select(q => (string)q).ToList();
			var side = ((JArray)spot.Value["side"]).Select(q => (string)q).ToList();
			int next = linear.IndexOf((string)done["linear"]) + 1;
			string open = next < linear.Count ? linear[next] : side.Count == 0 ? null : side[(side.IndexOf((string)done["side"]) + 1) % side.Count];
			if (open != questId) return null;
			have = new JObject
			{
				["quest_id"] = questId, ["spot"] = spot.Name, ["type"] = spot.Value["linear"].Any(q => (string)q == questId) ? "linear" : "side",
				["conditions"] = new JArray(sys["conditions"].Select(x => new JObject { ["current"] = 0, ["target"] = x["target"] }))
			};
			active.Add(have);
			return have;
		}

		// A routine quest's progress, made from the config (target grows with generation) when missing.
		public static JObject Routine(Ctx c, string questId)
		{
			var routines = (JObject)c.U["quests"]["routinequests"];
			if (routines[questId] != null) return (JObject)routines[questId];
			JToken conf = c.Conf["confRoutineQuests"]["quest_list"].FirstOrDefault(q => (string)q["questid"] == questId);
			if (conf == null) return null;
			int modGen = (int)conf["mod_gen"], gen = (int)c.Char["generation"];
			int mult = modGen > 0 ? (int)Math.Ceiling((double)gen / modGen) - 1 : 0;
			var r = new JObject { ["current"] = 0, ["target"] = (int)conf["base_target"] + mult * (int)conf["incr_target"], ["claimed"] = false, ["stamp"] = 0 };
			routines[questId] = r;
			return r;
		}

		// Finished routines are claimed and their rewards given (PopupRoutineQuest.ShowComplete reads this).
		public static JObject ClaimRoutines(Ctx c)
		{
			var done = new JArray();
			foreach (var p in ((JObject)c.U["quests"]["routinequests"]).Properties())
			{
				JObject r = (JObject)p.Value;
				if ((bool)r["claimed"] || (int)r["current"] < (int)r["target"]) continue;
				JToken conf = c.Conf["confRoutineQuests"]["quest_list"].FirstOrDefault(q => (string)q["questid"] == p.Name);
				if (conf == null) continue;
				r["claimed"] = true;
				r["stamp"] = c.Now;
				JObject got = Actions.Give(c, conf["reward"]);
				done.Add(new JObject { ["questid"] = p.Name, ["rewardsdata"] = conf["reward"].DeepClone(), ["newcards"] = got["newcards"], ["newequipments"] = got["newequipments"] });
			}
			return new JObject
			{
				["routinequests"] = c.U["quests"]["routinequests"].DeepClone(),
				["spiritincr"] = done.Count > 0 ? Actions.Spirit(c, "quest.checkcompletedroutinequests") : 0,
				["arrcompleted"] = done
			};
		}

		static JToken JobConf(Ctx c, string code)
		{
			return c.Conf["confActivity"]["sidejobs"]["sideJobList"].FirstOrDefault(j => (string)j["code"] == code);
		}

		static JObject Record(Ctx c, string code)
		{
			var records = (JObject)c.U["quests"]["recordjobs"];
			if (records[code] == null) records[code] = new JObject { ["level"] = 1, ["hscore"] = 0, ["numdone"] = 0 };
			return (JObject)records[code];
		}

		// Jobs past their completion time end: score recorded, job level counted, rewards given
		// (PopupSidejob.ShowComplete reads this).
		public static JObject CompleteJobs(Ctx c)
		{
			var conf = c.Conf["confActivity"]["sidejobs"];
			var jobs = (JArray)c.U["quests"]["activejobs"];
			var results = new JArray();
			foreach (JObject job in jobs.OfType<JObject>().Where(j => (int)j["complete"] < c.Now).ToList())
			{
				string code = (string)job["code"];
				JObject rec = Record(c, code);
				int score = (int)job["final_score"], level = (int)rec["level"];
				bool high = score > (int)rec["hscore"];
				if (high) rec["hscore"] = score;
				rec["numdone"] = (int)rec["numdone"] + 1;
				bool up = (int)conf["modNextJobLvl"] > 0 && (int)rec["numdone"] % (int)conf["modNextJobLvl"] == 0;
				if (up) rec["level"] = level + 1;
				JObject reward = Actions.Scale(JobConf(c, code)["baseRewards"], 1 + (double)conf["rewardBonusPerLvl"] * (level - 1));
				if (high) reward["gold"] = conf["bonusGoldHighScore"];
				Actions.Give(c, reward);
				results.Add(new JObject { ["code"] = code, ["newHScore"] = high, ["currScore"] = score, ["jobLvlUp"] = up, ["jobLvl"] = rec["level"], ["rewards"] = reward });
				job.Remove();
			}
			return new JObject
			{
				["userQuests"] = new JObject { ["activejobs"] = jobs.DeepClone(), ["recordjobs"] = c.U["quests"]["recordjobs"].DeepClone() },
				["spiritincr"] = results.Count > 0 ? Actions.Spirit(c, "sidejobs.checkcompletedsidejobs") : 0,
				["jobResults"] = results
			};
		}

		public static void Register(Dictionary<string, Handler> t)
		{
			t["quest.changecity"] = c =>
			{
				JObject city = c.S.SysById("questcities", "city_id", c.Str("targetcity"));
				if (city == null || (int)c.Char["generation"] < (int)city["unlock_gen"]) throw new GameError("#1002");
				Actions.Pay(c, "cash", (int)city["transfer_cost"]);
				c.U["quests"]["curr_cityid"] = city["city_id"];
				c.U["quests"]["curr_cityname"] = city["city_name"];
				City(c, (string)city["city_id"]);
				return new JObject { ["curr_cityid"] = city["city_id"], ["curr_cityname"] = city["city_name"], ["currcash"] = c.Char["cash"] };
			};

			t["quest.updatecurractiveset"] = c =>
			{
				string cityId = (string)c.U["quests"]["curr_cityid"];
				return new JObject { ["curr_cityid"] = cityId, ["progress"] = City(c, cityId).DeepClone() };
			};

			t["quest.claimrewards"] = c =>
			{
				string questId = c.Str("questid"), cityId = (string)c.U["quests"]["curr_cityid"];
				JObject city = City(c, cityId);
				JObject active = ((JArray)city["active"]).OfType<JObject>().FirstOrDefault(q => (string)q["quest_id"] == questId);
				if (active == null || active["conditions"].Any(x => (int)x["current"] < (int)x["target"])) throw new GameError("#7010");
				JObject sys = c.S.SysById("quests", "quest_id", questId);
				JObject got = Actions.Give(c, sys["rewards"]);
				city["spots_data"][(string)active["spot"]][(string)active["type"]] = questId;
				active.Remove();
				return new JObject { ["rewards"] = sys["rewards"].DeepClone(), ["newcards"] = got["newcards"], ["newequipments"] = got["newequipments"], ["progress"] = city.DeepClone() };
			};

			t["quest.doquestchallenge"] = c =>
			{
				string questId = c.Str("quest_id");
				JObject sys = c.S.SysById("quests", "quest_id", questId);
				if (sys == null) throw new GameError("#1002");
				JToken cond = sys["conditions"].FirstOrDefault(x => (string)x["category"] == "doquestchallenge");
				string npcId = cond == null ? null : (string)cond["subcond"]["npc_id"];
				JObject npc = c.S.SysById("npcs", "npc_id", npcId) ?? (JObject)((JArray)c.S.Sys["npcs"])[0];
				JObject active = Activate(c, questId);
				if (active == null) throw new GameError("#1002");
				int cost = (int)sys["cost_energy"];
				if ((int)c.Char["energy"] < cost) throw new GameError("#1002");
				c.Char["energy"] = (int)c.Char["energy"] - cost;
				// the turns played replayed with the session's draws, which the account's count then passes
				JObject acc = (JObject)c.U["account"];
				int count = (int)acc["randcount"];
				bool win = ChallengeRules.Decide(c, npc, true, (int)acc["randseed"], ref count, c.D["turn_actions"] as JArray);
				acc["randcount"] = count;
				if (win)
				{
					var conds = (JArray)active["conditions"];
					for (int i = 0; i < conds.Count; i++)
						if ((string)sys["conditions"][i]["category"] == "doquestchallenge")
							conds[i]["current"] = Math.Min((int)conds[i]["current"] + 1, (int)conds[i]["target"]);
				}
				return new JObject
				{
					["winresult"] = win, ["questid"] = questId, ["npc_id"] = npc["npc_id"], ["energy"] = c.Char["energy"], ["condition"] = c.Char["condition"],
					["progress"] = City(c, (string)c.U["quests"]["curr_cityid"]).DeepClone()
				};
			};

			t["quest.watchmatch"] = c => new JObject();

			t["quest.checkcompletedroutinequests"] = c => ClaimRoutines(c);

			t["sidejobs.startsidejob"] = c =>
			{
				var conf = c.Conf["confActivity"]["sidejobs"];
				string code = c.Str("jobcode");
				JToken job = JobConf(c, code);
				if (job == null || (int)c.Char["generation"] < (int)job["unlockGen"]) throw new GameError("#1002");
				if (c.U["quests"]["activejobs"].Any(j => (string)j["code"] == code)) throw new GameError("#1002");
				foreach (var cost in ((JObject)job["cost"]).Properties())
				{
					if (cost.Name == "cash") Actions.Pay(c, "cash", (int)cost.Value);
					else c.Char[cost.Name] = Math.Max(0, (int)c.Char[cost.Name] - (int)cost.Value);
				}
				var total = Items.TotalStats(c.Char, c.Now);
				int level = (int)Record(c, code)["level"];
				int score = (int)Math.Round(((string)job["scoreFactor"]).Split(',').Sum(st => total.TryGetValue(st.Trim(), out int v) ? v : 0) * (1 + (double)conf["bonusScorePerLvl"] * (level - 1)));
				var newJob = new JObject { ["code"] = code, ["start"] = c.Now, ["complete"] = c.Now + (int)job["duration"], ["final_score"] = score, ["progress_seed"] = c.S.Rng.Next(1, 100000) };
				((JArray)c.U["quests"]["activejobs"]).Add(newJob);
				return new JObject { ["newJobData"] = newJob.DeepClone() };
			};

			t["sidejobs.checkcompletedsidejobs"] = c => CompleteJobs(c);
		}
	}
}
