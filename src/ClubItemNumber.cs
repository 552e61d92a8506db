/*
 * Shows a player row for picking shirt numbers: the player, plus a jersey with their number and no
 * role, injury or ban markers. The static ShowPlayer draws the shared player fields and is also
 * used by the lineup rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClubItemNumber : MonoBehaviour {

	public ClubItemJersey jersey;
	public UIToggle toggle;
	public UILabel nameLabel;
	public UILabel levelLabel;
	public List<UISprite> recPosSprites;

	private BaseUser mUser;
	private int mShirtNumber;
	private BaseClubData.ClubJerseyColor mJerseyColor;

	void OnEnable(){
		refresh ();
	}

	public void setPlayerData(BaseUser user, int shirtNumber, BaseClubData.ClubJerseyColor jerseyColor){
		mUser = user;
		mShirtNumber = shirtNumber;
		mJerseyColor = jerseyColor;
	}

	public BaseUser getPlayerData(){
		return mUser;
	}

	public void refresh(){
		if (mUser == null)
			return;

		ShowPlayer (mUser, nameLabel, levelLabel, recPosSprites);

		// The LINEUP type keeps the jersey visible even when the number is 0.
		jersey.setJerseyData (ClubItemJersey.JERSEY_TYPE.LINEUP, string.Empty, mJerseyColor.shirts, mJerseyColor.number,
			mShirtNumber, false, false);
		jersey.refresh ();
	}

	// name, level and generation, and the icons of the recommended positions, as the club's player rows show them
	public static void ShowPlayer(BaseUser user, UILabel nameLabel, UILabel levelLabel, List<UISprite> recPosSprites){
		nameLabel.text = user.getFullName ();
		levelLabel.text = string.Format (Localization.Get ("0000 General - Level Gen"), user.level, user.generation);
		for (int i = 0; i < recPosSprites.Count; i++) {
			// Sprites beyond the user's recPos count are hidden, and recPos entries beyond the
			// number of sprites are not shown.
			if (i < user.recPos.Count) {
				recPosSprites [i].gameObject.SetActive (true);
				recPosSprites [i].spriteName = string.Format ("general_icon_pos_{0}", user.recPos [i].ToLower ());
			} else {
				recPosSprites [i].gameObject.SetActive (false);
			}
		}
	}
}
