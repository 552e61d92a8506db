/*
 * Previews and performs regeneration, where the player starts a new generation back at level 1.
 * setInfo fills the before and after labels and stores the home screen. doRegeneration checks the
 * configured minimum level and sends the request, and the callback applies the returned data,
 * refreshes the home screen and switches to the reward view. setInfo must run before the callback,
 * since the callback refreshes the stored screen.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class RegenerationPopupIntro : UnityEngine.MonoBehaviour
{
	public RegenerationPopup regenPopup;
	public UILabel prevGenLabel;
	public UILabel prevLvlLabel;
	public UILabel nextGenLabel;
	public UILabel nextLvlLabel;

	private HomeScreen homeScreen;
	
	public void setInfo (HomeScreen screen)
	{
		homeScreen = screen;

		UserSelf user = UserSelf.GetInstance();
		string genFormat = Localization.Get("0000 General - Generation");
		string lvlFormat = Localization.Get("0009 Intro - Label Level");
		prevGenLabel.text = string.Format(genFormat, user.generation);
		prevLvlLabel.text = string.Format(lvlFormat, user.level);
		nextGenLabel.text = string.Format(genFormat, user.generation + 1);
		nextLvlLabel.text = string.Format(lvlFormat, 1);
	}
	
	public void doRegeneration ()
	{
		UserSelf user = UserSelf.GetInstance();
		BaseSystemConfig config = SystemConfig.GetInstance().config;
		// Below the configured regeneration level only an error is shown and no request is sent.
		if (user.level < config.confCharExp.regenLvl)
		{
			GeneralPopup.ShowErrorLocalize("0000 Error - Title", "0009 Error - Level", "0000 Confirmation - OK");
		}
		else
		{
			// send funnel action
			UtilAnalytics.TrackFunnelActionNewUser2("REGENERATION");
			
			ProfileRequestHandler.DoRegeneration(doRegenerationCallback);
		}
	}
	
	public void doRegenerationCallback (string type, JObject result)
	{
		UserSelf user = UserSelf.GetInstance();
		user.syncDataWithJSON("chardata", result["userchardata"]);
		user.syncDataWithJSON("consumables", result["userconsumables"]);
		
		BaseReward reward = result["regenrewards"].ToObject<BaseReward>();

		// Routine quests with no progress are dropped. Keys are gathered first and removed in a
		// second loop, so the collection isn't changed while it is being enumerated.
		List<string> keysRemove = new List<string>();
		foreach (var item in user.routinequests)
		{
			if (item.Value.current == 0)
			{
				keysRemove.Add(item.Key);
			}
		}
		foreach (string item in keysRemove)
		{
			user.routinequests.Remove(item);
		}

		homeScreen.refresh();
		// user.generation here already holds the value synced from chardata above.
		regenPopup.showReward(reward, user.generation);

		// set achievement
		UtilAchievement.UpdateAchievement(ConfigAchievement.Achievements.THE_NEW_LEGACY);
		UtilAchievement.UpdateAchievement(ConfigAchievement.Achievements.DESCENDANT_OF_THE_STAR);
	}
}
