/*
 * Shows up to four trophy slots, fed by either club trophies or user trophies. Setting one list
 * clears the other, so only one source is shown at a time. refresh, which also runs on enable,
 * shows one slot per list entry and hides the rest. When a slot's toggle turns on, its container
 * position is used as the list index, and that trophy is passed to the registered callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClubItemTrophy : MonoBehaviour {

	public delegate void OnToggleSelectClub(BaseClubData.ClubTrophy trophy);
	public delegate void OnToggleSelectUser(BaseUser.UserTrophy trophy);

	private List<Transform> trophyContainers;
	private List<UIToggle> trophyToggles;
	private List<UtilUITextureSwitcher> trophyTexture;

	private List<BaseClubData.ClubTrophy> mClubTrophies;
	private List<BaseUser.UserTrophy> mUserTrophies;

	private OnToggleSelectClub onClubSelect;
	private OnToggleSelectUser onUserSelect;
	private bool isInit = false;

	void Awake() {

		Transform con = this.transform.Find ("Block Content");
		trophyContainers = new List<Transform>();
		trophyToggles = new List<UIToggle> ();
		// Children "Container 1" to "Container 4" are collected in order, so the container at
		// position a shows and reports list entry a.
		for (int a = 1; a <= 4; a++) {
			trophyContainers.Add (con.Find ("Container " + a));
			trophyToggles.Add (trophyContainers [a - 1].GetComponent<UIToggle> ());
		}
		
		trophyTexture = new List<UtilUITextureSwitcher>();
		for (int a = 0; a < trophyContainers.Count; a++) {
			trophyTexture.Add (trophyContainers[a].Find("Texture Icon").GetComponent<UtilUITextureSwitcher>());
		}

		isInit = true;
	}

	void OnEnable(){
		refresh ();
	}

	private void onToggleChange(){

		UIToggle tog = UIToggle.current;
		if (tog.value) {
			// Only the first four entries of a longer list can ever be shown or selected, because
			// every loop stops at the container count.
			int index = trophyContainers.IndexOf(tog.transform);
			// The club callback is tried first. If it is set but the club list is null or too
			// short, the user callback is tried instead.
			if (onClubSelect != null && mClubTrophies != null && index < mClubTrophies.Count) {
				onClubSelect (mClubTrophies [index]);
			} else if (onUserSelect != null && mUserTrophies != null && index < mUserTrophies.Count) {
				onUserSelect (mUserTrophies [index]);
			}
		}
	}

	private void resetToggle(){
		
		for (int i = 0; i < trophyToggles.Count; i++) {
			// The handler is detached while the value is forced to false, so clearing a slot fires
			// no selection callback. It is reattached afterwards.
			EventDelegate.Remove (trophyToggles [i].onChange, onToggleChange);
			// optionCanBeNone is allowed only long enough to switch the toggle off.
			trophyToggles [i].optionCanBeNone = true;
			trophyToggles [i].value = false;
			trophyToggles [i].optionCanBeNone = false;
			EventDelegate.Set (trophyToggles [i].onChange, onToggleChange);
		}
	}

	public void setToggleSelect(OnToggleSelectClub onSelect){
		this.onClubSelect = onSelect;
		resetToggle ();
	}

	public void setToggleSelect(OnToggleSelectUser onSelect){
		this.onUserSelect = onSelect;
		resetToggle ();
	}

	public void setTrophyData(List<BaseClubData.ClubTrophy> trophies){
		this.mClubTrophies = trophies;
		this.mUserTrophies = null;
	}

	public void setTrophyData(List<BaseUser.UserTrophy> trophies){
		this.mUserTrophies = trophies;
		this.mClubTrophies = null;
	}

	public void refresh(){
		if (!isInit || (mClubTrophies == null && mUserTrophies == null))
			return;

		if (mClubTrophies != null) {
			for (int a = 0; a < trophyContainers.Count; a++) {
				if (a < mClubTrophies.Count) {
					trophyContainers [a].gameObject.SetActive (true);
					trophyTexture [a].loadTexture (UtilClub.GetTrophyTexture (mClubTrophies [a]));
				} else {
					trophyContainers [a].gameObject.SetActive (false);
				}
			}
		} else {
			for (int a = 0; a < trophyContainers.Count; a++) {
				if (a < mUserTrophies.Count) {
					trophyContainers [a].gameObject.SetActive (true);
					trophyTexture [a].loadTexture (UtilClub.GetTrophyTexture (mUserTrophies [a]));
				} else {
					trophyContainers [a].gameObject.SetActive (false);
				}
			}
		}
	}
}
