// Stands in for the game's chat server (a server beside the game server, not here): a member connects with the
// name, generation and club the client sends, joins the global room and, with a club ("-" is none), the room of
// that club; each message sent to a room is handed to every member of that room (the sender too), and a member
// takes its messages by polling. Routes under /chat/ (see Server), each a form field "chatrequest" of JSON:
//   connect {name, generation, club}   -> {member}
//   send    {member, room, message}    -> {}        room "global" or "club"
//   poll    {member}                   -> [{type, data: [date, name, generation, club, message]}]
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public class Chat
	{
		public class Member
		{
			public string Name, Generation, Club;
			public readonly List<JObject> Inbox = new List<JObject>();
		}

		public readonly Dictionary<string, Member> Members = new Dictionary<string, Member>();

		public JToken Handle(string route, JObject req)
		{
			lock (Members)
			{
				if (route == "connect")
				{
					string id = Guid.NewGuid().ToString("N");
					Members[id] = new Member { Name = (string)req["name"], Generation = (string)req["generation"], Club = (string)req["club"] ?? "-" };
					return new JObject { ["member"] = id };
				}
				Member member;
				if (!Members.TryGetValue((string)req["member"] ?? "", out member)) throw new GameError("no such member");
				if (route == "send")
				{
					string room = (string)req["room"];
					if (room == "club" && member.Club == "-") throw new GameError("no club");
					JArray data = new JArray(DateTimeOffset.UtcNow.ToUnixTimeSeconds(), member.Name, member.Generation, member.Club, (string)req["message"]);
					foreach (Member to in Members.Values)
						if (room == "global" || (room == "club" && to.Club == member.Club))
							to.Inbox.Add(new JObject { ["type"] = room, ["data"] = data.DeepClone() });
					return new JObject();
				}
				if (route == "poll")
				{
					JArray messages = new JArray(member.Inbox);
					member.Inbox.Clear();
					return messages;
				}
				throw new GameError("no such route");
			}
		}
	}
}
