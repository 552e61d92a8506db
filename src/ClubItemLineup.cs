/*
 * Shows one draggable player row of a lineup: the player's name, level, recommended positions,
 * condition and jersey. Press, release and drop on the jersey are passed to callbacks set by the
 * owner. setPlayerData stores the data and refresh draws it, again each time the row is enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClubItemLineup : MonoBehaviour {

	public delegate void OnJerseyTrigger(ClubItemLineup item);
	public delegate void OnJerseyDrop(ClubItemLineup item, JerseyDragDropContainer dropon);

	public ClubItemJersey jersey;
	public UIToggle toggle;
	public UILabel nameLabel;
	public UILabel levelLabel;
	public List<UISprite> recPosSprites;
	public UISprite condSprite;

	/// <summary>
	/// Copies the user id given to setPlayerData, so owners can identify the row without the user
	/// object.
	/// </summary>
	[HideInInspector]
	public string memberID;

	private BaseUser mUser;
	private int mShirtNumber;
	private string mRole;
	private BaseClubData.ClubJerseyColor mJerseyColor;

	private OnJerseyTrigger mOnPress;
	private OnJerseyTrigger mOnRelease;
	private OnJerseyDrop mOnDrop;

	void Awake(){
		// Reuses the jersey's UIEventTrigger or adds one; EventDelegate.Set replaces earlier
		// handlers, so each list holds only the handler set here.
		UIEventTrigger trigger = jersey.GetComponent<UIEventTrigger> ();
		if (trigger == null) {
			trigger = jersey.gameObject.AddComponent<UIEventTrigger> ();
		}
		EventDelegate.Set (trigger.onPress, onJerseyPress);
		EventDelegate.Set (trigger.onRelease, onJerseyRelease);
	}

	void OnEnable(){
		refresh ();
	}

	public void setPlayerData(BaseUser user, int shirtNumber, string role, BaseClubData.ClubJerseyColor jerseyColor){
		mUser = user;
		memberID = user.userID;
		mShirtNumber = shirtNumber;
		mRole = role;
		mJerseyColor = jerseyColor;
	}

	public void setOnPress(OnJerseyTrigger onPress){
		mOnPress = onPress;
	}

	public void setOnRelease(OnJerseyTrigger onRelease){
		mOnRelease = onRelease;
	}

	public void setOnDrop(OnJerseyDrop onDrop){
		mOnDrop = onDrop;
	}

	public void hideJersey(){
		jersey.hideJersey ();
	}

	/// <summary>
	/// Public so that a drop container can report the drop; without an owner callback the drop is
	/// ignored.
	/// </summary>
	public void onJerseyDrop(JerseyDragDropContainer dropon){
		if (mOnDrop != null) {
			mOnDrop (this, dropon);
		}
	}

	private void onJerseyPress(){
		if (mOnPress != null) {
			mOnPress (this);
		}
	}

	private void onJerseyRelease(){
		if (mOnRelease != null) {
			mOnRelease (this);
		}
	}

	public void refresh(){
		if (mUser == null)
			return;

		ClubItemNumber.ShowPlayer (mUser, nameLabel, levelLabel, recPosSprites);
		// The bar fill is condition divided by the configured maximum, for example 60 of 100 fills
		// 0.6.
		condSprite.fillAmount = (float)mUser.condition / (float)SystemConfig.GetInstance ().config.confCondition.max;

		// An injury state of 0 or more marks the player as injured, and a ban count above 0 marks
		// them as banned.
		jersey.setJerseyData (ClubItemJersey.JERSEY_TYPE.LINEUP, mRole, mJerseyColor.shirts, mJerseyColor.number,
			mShirtNumber, mUser.injury.state >= 0, mUser.compCards.ban > 0);
		jersey.refresh ();
	}
}
