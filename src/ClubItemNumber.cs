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

		nameLabel.text = mUser.getFullName ();
		levelLabel.text = string.Format (Localization.Get ("0000 General - Level Gen"), mUser.level, mUser.generation);
		for (int i = 0; i < recPosSprites.Count; i++) {
			if (i < mUser.recPos.Count) {
				recPosSprites [i].gameObject.SetActive (true);
				recPosSprites [i].spriteName = string.Format ("general_icon_pos_{0}", mUser.recPos [i].ToLower ());
			} else {
				recPosSprites [i].gameObject.SetActive (false);
			}
		}

		jersey.setJerseyData (ClubItemJersey.JERSEY_TYPE.LINEUP, string.Empty, mJerseyColor.shirts, mJerseyColor.number,
			mShirtNumber, false, false);
		jersey.refresh ();
	}
}
