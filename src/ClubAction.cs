/*
 * Singleton that sets the local user's shirt number and shirt name in their club. It checks the
 * number against the club's range and against other members, updates local data, then sends the
 * request. The returned JObject holds error #0 on success and #1002 on either rejection.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class ClubAction
{
	private static ClubAction Instance;

	private UserSelf user;

	public ClubAction()
	{
		user = UserSelf.GetInstance();
	}

	public static ClubAction GetInstance()
	{
		if(Instance == null)
		{
			Instance = new ClubAction();
		}

		return Instance;
	}

	public static void Destroy()
	{
		Instance = null;
	}

	public JObject setShirtNumberSelf(int shirtNumber, string shirtName)
	{
		JObject returnObject = new JObject();

		BaseClubData club = user.clubData;

		List<int> numberRange = UtilClub.GetConfClub(club.clubID).shirtNumbers;
		// Index 0 is the lowest and index 1 the highest allowed number, both inclusive; with a
		// range of 1 to 99, both 0 and 100 are rejected.
		if(shirtNumber < numberRange[0] || shirtNumber > numberRange[1])
		{
			returnObject["error"] = "#1002";
			return returnObject;
		}

		foreach (KeyValuePair<string, int> pair in club.shirtNumbers)
		{
			// The user's own entry is skipped, so picking their current number again is allowed;
			// any other member holding the number causes a rejection.
			if(pair.Key != user.userID && pair.Value == shirtNumber)
			{
				returnObject["error"] = "#1002";
				return returnObject;
			}
		}

		// Local data changes before the request is sent.
		club.shirtNumbers[user.userID] = shirtNumber;
		user.clubDetails.number = shirtNumber;
		user.nameShirt = shirtName;

		ClubRequestHandler.SetShirtNumberSelf(shirtNumber, shirtName);

		returnObject["error"] = "#0";
		return returnObject;
	}
}
