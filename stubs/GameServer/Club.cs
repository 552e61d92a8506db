// Stands in for the game's server: clubs, competitions and fixtures, and the club.* and
// competition.* actions (contracts, lineups, suggestions, pre-match data, press conferences).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static class Competition
	{
		static readonly string[] Categories = { "scorer", "assist", "clean_sheet", "tackle", "mom", "rating" };
		static readonly int[] CategoryRecord = { 1, 4, 5, 8, 9, 11 };

		// A league from its seed: a double round robin of its clubs, one round each interval from "first".
		public static JObject Build(Store s, JObject seed)
		{
			if ((string)seed["comp_type"] == "CUP") return BuildCup(seed);
			var clubs = ((JArray)seed["clubs"]).Select(t => (string)t).ToList();
			int n = clubs.Count, first = (int)seed["first"], interval = (int)seed["interval"];
			var fixtures = new JArray();
			var order = new List<string>(clubs);
			for (int round = 0; round < 2 * (n - 1); round++)
			{
				for (int i = 0; i < n / 2; i++)
				{
					string a = order[i], b = order[n - 1 - i];
					if (round >= n - 1) { string x = a; a = b; b = x; }
					string id = (string)seed["comp_id"] + "R" + (round + 1).ToString("00") + "M" + (i + 1);
					int h = Store.Hash(id) % 997;
					fixtures.Add(new JObject
					{
						["hash_id"] = "H" + id, ["match_id"] = id, ["comp_id"] = seed["comp_id"], ["group_id"] = seed["group_id"],
						["club_home"] = a, ["club_away"] = b, ["timestamp"] = first + round * interval,
						["goals_home"] = h % 4, ["goals_away"] = (h / 4) % 3, ["round"] = round
					});
				}
				order.Insert(1, order[n - 1]);
				order.RemoveAt(n);
			}
			seed["fixtures"] = fixtures;
			foreach (string id in clubs)
			{
				JObject club = s.Club(id);
				club["comp_id"] = seed["comp_id"];
				club["group_id"] = seed["group_id"];
				club["comp_fullname"] = seed["name"];
				club["season_id"] = seed["season_id"];
			}
			return seed;
		}

		// A cup from its seed: a knockout of its clubs (in pairs as listed, then the winners), one round each interval
		// from "first"; a draw is won on penalties.
		static JObject BuildCup(JObject seed)
		{
			var clubs = ((JArray)seed["clubs"]).Select(t => (string)t).ToList();
			int first = (int)seed["first"], interval = (int)seed["interval"];
			var fixtures = new JArray();
			for (int round = 0; clubs.Count > 1; round++)
			{
				var winners = new List<string>();
				for (int i = 0; i < clubs.Count / 2; i++)
				{
					string id = (string)seed["comp_id"] + "R" + (round + 1).ToString("00") + "M" + (i + 1);
					int h = Store.Hash(id) % 997, home = h % 4, away = (h / 4) % 3, pen = home != away ? -1 : (h / 12) % 2;
					fixtures.Add(new JObject
					{
						["hash_id"] = "H" + id, ["match_id"] = id, ["comp_id"] = seed["comp_id"], ["group_id"] = seed["group_id"],
						["club_home"] = clubs[2 * i], ["club_away"] = clubs[2 * i + 1], ["timestamp"] = first + round * interval,
						["goals_home"] = home, ["goals_away"] = away, ["penalty_winner"] = pen, ["round"] = round
					});
					winners.Add(home > away || pen == 0 ? clubs[2 * i] : clubs[2 * i + 1]);
				}
				clubs = winners;
			}
			seed["fixtures"] = fixtures;
			return seed;
		}

		// BaseCompetitionData.CupRecord of each round: a round's clubs show once the round before has ended.
		static JArray CupRecord(Store s, List<JObject> fixtures, int now)
		{
			var rounds = fixtures.GroupBy(f => (int)f["round"]).OrderBy(g => g.Key).ToList();
			return new JArray(rounds.Select(g => new JArray(g.Select(f =>
			{
				bool known = g.Key == 0 || Live(s, rounds[g.Key - 1].First(), now) == 1;
				int live = Live(s, f, now);
				return new JObject
				{
					["club_home"] = known ? f["club_home"] : "", ["club_away"] = known ? f["club_away"] : "", ["live"] = live,
					["score_home"] = live == 1 ? f["goals_home"] : 0, ["score_away"] = live == 1 ? f["goals_away"] : 0,
					["penalty_winner"] = live == 1 ? f["penalty_winner"] : -1
				};
			}))));
		}

		// BaseCompetitionData.ClubState in a cup: the round the club reached, out once it lost an ended match.
		static JObject CupState(Store s, List<JObject> fixtures, string clubId, int now)
		{
			JObject last = fixtures.Where(f => (string)f["club_home"] == clubId || (string)f["club_away"] == clubId).Where(f => Live(s, f, now) >= 0).LastOrDefault();
			if (last == null) return new JObject { ["eliminated"] = false, ["state"] = "CompRound R1" };
			bool home = (string)last["club_home"] == clubId;
			int mine = (int)last[home ? "goals_home" : "goals_away"], theirs = (int)last[home ? "goals_away" : "goals_home"];
			bool lost = Live(s, last, now) == 1 && (mine < theirs || mine == theirs && (int)last["penalty_winner"] != (home ? 0 : 1));
			bool won = Live(s, last, now) == 1 && !lost && !fixtures.Any(f => (int)f["round"] > (int)last["round"]);
			return new JObject { ["eliminated"] = lost, ["state"] = won ? "CompRound Winner" : "CompRound R" + ((int)last["round"] + 1) };
		}

		public static IEnumerable<JObject> Of(Store s, string clubId)
		{
			return s.Comps.Where(x => x["clubs"].Any(t => (string)t == clubId));
		}

		public static JObject ByMatch(Store s, string matchId, out JObject comp)
		{
			foreach (JObject x in s.Comps)
			{
				JObject f = ((JArray)x["fixtures"]).OfType<JObject>().FirstOrDefault(o => (string)o["match_id"] == matchId || (string)o["hash_id"] == matchId);
				if (f != null) { comp = x; return f; }
			}
			comp = null;
			return null;
		}

		// -1 before kick-off, 0 while the match is live, 1 once it has ended.
		public static int Live(Store s, JObject f, int now)
		{
			int t = (int)f["timestamp"];
			return now < t ? -1 : now < t + (int)s.Conf["confPreMatch"]["liveend"] ? 0 : 1;
		}

		// BaseCompetitionData.ClubFixturesData
		public static JObject FixtureView(Store s, JObject f, int now)
		{
			int live = Live(s, f, now);
			return new JObject
			{
				["hash_id"] = f["hash_id"], ["match_id"] = f["match_id"], ["comp_id"] = f["comp_id"], ["group_id"] = f["group_id"],
				["club_home"] = f["club_home"], ["club_away"] = f["club_away"], ["live"] = live, ["timestamp"] = f["timestamp"],
				["score_home"] = live == 1 ? f["goals_home"] : 0, ["score_away"] = live == 1 ? f["goals_away"] : 0, ["penalty_winner"] = -1
			};
		}

		public static JObject Standing(Store s, JObject comp, int now)
		{
			var table = ((JArray)comp["clubs"]).ToDictionary(t => (string)t, t => new JObject
			{
				["match_count"] = 0, ["win"] = 0, ["draw"] = 0, ["lose"] = 0, ["goal"] = 0, ["conceded"] = 0, ["goal_diff"] = 0, ["point"] = 0, ["rank"] = 0, ["last_rank"] = 0
			});
			foreach (JObject f in ((JArray)comp["fixtures"]).OfType<JObject>().Where(f => Live(s, f, now) == 1))
			{
				Score(table[(string)f["club_home"]], (int)f["goals_home"], (int)f["goals_away"]);
				Score(table[(string)f["club_away"]], (int)f["goals_away"], (int)f["goals_home"]);
			}
			var ranked = table.OrderByDescending(p => (int)p.Value["point"]).ThenByDescending(p => (int)p.Value["goal_diff"]).ThenByDescending(p => (int)p.Value["goal"]).ThenBy(p => p.Key).ToList();
			for (int i = 0; i < ranked.Count; i++) { ranked[i].Value["rank"] = i; ranked[i].Value["last_rank"] = i; }
			return new JObject(ranked.Select(p => new JProperty(p.Key, p.Value)));
		}

		static void Score(JObject row, int goals, int conceded)
		{
			row["match_count"] = (int)row["match_count"] + 1;
			string result = goals > conceded ? "win" : goals == conceded ? "draw" : "lose";
			row[result] = (int)row[result] + 1;
			row["goal"] = (int)row["goal"] + goals;
			row["conceded"] = (int)row["conceded"] + conceded;
			row["goal_diff"] = (int)row["goal"] - (int)row["conceded"];
			row["point"] = (int)row["win"] * 3 + (int)row["draw"];
		}

		public static int Rank(Store s, string clubId, int now)
		{
			JObject comp = Of(s, clubId).FirstOrDefault();
			return comp == null ? -1 : (int)Standing(s, comp, now)[clubId]["rank"];
		}

		// BaseCompetitionData
		public static JObject View(Store s, JObject comp, int now, string clubId = null)
		{
			bool cup = (string)comp["comp_type"] == "CUP";
			var clubs = ((JArray)comp["clubs"]).Select(t => (string)t).ToList();
			var fixtures = ((JArray)comp["fixtures"]).OfType<JObject>().ToList();
			var players = new JObject();
			for (int k = 0; k < Categories.Length; k++)
			{
				int rec = CategoryRecord[k];
				var top = clubs.SelectMany(id => ((JArray)s.Club(id)["members"]).Select(m => new { id = (string)m, club = id }))
					.Select(m => new { m.id, m.club, ch = s.Person(m.id), hist = History(s, m.id) })
					.Where(m => m.ch != null)
					.OrderByDescending(m => m.hist == null ? 0.0 : (double)m.hist["records"][rec]).ThenBy(m => m.id).Take(5).ToList();
				players[Categories[k]] = new JArray(top.Select((m, i) => new JObject
				{
					["rank"] = i + 1, ["name"] = (string)m.ch["name_first"] + " " + (string)m.ch["name_last"], ["club"] = m.club,
					["value"] = m.hist == null ? 0.0 : (double)m.hist["records"][rec], ["user_id"] = m.id, ["last_rank"] = i + 1
				}));
			}
			int played = fixtures.Where(f => Live(s, f, now) == 1).Select(f => (int)f["round"] + 1).DefaultIfEmpty(0).Max();
			return new JObject
			{
				["name"] = comp["name"], ["comp_type"] = comp["comp_type"], ["comp_id"] = comp["comp_id"], ["group_id"] = comp["group_id"],
				["rank"] = 1, ["match_total"] = 2 * (clubs.Count - 1),
				["club_name"] = new JObject(clubs.Select(id => new JProperty(id, s.Club(id)["name"]))),
				["fixtures"] = new JArray(fixtures.Select(f => FixtureView(s, f, now))),
				["club_standing"] = Standing(s, comp, now), ["player_standing"] = players,
				["promotion_count"] = comp["promotion_count"], ["relegation_count"] = comp["relegation_count"],
				["qualified_data"] = new JArray(), ["sub_group"] = new JArray(),
				["prize_list"] = comp["prize_list"], ["best_player"] = comp["best_player"],
				["club_state"] = cup ? CupState(s, fixtures, clubId, now) : new JObject { ["eliminated"] = false, ["state"] = "league" },
				["cup_record"] = cup ? CupRecord(s, fixtures, now) : new JArray(), ["current_round"] = played,
				["round_name"] = new JArray(cup ? fixtures.Select(f => (int)f["round"]).Distinct().Select(r => "CompRound R" + (r + 1))
					: Enumerable.Range(1, 2 * (clubs.Count - 1)).Select(r => "Round " + r)),
				["final_dates"] = cup ? new JArray(fixtures.GroupBy(f => (int)f["round"]).Select(g => (int)g.First()["timestamp"])) : new JArray(fixtures.Max(f => (int)f["timestamp"])),
				["color_comp"] = comp["color_comp"], ["base_rule"] = comp["base_rule"], ["cup_qualification"] = new JArray()
			};
		}

		public static JObject History(Store s, string id)
		{
			JObject u = s.UserById(id);
			JArray hist = (JArray)(u != null ? u["achievements"]["history"] : s.Person(id)?["history"]);
			return hist == null || hist.Count == 0 ? null : (JObject)hist.Last;
		}

		// BaseCompetitionData.PressConference of a match: the answers given so far.
		public static JObject Interview(Store s, string matchId)
		{
			JObject comp;
			JObject f = matchId == null ? null : ByMatch(s, matchId, out comp);
			if (f == null) return new JObject { ["match_id"] = string.Empty, ["answers"] = new JArray(), ["latest_equip"] = new JObject() };
			JObject stored;
			if (!s.Interviews.TryGetValue((string)f["match_id"], out stored))
				s.Interviews[(string)f["match_id"]] = stored = new JObject { ["answers"] = new JArray() };
			return new JObject
			{
				["match_id"] = f["match_id"], ["club_home"] = f["club_home"], ["club_away"] = f["club_away"], ["timestamp"] = f["timestamp"],
				["answers"] = stored["answers"].DeepClone(), ["latest_equip"] = new JObject()
			};
		}
	}

	public static class ClubRules
	{
		// The user signs with a club: leaves the old one, joins the members, takes a free shirt number.
		public static void Join(Store s, JObject user, JObject club, int salary, int now, bool news)
		{
			JObject ch = (JObject)user["chardata"];
			string uid = (string)ch["user_id"];
			Leave(s, user);
			((JArray)club["members"]).Add(uid);
			var taken = ((JObject)club["shirt_numbers"]).Properties().Select(p => (int)p.Value).ToList();
			int number = Enumerable.Range(1, 99).First(i => !taken.Contains(i));
			club["shirt_numbers"][uid] = number;
			var lineup = (JArray)club["lineup"];
			int slot = lineup.Count > 10 ? 10 : lineup.Count - 1;
			if (slot >= 0) lineup[slot] = uid;
			string type = (string)club["type"];
			ch["club_details"] = new JObject
			{
				["club_id"] = club["club_id"], ["type"] = type, ["name"] = club["name"], ["comp_fullname"] = club["comp_fullname"],
				["salary"] = salary, ["joined"] = now, ["raised"] = 0, ["number"] = number
			};
			ch["comp_cards"] = new JObject { ["yellow"] = 0, ["red"] = 0, ["ban"] = 0 };
			user["contract"]["contract"] = new JObject
			{
				["contract_id"] = string.Empty, ["club_id"] = club["club_id"], ["type"] = type,
				["salary"] = salary, ["signed"] = now, ["transfer"] = 0
			};
			user["contract"]["info_news"] = new JObject { ["exists"] = news, ["timestamp"] = now };
			user["contract"]["negotiations"] = new JArray();
		}

		static void Leave(Store s, JObject user)
		{
			string uid = (string)user["chardata"]["user_id"];
			JObject old = s.Club((string)user["chardata"]["club_details"]["club_id"]);
			if (old == null) return;
			((JArray)old["members"]).FirstOrDefault(t => (string)t == uid)?.Remove();
			((JObject)old["shirt_numbers"]).Remove(uid);
			((JObject)old["suggestions"]).Remove(uid);
			var lineup = (JArray)old["lineup"];
			var bench = ((JArray)old["members"]).Select(t => (string)t).Where(m => !lineup.Any(l => (string)l == m)).ToList();
			for (int i = 0; i < lineup.Count; i++)
				if ((string)lineup[i] == uid) lineup[i] = bench.Count > 0 ? bench[0] : string.Empty;
		}

		// BaseClubData, with member characters (member_data) when asked.
		public static JObject View(Store s, JObject club, bool memberData, int now)
		{
			string id = (string)club["club_id"];
			var view = new JObject();
			foreach (string k in new[] { "club_id", "name", "comp_id", "group_id", "comp_fullname", "season_id", "reputation", "members", "pending_transfer", "formation", "lineup", "shirt_numbers", "history_all", "trophies", "jersey_colors", "prematch" })
				view[k] = club[k]?.DeepClone();
			var members = ((JArray)club["members"]).Select(t => (string)t).ToList();
			view["rank"] = Competition.Rank(s, id, now);
			view["num_members"] = members.Count;
			view["num_contract"] = members.Count(m => s.UserById(m) != null);
			view["total_rep"] = (int)club["reputation"] + members.Sum(m => (int?)s.Person(m)?["reputation"] ?? 0);
			var season = new JObject { ["play"] = 0, ["win"] = 0, ["lose"] = 0, ["draw"] = 0, ["conceded"] = 0, ["goal"] = 0 };
			foreach (JObject comp in Competition.Of(s, id))
			{
				JToken row = Competition.Standing(s, comp, now)[id];
				season["play"] = (int)season["play"] + (int)row["match_count"];
				foreach (string k in new[] { "win", "lose", "draw", "conceded", "goal" }) season[k] = (int)season[k] + (int)row[k];
			}
			view["history_season"] = season;
			view["competitions"] = new JArray(Competition.Of(s, id).Select(x => new JObject { ["comp_id"] = x["comp_id"], ["comp_fullname"] = x["name"], ["state"] = "league", ["eliminated"] = false }));
			if (memberData) view["member_data"] = new JObject(members.Select(m => new JProperty(m, s.Public(m))));
			return view;
		}

		// What ClubFixtureGetter.syncClubFixtures reads.
		public static JObject Fixtures(Store s, JObject club, int now)
		{
			string id = (string)club["club_id"];
			var comps = Competition.Of(s, id).ToList();
			var list = comps.SelectMany(x => ((JArray)x["fixtures"]).OfType<JObject>()).Where(f => (string)f["club_home"] == id || (string)f["club_away"] == id).ToList();
			var names = new JObject();
			foreach (string cid in list.SelectMany(f => new[] { (string)f["club_home"], (string)f["club_away"] }).Distinct()) names[cid] = s.Club(cid)["name"];
			return new JObject
			{
				["season_id"] = club["season_id"],
				["end_season"] = list.Count == 0 ? now : list.Max(f => (int)f["timestamp"]) + (int)s.Conf["confPreMatch"]["liveend"],
				["club_name"] = names,
				["comp_fullname"] = new JObject(comps.Select(x => new JProperty((string)x["comp_id"], x["name"]))),
				["fixtures_data"] = new JArray(list.Select(f => Competition.FixtureView(s, f, now)))
			};
		}

		// The club's next fixture that has not kicked off.
		public static JObject NextMatch(Store s, JObject club, int now)
		{
			string id = (string)club["club_id"];
			return Competition.Of(s, id).SelectMany(x => ((JArray)x["fixtures"]).OfType<JObject>())
				.Where(f => ((string)f["club_home"] == id || (string)f["club_away"] == id) && (int)f["timestamp"] > now)
				.OrderBy(f => (int)f["timestamp"]).FirstOrDefault();
		}

		// BaseFormationProbable: the formation and each lineup place most suggested by the members for the
		// match, the club's saved ones otherwise.
		public static JObject Probable(Store s, JObject club, string matchId, int now)
		{
			var sugg = ((JObject)club["suggestions"]).Properties().Select(p => p.Value).Where(v => (string)v["match_id"] == matchId).ToList();
			string formation = (string)club["formation"];
			int formationCount = 0;
			if (sugg.Count > 0)
			{
				var top = sugg.GroupBy(v => (string)v["formation"]).OrderByDescending(g => g.Count()).First();
				formation = top.Key;
				formationCount = top.Count();
			}
			var lineup = new JArray();
			var counts = new JArray();
			var saved = (JArray)club["lineup"];
			for (int i = 0; i < saved.Count; i++)
			{
				var votes = sugg.Select(v => (string)v["lineup"][i]).Where(m => !string.IsNullOrEmpty(m) && !lineup.Any(l => (string)l == m))
					.GroupBy(m => m).OrderByDescending(g => g.Count()).FirstOrDefault();
				string pick = votes != null ? votes.Key : (string)saved[i];
				if (votes == null && lineup.Any(l => (string)l == pick)) pick = string.Empty;
				lineup.Add(pick);
				counts.Add(votes == null ? 0 : votes.Count());
			}
			JObject comp;
			JObject f = matchId == null ? null : Competition.ByMatch(s, matchId, out comp);
			return new JObject
			{
				["match_id"] = matchId ?? string.Empty, ["formation"] = formation, ["lineup"] = lineup,
				["match_time"] = f == null ? 0 : f["timestamp"], ["cache_time"] = now, ["formation_count"] = formationCount, ["lineup_count"] = counts
			};
		}

		static JObject OwnClub(Ctx c)
		{
			JObject club = c.S.Club((string)c.Char["club_details"]["club_id"]);
			if (club == null) throw new GameError("#1002");
			return club;
		}

		static int BaseSalary(JObject club)
		{
			return (int)club["base_salary"];
		}

		// What ClubHubGetter.syncDetailsData reads.
		static JObject HubDetails(Ctx c, JObject club, JObject ret)
		{
			JObject next = NextMatch(c.S, club, c.Now);
			string matchId = next == null ? null : (string)next["match_id"];
			ret["clubprobable"] = Probable(c.S, club, matchId, c.Now);
			JToken mine = club["suggestions"][(string)c.Char["user_id"]];
			ret["selfsuggestion"] = mine != null && matchId != null && (string)mine["match_id"] == matchId ? mine.DeepClone() : new JObject();
			return ret;
		}

		static JObject Sign(Ctx c, JObject club, string type)
		{
			if (club == null || (string)club["club_id"] == (string)c.Char["club_details"]["club_id"]) throw new GameError("#7011");
			var conf = c.Conf[(string)club["type"] == "PRO" ? "confProClubs" : "confAmtClubs"];
			if (((JArray)club["members"]).Count >= (int)conf["max_members"]) throw new GameError("#7011");
			JToken deal = c.U["contract"]["negotiations"].FirstOrDefault(n => (string)n["club_id"] == (string)club["club_id"] && (string)n["status"] == "active");
			Join(c.S, c.U, club, deal != null ? (int)deal["current"] : BaseSalary(club), c.Now, true);
			return new JObject
			{
				["contracttype"] = type, ["club_details"] = c.Char["club_details"].DeepClone(), ["contract"] = c.U["contract"].DeepClone(),
				["clubdata"] = View(c.S, club, true, c.Now), ["clubfixture"] = Fixtures(c.S, club, c.Now)
			};
		}

		public static void Register(Dictionary<string, Handler> t)
		{
			t["club.getcontractoffers"] = c =>
			{
				string mine = (string)c.Char["club_details"]["club_id"];
				int max = (int)c.Conf["confContracts"]["max_offers"];
				var offers = new JArray();
				foreach (JObject club in c.S.Clubs.Values.Where(x => (string)x["club_id"] != mine).OrderBy(x => (string)x["club_id"]).Take(max))
					offers.Add(new JObject
					{
						["type"] = (string)club["type"] == "PRO" ? "pro_clubid" : "amt_tier", ["club_id"] = club["club_id"], ["name"] = club["name"],
						["comp_id"] = club["comp_id"], ["comp_fullname"] = club["comp_fullname"], ["state"] = "open",
						["total_rep"] = View(c.S, club, false, c.Now)["total_rep"], ["salary"] = BaseSalary(club)
					});
				if (c.S.Clubs.Values.Any(x => (string)x["type"] == "PRO" && (string)x["club_id"] != mine))
					offers.Add(new JObject { ["type"] = "pro_random", ["club_id"] = string.Empty, ["name"] = string.Empty, ["comp_id"] = string.Empty, ["comp_fullname"] = string.Empty, ["state"] = "open", ["total_rep"] = 0 });
				return new JObject { ["offers"] = offers, ["negotiations"] = c.U["contract"]["negotiations"].DeepClone() };
			};

			t["club.donegotiatesalary"] = c =>
			{
				JObject club = c.S.Club(c.Str("clubid"));
				if (club == null) throw new GameError("#1002");
				var conf = c.Conf["confContracts"];
				var list = (JArray)c.U["contract"]["negotiations"];
				JObject deal = list.OfType<JObject>().FirstOrDefault(n => (string)n["club_id"] == (string)club["club_id"]);
				if (deal == null)
				{
					deal = new JObject { ["club_id"] = club["club_id"], ["status"] = "active", ["basic"] = BaseSalary(club), ["current"] = BaseSalary(club), ["patience"] = conf["num_patience"], ["start"] = c.Now, ["updated"] = c.Now };
					list.Add(deal);
				}
				if ((string)deal["status"] != "active") throw new GameError("#1002");
				var rand = c.D["randresults"] as JArray ?? new JArray();
				c.U["account"]["randcount"] = (int)c.U["account"]["randcount"] + rand.Count;
				int step = (int)conf["num_patience"] - (int)deal["patience"];
				int raise = (int)conf["salary_raise"][Math.Min(step, conf["salary_raise"].Count() - 1)];
				int reduce = (int)conf["patience_reduce"][Math.Min(step, conf["patience_reduce"].Count() - 1)];
				if (rand.Count > 0 && (int)rand[0] % 2 == 0) deal["current"] = (int)deal["current"] + (int)deal["basic"] * raise / 100;
				deal["patience"] = (int)deal["patience"] - reduce;
				if ((int)deal["patience"] <= 0) deal["status"] = "failed";
				deal["updated"] = c.Now;
				return new JObject { ["negotiation"] = deal.DeepClone() };
			};

			t["club.dosigncontractnewclub"] = c => Sign(c, c.S.Club(c.Str("clubid")), c.Str("contracttype"));

			t["club.dosigncontractrandomproclub"] = c =>
			{
				string mine = (string)c.Char["club_details"]["club_id"];
				var pros = c.S.Clubs.Values.Where(x => (string)x["type"] == "PRO" && (string)x["club_id"] != mine).ToList();
				if (pros.Count == 0) throw new GameError("#7011");
				return Sign(c, pros[c.S.Rng.Next(pros.Count)], "pro_random");
			};

			t["club.dosigncontractraisesalary"] = c =>
			{
				JObject club = OwnClub(c);
				if ((string)club["club_id"] != c.Str("clubid")) throw new GameError("#1002");
				var raises = (JArray)c.Conf["confContracts"]["salary_raise"];
				JObject cd = (JObject)c.Char["club_details"];
				bool raised = (int)cd["raised"] < raises.Count;
				if (raised)
				{
					cd["salary"] = (int)cd["salary"] + BaseSalary(club) * (int)raises[(int)cd["raised"]] / 100;
					cd["raised"] = (int)cd["raised"] + 1;
					c.U["contract"]["contract"]["salary"] = cd["salary"];
				}
				return new JObject { ["israised"] = raised, ["club_details"] = cd.DeepClone(), ["contract"] = c.U["contract"].DeepClone() };
			};

			t["club.getdataclub"] = c =>
			{
				bool members = (bool?)c.D["reqmemberdata"] ?? false;
				var list = new JArray();
				foreach (JToken id in c.D["clubids"] as JArray ?? new JArray())
				{
					JObject club = c.S.Club((string)id);
					if (club != null) list.Add(View(c.S, club, members, c.Now));
				}
				return new JObject { ["arrclubsdata"] = list };
			};

			t["club.getclubfixtures"] = c =>
			{
				JObject club = c.S.Club(c.Str("clubid"));
				if (club == null) throw new GameError("#1002");
				return Fixtures(c.S, club, c.Now);
			};

			t["club.applyelectioncandidate"] = c =>
			{
				JObject club = OwnClub(c);
				if (club["election"] == null) club["election"] = new JObject { ["candidates"] = new JArray(), ["votes"] = new JObject() };
				var cand = (JArray)club["election"]["candidates"];
				if (!cand.Any(x => (string)x == (string)c.Char["user_id"])) cand.Add(c.Char["user_id"]);
				return new JObject { ["election"] = club["election"].DeepClone() };
			};

			t["club.voteelectioncandidate"] = c =>
			{
				JObject club = OwnClub(c);
				if (club["election"] == null || !club["election"]["candidates"].Any(x => (string)x == c.Str("votedid"))) throw new GameError("#1002");
				club["election"]["votes"][(string)c.Char["user_id"]] = c.Str("votedid");
				return new JObject { ["election"] = club["election"].DeepClone() };
			};

			t["club.dosavelineup"] = c =>
			{
				JObject club = OwnClub(c);
				var lineup = c.D["lineup"] as JArray;
				if ((string)club["club_id"] != c.Str("clubid") || !Members(club, lineup)) throw new GameError("#1002");
				club["formation"] = c.Str("formation") ?? club["formation"];
				club["lineup"] = lineup.DeepClone();
				return new JObject { ["formation"] = club["formation"], ["lineup"] = club["lineup"].DeepClone() };
			};

			t["club.setshirtnumberself"] = c =>
			{
				JObject club = OwnClub(c);
				int number = c.Int("shirtnumber");
				string uid = (string)c.Char["user_id"];
				if (((JObject)club["shirt_numbers"]).Properties().Any(p => p.Name != uid && (int)p.Value == number)) throw new GameError("#1002");
				club["shirt_numbers"][uid] = number;
				c.Char["club_details"]["number"] = number;
				if (c.Str("shirtname") != null) c.Char["name_shirt"] = c.Str("shirtname");
				return new JObject { ["number"] = number, ["name_shirt"] = c.Char["name_shirt"] };
			};

			t["club.getprematchdata"] = c =>
			{
				JObject club = OwnClub(c), comp;
				string id = (string)club["club_id"];
				JObject f = Competition.ByMatch(c.S, c.Str("matchid") ?? string.Empty, out comp);
				if (f == null || ((string)f["club_home"] != id && (string)f["club_away"] != id) || Competition.Live(c.S, f, c.Now) == 1) throw new GameError("#7015");
				JObject vs = c.S.Club((string)f["club_home"] == id ? (string)f["club_away"] : (string)f["club_home"]);
				return new JObject
				{
					["compdata"] = new JObject { ["match_time"] = f["timestamp"], ["comp_id"] = comp["comp_id"], ["comp_name"] = comp["name"], ["club_home"] = f["club_home"], ["club_away"] = f["club_away"] },
					["winbonus"] = comp["winbonus"].DeepClone(),
					["vsclubdata"] = View(c.S, vs, false, c.Now),
					["probable"] = Probable(c.S, club, (string)f["match_id"], c.Now),
					["vsprobable"] = Probable(c.S, vs, (string)f["match_id"], c.Now),
					["topplayer"] = TopPlayers(c.S, club), ["vstopplayer"] = TopPlayers(c.S, vs)
				};
			};

			t["club.readjoinclubnews"] = c =>
			{
				c.U["contract"]["info_news"]["exists"] = false;
				return new JObject { ["info_news"] = c.U["contract"]["info_news"].DeepClone() };
			};

			t["club.getclubselfhubdata"] = c =>
			{
				JObject club = OwnClub(c);
				return HubDetails(c, club, new JObject { ["arrClubsData"] = new JArray(View(c.S, club, true, c.Now)), ["clubfixture"] = Fixtures(c.S, club, c.Now) });
			};

			t["club.suggestclubformationlineup"] = c =>
			{
				JObject club = OwnClub(c);
				JObject next = NextMatch(c.S, club, c.Now);
				var lineup = c.D["lineup"] as JArray;
				var formations = (JArray)c.Conf[(string)club["type"] == "PRO" ? "confProClubs" : "confAmtClubs"]["formations"];
				if (next == null || (string)next["match_id"] != c.Str("matchid") || !Members(club, lineup) || !formations.Any(x => (string)x == c.Str("formation"))) throw new GameError("#7014");
				club["suggestions"][(string)c.Char["user_id"]] = new JObject { ["match_id"] = next["match_id"], ["formation"] = c.Str("formation"), ["lineup"] = lineup.DeepClone(), ["timestamp"] = c.Now };
				return HubDetails(c, club, new JObject());
			};

			t["competition.getdatacomp"] = c =>
			{
				var groups = (c.D["groupids"] as JArray ?? new JArray()).Select(x => (string)x).ToList();
				string mine = (string)c.Char["club_details"]["club_id"];
				var comps = c.Int("reqtype") == 1 ? c.S.Comps.Where(x => groups.Contains((string)x["group_id"])) : (mine == null ? c.S.Comps : Competition.Of(c.S, mine));
				return new JObject { ["complist"] = new JArray(comps.Select(x => Competition.View(c.S, x, c.Now, mine))) };
			};

			t["competition.getinterviewdata"] = c => new JObject { ["interviewdata"] = Competition.Interview(c.S, c.Str("match_id")) };

			t["competition.submitinterviewanswer"] = c =>
			{
				JObject club = OwnClub(c), comp;
				JObject f = Competition.ByMatch(c.S, c.Str("match_id") ?? string.Empty, out comp);
				if (f == null || string.IsNullOrEmpty(c.Str("answer"))) throw new GameError("#1002");
				string id = (string)club["club_id"];
				if ((string)f["club_home"] != id && (string)f["club_away"] != id) throw new GameError("#1002");
				string answer = c.Str("answer");
				int max = (int)c.Conf["confPressConference"]["max_characters"];
				if (answer.Length > max) answer = answer.Substring(0, max);
				Competition.Interview(c.S, (string)f["match_id"]);
				int spirit = Actions.Spirit(c, c.Type);
				((JArray)c.S.Interviews[(string)f["match_id"]]["answers"]).Add(new JObject
				{
					["user_id"] = c.Char["user_id"], ["name_last"] = c.Char["name_last"], ["question_code"] = c.Str("question"), ["answer"] = answer,
					["side"] = (string)f["club_home"] == id ? "HOME" : "AWAY", ["incr_spirit"] = spirit, ["time"] = c.Now, ["avatar"] = c.Char["avatar"].DeepClone()
				});
				return new JObject { ["interviewdata"] = Competition.Interview(c.S, (string)f["match_id"]), ["spiritincr"] = spirit };
			};
		}

		// A lineup names club members (or leaves a place empty), each at most once.
		static bool Members(JObject club, JArray lineup)
		{
			if (lineup == null) return false;
			var ids = lineup.Select(t => (string)t).Where(id => !string.IsNullOrEmpty(id)).ToList();
			return ids.Distinct().Count() == ids.Count && ids.All(id => club["members"].Any(m => (string)m == id));
		}

		// MatchPreview.BaseTopData by the best record of the members' last season.
		static JObject TopPlayers(Store s, JObject club)
		{
			var ret = new JObject();
			var cats = new[] { new { key = "scorer", rec = 1 }, new { key = "assist", rec = 4 }, new { key = "rating", rec = 11 } };
			foreach (var cat in cats)
			{
				string best = ((JArray)club["members"]).Select(t => (string)t)
					.OrderByDescending(m => Competition.History(s, m) == null ? 0.0 : (double)Competition.History(s, m)["records"][cat.rec]).ThenBy(m => m).FirstOrDefault();
				JObject ch = s.Person(best);
				if (ch != null) ret[cat.key] = new JObject { ["user_id"] = best, ["name_first"] = ch["name_first"], ["name_last"] = ch["name_last"], ["avatar"] = ch["avatar"].DeepClone() };
			}
			return ret;
		}
	}
}
