/*
 * Holds challenge opponents and the next versus match as read from server JSON. Assigning the
 * write-only opponents property rebuilds opponentList, turning each JSON token into a
 * BaseUserChallenge through its "chardata" branch. VSNext's match_id and club_id setters copy
 * snake_case values into matchID and clubID.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class BaseChallengeData
{
	public List<BaseChallengeData.BaseUserChallenge> opponentList;
	public BaseChallengeData.VSNext vsnextmatch;

	public List<JToken> opponents
	{
		set
		{
			// Each assignment replaces the whole list, so earlier opponents are dropped; if value
			// is null, the foreach throws after the list is already replaced, leaving it empty.
			opponentList = new List<BaseChallengeData.BaseUserChallenge>();
						
			foreach(var token in value)
			{
				var opponent = new BaseChallengeData.BaseUserChallenge();
				opponent.syncDataWithJSON("chardata", token);
				opponentList.Add(opponent);
			}
		}
	}

	public class BaseUserChallenge : BaseUser
	{
		public int fetchtime;
		public int randseed;
		public bool ishuman;


		/// <summary>
		/// Only the "chardata" collection does anything; other names leave the object as it was.
		/// Missing string fields become null, but a missing int, bool or object field throws, and
		/// fields set before the throw keep their new values.
		/// </summary>
		public override void syncDataWithJSON(string collection, JToken data)
		{
			switch(collection)
			{
                case "chardata":

					userID              = (string)data["user_id"];
					nameFirst           = (string)data["name_first"];
					nameLast            = (string)data["name_last"];
					avatar              = data["avatar"].ToObject<UserAvatar>();
					condition           = (int)data["condition"];
					regen_cond          = (int)data["regen_cond"];
					generation          = (int)data["generation"];
					level               = (int)data["level"];
					challenge           = data["challenge"].ToObject<UserChallenge>();
					training            = data["training"].ToObject<UserTraining>();
					clubDetails         = data["club_details"].ToObject<UserClubDetail>();
					baseStats           = data["base_stats"].ToObject<BaseStats>();
					cardSlots           = data["card_slots"].ToObject<List<UserCardSlot>>();
					equipEquipments     = data["equipments"].ToObject<Dictionary<string, UserEquipEquipment>>();
					injury              = data["injury"].ToObject<UserInjury>();

					// These three fields belong to this class; the ones above come from BaseUser.
					fetchtime           = (int)data["fetchtime"];
					randseed            = (int)data["randseed"];
					ishuman             = (bool)data["ishuman"];
					break;
			}
		}

	}

	public class VSNext
	{
		public string matchID;
		public int matchtime;
		public string clubID;
		public string name;

		/// <summary>
		/// match_id and club_id can only be written; their values are read back through matchID and
		/// clubID.
		/// </summary>
		public string match_id {
			set
			{
				matchID = value;
			}
		}

		public string club_id {
			set
			{
                clubID = value;
			}
		}
	}

}
