// Stands in for the game's server: the challenge rules (the client's BaseChallengeSimulator written again plainly),
// which replay the turn actions a client played against an opponent (a player or a quest NPC), the opponent's moves
// drawn from its seed (the account's seed and count for a quest) by the same Mersenne Twister as the client's, and decide the result.
using System;
using System.Collections.Generic;
using System.Linq;
using CenterSpace.Free;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static class ChallengeRules
	{
		static readonly string[] Types = { "aggresive", "defensive", "trick" };

		class Side
		{
			public int Initial, Stamina, TurnDamage;
			public List<JToken> Skills = new List<JToken>(), Used = new List<JToken>();
			public Dictionary<string, int> Base = new Dictionary<string, int>(), Damage, Cost;
			public string Act;
		}

		static int Ceil(float f) { return (int)Math.Ceiling(f); }
		static int Clamp(int v, int min, int max) { return v < min ? min : v > max ? max : v; }

		// BaseChallengeSimulator.Helper_GetVSData: stamina from level and generation, the equipment skills in the
		// order of the categories' codes, each action type's damage from the stats its action names.
		static Side Build(JObject ch, JToken conf, JToken actions, JObject sys, int now)
		{
			Dictionary<string, int> stats = Items.TotalStats(ch, now);
			float cond = (int)ch["condition"] / 100f;
			foreach (string s in stats.Keys.ToList()) if (stats[s] > 0) stats[s] = Ceil(stats[s] * cond);
			Side side = new Side();
			side.Initial = side.Stamina = (int)ch["level"] * (int)conf["rules_stamina"]["amount_level"] + (int)ch["generation"] * (int)conf["rules_stamina"]["amount_gen"];
			foreach (JProperty cat in ((JObject)sys["equipCategories"]).Properties().OrderBy(p => p.Name, StringComparer.Ordinal))
			{
				JToken eq = ch["equipments"][(string)cat.Value];
				if (eq == null || eq.Type != JTokenType.Object || string.IsNullOrEmpty((string)eq["skill"]["code"])) continue;
				side.Skills.Add(eq["skill"]);
			}
			foreach (JProperty act in ((JObject)actions).Properties())
				side.Base[act.Name] = Math.Max(act.Value["stats"].Sum(s => stats[(string)s]), (int)conf["min_damage"]);
			Reset(side, conf);
			return side;
		}

		// The quest NPC's side: Helper_GetQuestNpcTotalStats (its base stats by its condition, floored) and its own skills.
		static Side BuildNpc(JObject npc, JToken conf, JToken actions)
		{
			float cond = (int)npc["condition"] / 100f;
			Dictionary<string, int> stats = ((JObject)npc["base_stats"]).Properties().ToDictionary(p => p.Name, p => (int)p.Value > 0 ? (int)Math.Floor((int)p.Value * cond) : (int)p.Value);
			Side side = new Side();
			side.Initial = side.Stamina = (int)npc["level"] * (int)conf["rules_stamina"]["amount_level"] + (int)npc["generation"] * (int)conf["rules_stamina"]["amount_gen"];
			side.Skills.AddRange(npc["skills"]);
			foreach (JProperty act in ((JObject)actions).Properties())
				side.Base[act.Name] = Math.Max(act.Value["stats"].Sum(s => stats[(string)s]), (int)conf["min_damage"]);
			Reset(side, conf);
			return side;
		}

		// FSRandom's count of draws: each draw of a range counts one.
		class Counted : MersenneTwister
		{
			public int Count;
			public Counted(int seed, int count) : base(seed) { for (Count = 0; Count < count; Count++) Next(); }
			public override int Next(int min, int max) { Count++; return base.Next(min, max); }
		}

		static void Reset(Side side, JToken conf)
		{
			side.Damage = new Dictionary<string, int>(side.Base);
			side.Cost = side.Base.ToDictionary(p => p.Key, p => Ceil((float)conf["rules_stamina"]["cost_actionmod"] * p.Value));
			side.Used = new List<JToken>();
			side.Act = string.Empty;
			side.TurnDamage = 0;
		}

		static void ChooseOpponentSkills(Side op, Side ch, MersenneTwister rng, JToken conf)
		{
			List<JToken> chosen = new List<JToken>();
			List<int> damages = ch.Damage.Values.OrderBy(v => v).ToList();
			if (damages[1] >= op.Stamina)
			{
				chosen.AddRange(op.Skills);
				op.Skills = new List<JToken>();
			}
			else
			{
				float rate = (float)op.Stamina / (float)op.Initial;
				Func<JToken, bool> usable = s => !(rate > 0.85 && (string)s["code"] == "recover");
				int count = op.Skills.Count(usable);
				int min = (int)conf["rules_opponents"]["amount_skills"][0];
				int max = Math.Min((int)conf["rules_opponents"]["amount_skills"][1], count);
				if (count >= min)
				{
					int amount = rng.Next(min, max);
					while (chosen.Count < amount)
					{
						List<int> open = Enumerable.Range(0, op.Skills.Count).Where(i => usable(op.Skills[i])).ToList();
						int pick = open[rng.Next(0, open.Count - 1)];
						chosen.Add(op.Skills[pick]);
						op.Skills.RemoveAt(pick);
					}
				}
			}
			op.Used = chosen;
		}

		static void ApplySkill(Side self, Side other, MersenneTwister rng, JToken conf, JToken skill)
		{
			JToken sc = conf["skills"][(string)skill["code"]];
			float mod = (float)sc["modpercent"][(int)skill["level"]];
			string type = (string)sc["extra_data"];
			int min = (int)conf["min_damage"];
			switch ((string)sc["effect_type"])
			{
				case "recover_stamina":
					self.Stamina = Clamp(self.Stamina + Ceil(mod * self.Initial), 0, self.Initial);
					break;
				case "increase_damage":
					if (type == "random") type = Types[rng.Next(0, Types.Length - 1)];
					self.Damage[type] += Ceil(mod * self.Damage[type]);
					break;
				case "reduce_damage":
					if (type == "random") type = Types[rng.Next(0, Types.Length - 1)];
					int value = other.Damage[type];
					other.Damage[type] = Clamp(value - Ceil(mod * value), min, value);
					break;
				case "reduce_stamina_cost":
					foreach (string t in Types) self.Cost[t] = Clamp(self.Cost[t] - Ceil(mod * self.Cost[t]), min, self.Cost[t]);
					break;
			}
		}

		// The opponent's action: a draw against the damage rates, low to high, of its weakest to strongest action.
		static void ChooseOpponentAction(Side op, MersenneTwister rng, JToken conf)
		{
			List<string> sorted = Types.Select((t, i) => new { t, i }).OrderBy(x => op.Damage[x.t]).ThenBy(x => x.i).Select(x => x.t).ToList();
			Dictionary<string, string> byRate = new Dictionary<string, string> { ["low"] = sorted[0], ["medium"] = sorted[1], ["high"] = sorted[2] };
			float random = rng.Next(0, 10000) / 100.0f;
			op.Act = string.Empty;
			foreach (JProperty rate in ((JObject)conf["rules_opponents"]["damage_rate"]).Properties())
			{
				random -= (float)rate.Value;
				if (random <= 0.0f)
				{
					op.Act = byRate[rate.Name];
					break;
				}
			}
			op.TurnDamage = op.Damage[op.Act];
		}

		static void Weakness(Side self, Side other, JToken conf)
		{
			JToken rel = conf["weakness"]["relations"];
			float mod = (float)conf["weakness"]["mod_damage"];
			if ((string)rel[self.Act] == other.Act) self.TurnDamage = Ceil(1.0f / mod * self.TurnDamage);
			else if ((string)rel[other.Act] == self.Act) self.TurnDamage = Ceil(mod * self.TurnDamage);
		}

		// The challenger (the user) wins when left with stamina, more than the opponent's, after the turns played.
		public static bool Decide(Ctx c, JObject opponent, int seed, JArray turns)
		{
			int count = 0;
			return Decide(c, opponent, false, seed, ref count, turns);
		}

		// Against a player, or a quest NPC; the draws continue from count and count ends past the draws used.
		public static bool Decide(Ctx c, JObject opponent, bool npc, int seed, ref int count, JArray turns)
		{
			JToken conf = c.Conf["confActivity"]["challenge"];
			string type = (string)c.Char["challenge"]["set_type"];
			JToken actions = conf["categories"].First(x => (string)x["code"] == type)["actions"];
			Side ch = Build(c.Char, conf, actions, c.Conf, c.Now), op = npc ? BuildNpc(opponent, conf, actions) : Build(opponent, conf, actions, c.Conf, c.Now);
			Counted rng = new Counted(seed, count);
			int elapsed = 0;
			foreach (JToken turn in turns ?? new JArray())
			{
				if (elapsed > 0)
				{
					Reset(op, conf);
					Reset(ch, conf);
				}
				ChooseOpponentSkills(op, ch, rng, conf);
				foreach (JToken skill in op.Used) ApplySkill(op, ch, rng, conf, skill);
				foreach (int idx in turn["used_skills"])
				{
					JToken skill = ch.Skills[idx];
					ch.Skills.RemoveAt(idx);
					ch.Used.Add(skill);
					ApplySkill(ch, op, rng, conf, skill);
				}
				ch.Act = (string)turn["act_type"];
				ch.TurnDamage = ch.Damage[ch.Act];
				ChooseOpponentAction(op, rng, conf);
				Weakness(op, ch, conf);
				Weakness(ch, op, conf);
				op.Stamina -= op.Cost[op.Act] + ch.TurnDamage;
				ch.Stamina -= ch.Cost[ch.Act] + op.TurnDamage;
				elapsed++;
				if (ch.Stamina <= 0 || op.Stamina <= 0 || elapsed >= (int)conf["limit_turns"]) break;
			}
			count = rng.Count;
			return ch.Stamina > 0 && ch.Stamina > op.Stamina;
		}
	}
}
