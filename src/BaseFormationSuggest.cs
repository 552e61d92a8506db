/*
 * A suggested formation and lineup for a match, with a timestamp; it can be copied or built as a
 * club type's default.
 */
using System.Collections.Generic;

public class BaseFormationSuggest : BaseFormationData
{
	public int timestamp;

	public BaseFormationSuggest()
	{
	}

	public BaseFormationSuggest(BaseFormationSuggest clone)
	{
		matchID = clone.matchID;
		formation = clone.formation;
		// A new list, so editing the copy's lineup leaves the clone's untouched.
		lineup = new List<string>(clone.lineup);
		timestamp = clone.timestamp;
	}

	// the club type's default formation with an empty lineup, for no match yet
	public static BaseFormationSuggest GetDefault(string clubType)
	{
		BaseSystemConfig.ConfigProClub confClub = UtilClub.GetConfClub(clubType);

		BaseFormationSuggest suggest = new BaseFormationSuggest();
		suggest.matchID = string.Empty;
		suggest.formation = confClub.defaultFormation;
		suggest.lineup = new List<string>();
		// One empty slot per lineup place: numLineup 3 gives three empty strings.
		for (int i = 0; i < confClub.numLineup; i++)
		{
			suggest.lineup.Add(string.Empty);
		}
		suggest.timestamp = 0;
		return suggest;
	}
}
