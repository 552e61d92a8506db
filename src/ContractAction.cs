/*
 * Checks the player's contract requests on the client before they go to the server: a new contract
 * needs no contract already waiting, a salary raise needs a pro club, no waiting contract and no
 * raise done this season. Each returns a JObject whose "error" is "#0" when the request was sent.
 */
using Newtonsoft.Json.Linq;

public class ContractAction
{
	private static ContractAction Instance;

	private UserSelf user;

	public ContractAction()
	{
		user = UserSelf.GetInstance();
	}

	public static ContractAction GetInstance()
	{
		if (Instance == null)
		{
			Instance = new ContractAction();
		}
		return Instance;
	}

	public static void Destroy()
	{
		Instance = null;
	}

	public JObject signContract(BaseClubContractOffer offer, ActionRequest.RequestCallback callback)
	{
		JObject returnObject = new JObject();

		if (offer == null || !string.IsNullOrEmpty(user.contract.contractID))
		{
			returnObject["error"] = "#1002";
			return returnObject;
		}

		if (offer.type == BaseClubContractOffer.TYPE_PRO_RANDOM)
		{
			ClubRequestHandler.DoSignContractRandomProClub(callback);
		}
		else
		{
			ClubRequestHandler.DoSignContractNewClub(offer.type, offer.clubID, callback);
		}

		returnObject["error"] = "#0";
		return returnObject;
	}

	public JObject raiseSalary(ActionRequest.RequestCallback callback)
	{
		JObject returnObject = new JObject();
		string clubID = user.clubDetails.clubID;

		if (string.IsNullOrEmpty(clubID) || UtilClub.GetClubType(clubID) != BaseClubData.CLUB_TYPE_PRO
			|| !string.IsNullOrEmpty(user.contract.contractID) || user.clubDetails.raised != 0)
		{
			returnObject["error"] = "#1002";
			return returnObject;
		}

		ClubRequestHandler.DoSignContractRaiseSalary(clubID, callback);

		returnObject["error"] = "#0";
		return returnObject;
	}
}
