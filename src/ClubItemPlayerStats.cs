/*
 * Fills one row of a club's player stats list. setPlayerData keeps the user and its id. refresh,
 * which also runs each time the row is enabled, writes the short name, the position icon and one
 * record label per entry of RecordOrder, all taken from the user's last history entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClubItemPlayerStats : MonoBehaviour {

	/// <summary>
	/// Label i shows record RecordOrder[i]. Any labels past the shorter of the two lists are left
	/// untouched.
	/// </summary>
	private static readonly BaseUser.REC_TYPE[] RecordOrder = new BaseUser.REC_TYPE[] {
		BaseUser.REC_TYPE.REC_APPS,
		BaseUser.REC_TYPE.REC_YCARDS,
		BaseUser.REC_TYPE.REC_RCARDS,
		BaseUser.REC_TYPE.REC_GOALS,
		BaseUser.REC_TYPE.REC_ASSISTS,
		BaseUser.REC_TYPE.REC_TACKLE,
		BaseUser.REC_TYPE.REC_KEEPERSAVE,
		BaseUser.REC_TYPE.REC_CSHEETS,
		BaseUser.REC_TYPE.REC_MOM,
		BaseUser.REC_TYPE.REC_AVGRATINGS
	};

	public UILabel nameLabel;
	public UISprite recPosSprite;
	public List<UILabel> recordLabels;

	[HideInInspector]
	public string memberID;

	private BaseUser mUser;

	void OnEnable(){
		refresh ();
	}

	public void setPlayerData(BaseUser user){
		mUser = user;
		memberID = user.userID;
	}

	public void refresh(){
		if (mUser == null)
			return;

		nameLabel.text = mUser.getShortName ();
		// The icon name is built from the lowercased first recPos entry, so recPos must hold at
		// least one entry. For example, "GK" gives general_icon_pos_gk.
		recPosSprite.spriteName = string.Format ("general_icon_pos_{0}", mUser.recPos [0].ToLower ());

		BaseUser.UserHistory history = null;
		// With an empty history, null is passed to GetRecordString for every label.
		if (mUser.history.Count > 0) {
			history = mUser.history [mUser.history.Count - 1];
		}
		for (int i = 0; i < recordLabels.Count && i < RecordOrder.Length; i++) {
			recordLabels [i].text = UtilClub.GetRecordString (history, RecordOrder [i]);
		}
	}
}
