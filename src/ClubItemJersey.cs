/*
 * Draws one jersey: base colour, shirt number, position icon, and injury and ban markers.
 * setJerseyData stores the values and marks the item as set; refresh draws them and does nothing
 * before the first set. hideJersey turns every part off, and refresh turns parts back on as the
 * data requires.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClubItemJersey : MonoBehaviour {

	public enum JERSEY_TYPE {
		FORMATION,
		LINEUP
	}

	public UISprite jerseyBaseSprite;
	public UISprite lineupPosSprite;
	public UILabel shirtLabel;
	public GameObject injuryObject;
	public GameObject banObject;

	private JERSEY_TYPE mType;
	private string mRole;
	private List<int> mShirtColor;
	private List<int> mNumberColor;
	private int mShirtNumber;
	private bool mIsInjured;
	private bool mIsBanned;
	/// <summary>
	/// Stays false until setJerseyData is called, so refresh on a fresh item leaves the prefab as
	/// it is.
	/// </summary>
	private bool hasData = false;

	public void setJerseyData(JERSEY_TYPE type, string role, List<int> shirtColor, List<int> numberColor, 
		int shirtNumber, bool isInjured, bool isBanned){
		mType = type;
		mRole = role;
		mShirtColor = shirtColor;
		mNumberColor = numberColor;
		mShirtNumber = shirtNumber;
		mIsInjured = isInjured;
		mIsBanned = isBanned;
		hasData = true;
	}

	public void hideJersey(){
		jerseyBaseSprite.gameObject.SetActive (false);
		lineupPosSprite.gameObject.SetActive (false);
		shirtLabel.gameObject.SetActive (false);
		injuryObject.SetActive (false);
		banObject.SetActive (false);
	}

	public void refresh(){
		if (!hasData)
			return;

		// an empty formation slot shows only its position
		bool filled = mType == JERSEY_TYPE.LINEUP || mShirtNumber > 0;

		// A FORMATION slot with number 0 hides its shirt and number; a LINEUP jersey always shows
		// them, even with number 0.
		jerseyBaseSprite.gameObject.SetActive (filled);
		shirtLabel.gameObject.SetActive (filled);
		if (filled) {
			jerseyBaseSprite.color = UtilClub.GetJerseyColor (mShirtColor);
			shirtLabel.color = UtilClub.GetJerseyColor (mNumberColor);
			shirtLabel.text = UtilTextFormat.FormatNumber ((long)mShirtNumber);
		}

		bool hasRole = !string.IsNullOrEmpty (mRole);
		lineupPosSprite.gameObject.SetActive (hasRole);
		if (hasRole) {
			// The role string goes into the sprite name as given, while recommended positions are
			// lowercased first.
			lineupPosSprite.spriteName = "general_icon_pos_" + mRole;
		}

		// Markers appear only on a filled jersey, so an empty formation slot never shows injury or
		// ban.
		injuryObject.SetActive (filled && mIsInjured);
		banObject.SetActive (filled && mIsBanned);
	}
}
