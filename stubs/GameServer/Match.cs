// Stands in for the game's server: match files in the line format MatchData.parseFSM reads, a stored
// file from data/matches/ when there is one, otherwise built from the fixture, the intro match or a
// test match of the seed (clubs, score; its starters the debug viewer's players).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static class Match
	{
		const int Turns = 4500, Half = 2250;

		public static string File(Store s, string id)
		{
			if (id.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || id.Contains("..")) return null;
			string stored = Path.Combine(s.DataDir, "matches", id + ".txt");
			if (System.IO.File.Exists(stored)) return System.IO.File.ReadAllText(stored);
			string text;
			if (s.MatchFiles.TryGetValue(id, out text)) return text;
			int now = Store.Now();
			JObject fixture, comp;
			string user = null;
			if (id.StartsWith("INTRO_"))
			{
				user = id.Substring(6);
				if (s.UserById(user) == null) return null;
				var intro = s.World["intromatch"];
				JObject f = Competition.ByMatch(s, (string)intro["match_id"], out comp);
				fixture = (JObject)f.DeepClone();
				fixture["goals_home"] = intro["goals_home"];
				fixture["goals_away"] = intro["goals_away"];
				fixture["timestamp"] = now;
			}
			else if (s.World["testmatches"]?[id] is JObject test)
			{
				// the debug match viewer's test matches (DebugMatchViewer: "AOTEST_AB00" + index)
				fixture = (JObject)test.DeepClone();
				fixture["match_id"] = id;
				fixture["lineups"] = s.World["testlineups"].DeepClone();
				comp = s.Comps.First(x => (string)x["comp_id"] == (string)test["comp_id"]);
			}
			else
			{
				fixture = Competition.ByMatch(s, id, out comp);
				if (fixture == null || Competition.Live(s, fixture, now) < 0) return null;
			}
			text = Build(s, fixture, comp, user);
			s.MatchFiles[id] = text;
			return text;
		}

		static string Json(object o) { return JsonConvert.SerializeObject(o, Formatting.None); }

		static string F(double v) { return v.ToString("0.##", CultureInfo.InvariantCulture); }

		// Home plays left to right on a 100 x 64 field; the away side is mirrored.
		static double[][] Places(string formation, bool home)
		{
			var lines = formation.Split('-').Select(int.Parse).ToList();
			var spots = new List<double[]> { new double[] { 5, 32 } };
			for (int l = 0; l < lines.Count; l++)
				for (int i = 0; i < lines[l]; i++)
					spots.Add(new double[] { 12 + 33.0 * (l + 1) / lines.Count, 64.0 * (i + 1) / (lines[l] + 1) });
			while (spots.Count < 11) spots.Add(new double[] { 30, 32 });
			return spots.Take(11).Select(p => home ? p : new[] { 100 - p[0], 64 - p[1] }).ToArray();
		}

		static List<string> Lineup(Store s, JObject club, string matchId, string user)
		{
			var lineup = ((JArray)ClubRules.Probable(s, club, matchId, Store.Now())["lineup"]).Select(t => (string)t).ToList();
			var bench = ((JArray)club["members"]).Select(t => (string)t).Where(m => !lineup.Contains(m) && m != user).ToList();
			for (int i = 0; i < lineup.Count; i++)
				if (string.IsNullOrEmpty(lineup[i]) || s.Person(lineup[i]) == null) { lineup[i] = bench.Count > 0 ? bench[0] : lineup[i]; if (bench.Count > 0) bench.RemoveAt(0); }
			if (user != null && !lineup.Contains(user)) lineup[10] = user;
			return lineup;
		}

		static string Build(Store s, JObject f, JObject comp, string user)
		{
			JObject[] clubs = { s.Club((string)f["club_home"]), s.Club((string)f["club_away"]) };
			int[] goals = { (int)f["goals_home"], (int)f["goals_away"] };
			string matchId = (string)f["match_id"];
			int userSide = user == null ? -1 : clubs[1]["members"].Any(m => (string)m == user) ? 1 : 0;
			var lineups = clubs.Select((c, i) => Lineup(s, c, matchId, i == userSide ? user : null)).ToArray();
			// a test match's starters are the debug viewer's players, its bench the clubs'
			if (f["lineups"] != null) lineups = lineups.Select((l, i) => f["lineups"][i].Select(t => (string)t).Concat(l.Skip(11)).ToList()).ToArray();
			var people = lineups.Select(l => l.Select(id => s.Person(id) ?? Bot(s, id)).ToList()).ToArray();
			var formations = clubs.Select(c => (string)ClubRules.Probable(s, c, matchId, Store.Now())["formation"]).ToArray();
			var rng = new Random(Store.Hash(matchId));
			string Short(JObject p) { return ((string)p["name_first"]).Substring(0, 1) + ". " + (string)p["name_last"]; }

			// goals: scorers are the forwards, times spread over the halves
			var stats = new JArray();
			var events = new[] { new JArray(), new JArray() };
			var scored = new[] { new int[16], new int[16] };
			var scenario = new JArray { Scenario(0, 1002, clubs[0], null, rng) };
			var goalTurns = new List<(int turn, int side)>();
			for (int side = 0; side < 2; side++)
				for (int g = 0; g < goals[side]; g++) goalTurns.Add((200 + rng.Next(Turns - 400), side));
			foreach (var (turn, side) in goalTurns.OrderBy(x => x.turn))
			{
				int who = 9 + rng.Next(2);
				scored[side][who]++;
				stats.Add(new JObject { ["turn"] = turn, ["type"] = 0, ["data"] = new JArray(side, who, 0) });
				events[side].Add(new JObject { ["stat"] = 0, ["name"] = Short(people[side][who]), ["time"] = (turn * 90 / Turns + 1) + "'" });
				scenario.Add(Scenario(turn, 4010, clubs[side], people[side][who], rng));
			}
			scenario.Add(Scenario(Half, 5001, clubs[0], null, rng));
			scenario.Add(Scenario(Half, 1003, clubs[1], null, rng));
			var end = Scenario(Turns - 1, 5005, clubs[0], null, rng);
			scenario = new JArray(scenario.OrderBy(x => (int)x["turn"]));
			scenario.Add(end);

			var ratings = new double[2][];
			var playerStats = new JArray[2];
			var teamStats = new JObject[2];
			for (int side = 0; side < 2; side++)
			{
				ratings[side] = Enumerable.Range(0, 16).Select(i => i < 11 ? Math.Round(5.5 + rng.NextDouble() * 2 + scored[side][i], 1) : 0.0).ToArray();
				playerStats[side] = new JArray(Enumerable.Range(0, 16).Select(i => new JObject
				{
					["name"] = Short(people[side][i]), ["cstate"] = 0, ["condition"] = i < 11 ? 70 + rng.Next(30) : 100, ["subState"] = 0, ["subTime"] = string.Empty,
					["rating"] = ratings[side][i], ["goalCount"] = scored[side][i], ["save"] = i == 0 ? rng.Next(6) : 0, ["pass"] = i < 11 ? 10 + rng.Next(30) : 0,
					["shot"] = i < 11 ? scored[side][i] + rng.Next(3) : 0, ["tackle"] = i < 11 ? rng.Next(5) : 0, ["foul"] = i < 11 ? rng.Next(2) : 0, ["assist"] = 0
				}));
				int best = Array.IndexOf(ratings[side], ratings[side].Max());
				int shots = goals[side] + 3 + rng.Next(8);
				teamStats[side] = new JObject
				{
					["teamRating"] = Math.Round(ratings[side].Take(11).Average(), 1), ["bestPerform"] = Short(people[side][best]), ["shot"] = shots, ["sot"] = goals[side] + rng.Next(4),
					["foul"] = rng.Next(12), ["yellowCard"] = 0, ["redCard"] = 0, ["passComp"] = 60 + rng.Next(30), ["corner"] = rng.Next(9), ["offside"] = rng.Next(4),
					["ballPoss"] = side == 0 ? 40 + rng.Next(21) : 0, ["events"] = events[side]
				};
			}
			teamStats[1]["ballPoss"] = 100 - (int)teamStats[0]["ballPoss"];
			int momSide = ratings[0].Max() >= ratings[1].Max() ? 0 : 1;
			string mom = lineups[momSide][Array.IndexOf(ratings[momSide], ratings[momSide].Max())];

			var lines = new string[37];
			for (int side = 0; side < 2; side++)
			{
				JObject club = clubs[side];
				var kit = club["jersey_colors"][side == 0 ? "home" : "away"];
				float[] Col(string k) { return kit[k].Select(v => (float)((int)v / 255.0)).ToArray(); }
				lines[side] = Json(new JObject
				{
					["clubId"] = club["club_id"], ["clubName"] = club["name"], ["clubRank"] = Competition.Rank(s, (string)club["club_id"], Store.Now()),
					["formation"] = formations[side], ["members"] = club["members"], ["shirtColor"] = JArray.FromObject(Col("shirts")),
					["shortColor"] = JArray.FromObject(Col("shorts")), ["numberColor"] = JArray.FromObject(Col("number")),
					["shirtGKP"] = new JArray(0.1, 0.6, 0.2), ["numberGKP"] = new JArray(1.0, 1.0, 1.0)
				});
				lines[2 + side] = Json(people[side].Select(Short));
				lines[4 + side] = "[]";
				var places = Places(formations[side], side == 0);
				lines[6 + side] = Json(places.Select(p => new JObject { ["0"] = new JArray(p[0], p[1]), [Half.ToString()] = new JArray(p[0], p[1]) }));
				lines[12 + side] = Moves(11, rng);
				lines[16 + side] = Json(lineups[side].Select((id, i) => (int?)club["shirt_numbers"][id] ?? i + 1));
				lines[20 + side] = Json(lineups[side]);
				lines[27 + side] = "[]";
				lines[32 + side] = Json(people[side].Select(p => new JObject
				{
					["head"] = p["avatar"]["head"], ["hair"] = p["avatar"]["hair"], ["haircolor"] = p["avatar"]["haircolor"], ["skincolor"] = p["avatar"]["skincolor"],
					["shoes"] = p["equipments"]["shoes"]?.Type == JTokenType.Object ? p["equipments"]["shoes"]["item_id"] : null,
					["cards"] = new JArray(((JArray)p["card_slots"]).Where(x => (bool)x["active"]).Select(x => x["details"]["item_id"]))
				}));
				lines[35 + side] = Json(people[side].Select(p => (string)p["name_shirt"] ?? ((string)p["name_last"]).ToUpperInvariant()));
			}
			lines[8] = Json(new JObject { ["0"] = new JArray(50, 32), [Half.ToString()] = new JArray(50, 32) });
			lines[9] = Json(scenario);
			lines[10] = Json(stats);
			lines[11] = "[0,0]";
			string ball = Moves(1, rng);
			lines[14] = ball.Substring(1, ball.Length - 2);
			lines[15] = Json(new JObject { ["compId"] = comp["comp_id"], ["compFullname"] = comp["name"] });
			lines[18] = Json(new JObject
			{
				["scoreHome"] = goals[0], ["scoreAway"] = goals[1], ["penaltyHome"] = 0, ["penaltyAway"] = 0, ["lastScenario"] = end,
				["homeStat"] = teamStats[0], ["awayStat"] = teamStats[1], ["homePlayerStat"] = playerStats[0], ["awayPlayerStat"] = playerStats[1]
			});
			lines[19] = "[]";
			lines[22] = Json(new JArray(new JObject { ["turn"] = Turns - 1, ["ratingHome"] = JArray.FromObject(ratings[0]), ["ratingAway"] = JArray.FromObject(ratings[1]) }));
			lines[23] = Json(new JArray(new JObject { ["turn"] = Turns - 1, ["conditionHome"] = new JArray(playerStats[0].Select(p => p["condition"])), ["conditionAway"] = new JArray(playerStats[1].Select(p => p["condition"])) }));
			lines[24] = DateTimeOffset.FromUnixTimeSeconds((int)f["timestamp"]).UtcDateTime.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
			lines[25] = mom;
			lines[26] = Json(new JObject { ["bg"] = "01", ["pattern"] = "01", ["shadow"] = "01" });
			lines[29] = "[]";
			lines[30] = ((int)f["timestamp"] + (int)s.Conf["confPreMatch"]["liveend"]).ToString();
			lines[31] = Json(new JObject { ["winbonus"] = comp["winbonus"] });
			lines[34] = rng.Next(1, 1000).ToString();
			return string.Join("\n", lines);
		}

		// Each played fixture (its match file made) of the user's club that has ended pays the user once what the client's
		// match popups show as delivered: the performance rewards at the user's level (MatchResult.calculatePerformanceRewards
		// of the user's line in the file) and, for a win, the competition's win bonus.
		public static void PayEnded(Store s, JObject user, int now)
		{
			var c = new Ctx { S = s, U = user, Type = "match", D = new JObject(), Now = now };
			string uid = (string)c.Char["user_id"], clubId = (string)c.Char["club_details"]["club_id"];
			var paid = user["account"]["paid_matches"] as JArray ?? (JArray)(user["account"]["paid_matches"] = new JArray());
			foreach (JObject f in Competition.Of(s, clubId).SelectMany(x => ((JArray)x["fixtures"]).OfType<JObject>()).ToList())
			{
				string text;
				if (((string)f["club_home"] != clubId && (string)f["club_away"] != clubId) || Competition.Live(s, f, now) < 1 || paid.Any(t => (string)t == (string)f["match_id"])
					|| !(s.MatchFiles.TryGetValue((string)f["match_id"], out text) || s.MatchFiles.TryGetValue((string)f["hash_id"], out text))) continue;
				paid.Add(f["match_id"]);
				string[] lines = text.Split('\n');
				int side = JArray.Parse(lines[20]).Any(t => (string)t == uid) ? 0 : JArray.Parse(lines[21]).Any(t => (string)t == uid) ? 1 : -1;
				if (side < 0) continue;
				int index = JArray.Parse(lines[20 + side]).Select(t => (string)t).ToList().IndexOf(uid);
				JObject end = JObject.Parse(lines[18]);
				JObject stat = (JObject)end[side == 0 ? "homePlayerStat" : "awayPlayerStat"][index];
				int[] score = { (int)end["scoreHome"], (int)end["scoreAway"] }, penalty = { (int)end["penaltyHome"], (int)end["penaltyAway"] };
				if (index < 11 || (int)stat["subState"] == 1)
				{
					int level = (int)c.Char["level"], defenders = int.Parse(((string)JObject.Parse(lines[side])["formation"]).Split('-')[0]);
					int goals = (int)stat["goalCount"], assists = (int)stat["assist"], tackles = (int)stat["tackle"], saves = (int)stat["save"];
					double rating = (double)stat["rating"];
					// a clean sheet (a keeper or defender who conceded none) and man of the match pay the same
					int extras = (score[1 - side] == 0 && (index == 11 || index <= defenders) ? 1 : 0) + (lines[25] == uid ? 1 : 0);
					Actions.Give(c, new JObject
					{
						["cash"] = level * (goals * 2 + assists * 3 + tackles + saves * 3 + extras * 10) + (int)Math.Ceiling(rating * level),
						["exp"] = goals * 3 + assists * 4 + tackles * 2 + saves * 4 + (int)Math.Ceiling(rating * 4) + extras * 20,
						["reputation"] = goals * 2 + assists * 3 + tackles + saves * 3 + (int)Math.Ceiling(rating) + extras * 10
					});
				}
				if (score[side] != score[1 - side] ? score[side] > score[1 - side] : penalty[side] > penalty[1 - side]) Actions.Give(c, JObject.Parse(lines[31])["winbonus"]);
			}
		}

		// A test match's player, no one's character: the seed players' template named from its id ("[BOT1] Dummy A": Dummy A).
		static JObject Bot(Store s, string id)
		{
			var p = (JObject)s.World["othertemplate"].DeepClone();
			string[] name = id.Split(' ');
			p["user_id"] = id;
			p["name_first"] = name[name.Length - 2];
			p["name_last"] = name[name.Length - 1];
			p["avatar"] = new JObject { ["head"] = 1, ["skincolor"] = 1, ["hair"] = 1, ["haircolor"] = 1 };
			return p;
		}

		// BaseMatchData.MatchScenarioData: code and the names MatchScenarioLang fills in.
		static JObject Scenario(int turn, int code, JObject club, JObject player, Random rng)
		{
			var data = new JObject { ["club"] = club["name"] };
			if (player != null) data["player"] = (string)player["name_first"] + " " + (string)player["name_last"];
			return new JObject { ["turn"] = turn, ["code"] = code, ["data"] = data, ["rand"] = rng.Next(1000) };
		}

		// A move list per button: state 0 (stay) on most turns, a small step [dx,dy] now and then.
		static string Moves(int buttons, Random rng)
		{
			var sb = new StringBuilder("[");
			for (int b = 0; b < buttons; b++)
			{
				sb.Append(b == 0 ? "[" : ",[");
				int sway = 0;
				for (int t = 0; t < Turns; t++)
				{
					if (t > 0) sb.Append(',');
					if (t % 45 == 20 && t != Half)
					{
						double dx = sway % 2 == 0 ? 0.5 : -0.5, dy = rng.Next(3) - 1;
						sb.Append('[').Append(F(dx)).Append(',').Append(F(dy * 0.5)).Append(']');
						sway++;
					}
					else sb.Append('0');
				}
				sb.Append(']');
			}
			return sb.Append(']').ToString();
		}
	}
}
