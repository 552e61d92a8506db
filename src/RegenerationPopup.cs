/*
 * Switches between the regeneration intro and its reward screen as two registered sub-popups,
 * showing one and then passing it its data.
 */
using UnityEngine;

public class RegenerationPopup : BaseMultiPopupControl
{
	public RegenerationPopupIntro introPopup;
	public RegenerationPopupRewards rewardsPopup;

	private void Awake ()
	{
		registerPopup(introPopup.gameObject);
		registerPopup(rewardsPopup.gameObject);
	}
	
	public void showIntro (HomeScreen screen)
	{
		show(introPopup.gameObject);
		introPopup.setInfo(screen);
	}

	public void showReward (BaseReward reward, int newGeneration)
	{
		show(rewardsPopup.gameObject);
		rewardsPopup.setInfo(reward, newGeneration);
	}
}
