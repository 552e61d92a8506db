// Stands in for the game's server: the login requests (new user, standard login, transfer code
// check and restore) and the daily login rewards.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static class Login
	{
		public static JObject Handle(Store s, string form)
		{
			string type = string.Empty;
			try
			{
				JObject act = Server.DecodeSigned(form);
				type = (string)act["act_type"];
				JObject d = act["act_data"] as JObject ?? new JObject();
				string guid = (string)d["guid"];
				int now = Store.Now();
				JObject user;
				switch (type)
				{
					case "login_createnewuser":
						if (string.IsNullOrEmpty(guid) || s.UserBy(u => (string)u["account"]["guid"] == guid) != null) throw new GameError("#5001");
						user = s.NewUser(guid, d["device"]);
						return Server.Response("#0", type, Session(s, user, now));
					case "login_standard":
						user = s.UserById((string)d["user_id"]);
						if (user == null || (string)user["account"]["guid"] != guid) throw new GameError("#5001");
						user["account"]["device"] = d["device"]?.DeepClone();
						return Server.Response("#0", type, Session(s, user, now));
					case "login_checktransfercodefromanotherplatform":
						user = ByCode(s, (string)d["code"]);
						return Server.Response("#0", type, new JObject { ["userchardata"] = s.Public((string)user["account"]["user_id"]) });
					case "login_restoredatafromanotherplatform":
						user = ByCode(s, (string)d["code"]);
						if (string.IsNullOrEmpty(guid) || s.UserBy(u => (string)u["account"]["guid"] == guid) != null) throw new GameError("#5001");
						user["account"]["guid"] = guid;
						user["account"]["device"] = d["device"]?.DeepClone();
						user["account"]["transfer_code"] = null;
						return Server.Response("#0", type, Session(s, user, now));
				}
				throw new GameError("#9003");
			}
			catch (Exception e) { return Actions.Failure(e, type); }
		}

		// An unknown or used code is ConstError.DATA_NOT_FOUND, which PopupInputTransferCode shows as an invalid code.
		static JObject ByCode(Store s, string code)
		{
			JObject user = string.IsNullOrEmpty(code) ? null : s.UserBy(u => (string)u["account"]["transfer_code"] == code.Trim().ToUpperInvariant());
			if (user == null) throw new GameError("#3002");
			return user;
		}

		// LoginRequestHandler.LoginResponseData: a new session key and the day's login information.
		static JObject Session(Store s, JObject user, int now)
		{
			JObject acc = (JObject)user["account"];
			acc["sesskey"] = s.NewSessKey();
			s.Tick(user, now);
			return new JObject
			{
				["randseed"] = acc["randseed"],
				["randcount"] = acc["randcount"],
				["servertime"] = now,
				["sesskey"] = acc["sesskey"],
				["chardata"] = s.Public((string)acc["user_id"]),
				["useraccount"] = new JObject
				{
					["created"] = acc["created"], ["device"] = acc["device"], ["user_id"] = acc["user_id"],
					["guid"] = acc["guid"], ["intro_phase"] = acc["intro_phase"]
				},
				["logininfo"] = Daily(s, user, now)
			};
		}

		// BaseDailyLogin: on the first login of a day the salary is paid and one unclaimed slot of the
		// login reward set is drawn and given.
		static JObject Daily(Store s, JObject user, int now)
		{
			int day = now / 86400;
			var info = new JObject { ["dailylogin"] = false, ["salary"] = 0, ["dailyrewards"] = new JObject() };
			if ((int)user["account"]["loginday"] == day) return info;
			user["account"]["loginday"] = day;
			var c = new Ctx { S = s, U = user, Type = "login", D = new JObject(), Now = now };
			JObject ch = c.Char;
			info["dailylogin"] = true;
			if (!string.IsNullOrEmpty((string)ch["club_details"]["club_id"]))
			{
				int salary = (int)ch["club_details"]["salary"];
				ch["cash"] = (int)ch["cash"] + salary;
				info["salary"] = salary;
			}

			var set = (JObject)s.World["loginrewards"].DeepClone();
			set["timestamp"] = now;
			var slots = (JArray)set["slotRewards"];
			var mine = (JObject)ch["extra_data"]["loginRewards"];
			if ((string)mine["rewardID"] != (string)set["rewardID"] || ((JArray)mine["claimedIdxs"]).Count >= slots.Count)
			{
				mine["rewardID"] = set["rewardID"];
				mine["claimedIdxs"] = new JArray();
			}
			var claimed = ((JArray)mine["claimedIdxs"]).Select(t => (int)t).ToList();
			var open = Enumerable.Range(0, slots.Count).Where(i => !claimed.Contains(i)).ToList();
			int idx = open[s.Rng.Next(open.Count)];
			((JArray)mine["claimedIdxs"]).Add(idx);
			var slot = (JObject)slots[idx].DeepClone();
			if ((bool)slot["hasModGen"])
				slot["reward"] = Actions.Scale(slot["reward"], 1 + (double)slot["bonusPerGen"] * ((int)ch["generation"] - 1));
			JObject got = Actions.Give(c, slot["reward"]);
			info["dailyrewards"] = new JObject { ["loginRewards"] = set, ["rewardIdx"] = idx, ["slotData"] = slot, ["levelincr"] = got["levelincr"] };
			return info;
		}
	}
}
