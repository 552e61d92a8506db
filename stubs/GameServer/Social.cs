// Stands in for the game's server: the challenge.*, mail.* and analytics.* actions
// (player-versus-player challenges and their logs, the mailbox, tracked play events).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static class Social
	{
		public static JArray Mails(Ctx c, JArray exclude)
		{
			var skip = (exclude ?? new JArray()).Select(t => (string)t).ToList();
			return new JArray(((JArray)c.U["mail"]).Where(m => (int)m["expire"] > c.Now && !skip.Contains((string)m["mail_id"])).Select(m => m.DeepClone()));
		}

		// BaseChallengeData.BaseUserChallenge: a character with the fetch time and the seed of its moves.
		static JObject Opponent(Ctx c, string id, JObject acc)
		{
			JObject pub = c.S.Public(id);
			if (pub == null) return null;
			pub["fetchtime"] = c.Now;
			pub["randseed"] = acc["seeds"][id] != null ? (int)acc["seeds"][id] : (int)(acc["seeds"][id] = c.S.Rng.Next(1, 100000));
			pub["ishuman"] = c.S.UserById(id) != null;
			return pub;
		}

		// Other users first, then the seed's challengers, up to five.
		static JObject List(Ctx c, bool refresh)
		{
			string uid = (string)c.Char["user_id"];
			JObject acc = (JObject)c.U["account"];
			if (acc["seeds"] == null || refresh) acc["seeds"] = new JObject();
			var ids = c.S.Users.Keys.Where(k => k != uid && !string.IsNullOrEmpty((string)c.S.Users[k]["chardata"]["name_first"])).Take(2)
				.Concat(((JArray)c.S.World["challengers"]).Select(t => (string)t)).Take(5);
			var vs = new JObject();
			JObject club = c.S.Club((string)c.Char["club_details"]["club_id"]);
			JObject next = club == null ? null : ClubRules.NextMatch(c.S, club, c.Now);
			if (next != null)
			{
				string other = (string)next["club_home"] == (string)club["club_id"] ? (string)next["club_away"] : (string)next["club_home"];
				vs = new JObject { ["match_id"] = next["match_id"], ["matchtime"] = next["timestamp"], ["club_id"] = other, ["name"] = c.S.Club(other)["name"] };
			}
			return new JObject { ["challengelist"] = new JObject { ["opponents"] = new JArray(ids.Select(id => Opponent(c, id, acc)).Where(o => o != null)), ["vsnextmatch"] = vs } };
		}

		public static void Register(Dictionary<string, Handler> t)
		{
			t["challenge.getchallengelist"] = c => List(c, false);
			t["challenge.dorefreshchallengersdata"] = c => List(c, true);

			t["challenge.getchallengelogs"] = c => new JObject { ["challengelogs"] = c.U["challengelogs"].DeepClone() };

			t["challenge.setchallengetype"] = c =>
			{
				c.Char["challenge"]["set_type"] = c.Str("settype");
				return new JObject { ["challenge"] = c.Char["challenge"].DeepClone() };
			};

			t["challenge.dochallenge"] = c =>
			{
				string oppId = c.Str("opponent_id"), uid = (string)c.Char["user_id"];
				JObject opp = c.S.Person(oppId);
				if (opp == null || oppId == uid) throw new GameError("#1002");
				var conf = c.Conf["confActivity"]["challenge"];
				if ((int)c.Char["energy"] < (int)conf["cost_energy"]) throw new GameError("#1002");
				c.Char["energy"] = (int)c.Char["energy"] - (int)conf["cost_energy"];
				JToken seeds = c.U["account"]["seeds"];
				bool win = ChallengeRules.Decide(c, opp, (int?)seeds?[oppId] ?? 0, c.D["turn_actions"] as JArray);
				var gains = (JObject)c.S.World["challengegains"][win ? "win" : "lose"];
				Actions.AddExp(c, (int)gains["exp"]);
				Actions.AddReputation(c, (int)gains["reputation"]);
				c.Char["condition"] = Math.Max(0, (int)c.Char["condition"] + (int)gains["condition"]);
				opp["condition"] = Math.Max(0, (int)opp["condition"] + (int)gains["oppcondition"]);
				string tally = win ? "num_win" : "num_lose";
				c.Char["challenge"][tally] = (int)c.Char["challenge"][tally] + 1;
				var log = new JObject
				{
					["user_ids"] = new JArray(uid, oppId),
					["usernames"] = new JObject { [uid] = c.S.Name(uid), [oppId] = c.S.Name(oppId) },
					["initiator"] = uid, ["challenge"] = c.Char["challenge"]["set_type"], ["winresult"] = win,
					["init_gains"] = new JObject { ["exp"] = gains["exp"], ["reputation"] = gains["reputation"], ["condition"] = gains["condition"] },
					["opp_gains"] = new JObject { ["condition"] = gains["oppcondition"] }, ["timestamp"] = c.Now
				};
				((JArray)c.U["challengelogs"]).Insert(0, log);
				JObject other = c.S.UserById(oppId);
				if (other != null) ((JArray)other["challengelogs"]).Insert(0, log.DeepClone());
				Actions.TrackRoutine(c, "DOPVPCHL");
				if (win) Actions.TrackRoutine(c, "WINPVPCHL");
				int seed = c.S.Rng.Next(1, 100000);
				if (c.U["account"]["seeds"] != null) c.U["account"]["seeds"][oppId] = seed;
				return new JObject
				{
					["winresult"] = win, ["challengelog"] = log.DeepClone(), ["init_gains"] = log["init_gains"].DeepClone(), ["opp_gains"] = log["opp_gains"].DeepClone(),
					["opponent_id"] = oppId, ["oppcondition"] = opp["condition"], ["opprandseed"] = seed,
					["userchardata"] = c.Char.DeepClone()
				};
			};

			t["mail.getusermails"] = c => new JObject { ["usermails"] = Mails(c, c.D["arrExclude"] as JArray) };

			t["mail.deletespecificmail"] = c =>
			{
				string id = c.Str("mail_id") ?? c.Str("mailid");
				JToken mail = ((JArray)c.U["mail"]).FirstOrDefault(m => (string)m["mail_id"] == id);
				if (mail == null) throw new GameError("#1002");
				mail.Remove();
				return new JObject { ["usermails"] = Mails(c, null) };
			};

			t["analytics.trackcutscenereadtime"] = c => Record(c);

			t["analytics.trackwatchmatchstandard"] = c =>
			{
				if ((bool?)c.D["firstclubwatch"] == true) Actions.TrackRoutine(c, "WATCHCLUBMATCH");
				return Record(c);
			};
		}

		static JObject Record(Ctx c)
		{
			var log = (JArray)c.U["analytics"];
			var entry = (JObject)c.D.DeepClone();
			entry.Remove("trackquest");
			entry["type"] = c.Type;
			entry["time"] = c.Now;
			log.Add(entry);
			while (log.Count > 100) log.RemoveAt(0);
			return new JObject();
		}
	}
}
