/*
 * Lets the user build a suggested formation and lineup for the club's next match and send it to
 * the server. OnEnable builds the working suggestion once through initializeData, starting from
 * the hub's saved suggestion or a club default. refresh then redraws the footer action, the member
 * list and the pitch jerseys from that suggestion. Drag drops, formation picks and copying the
 * previous suggestion all edit selectedSuggestion in place, set footerEnabled and call refresh.
 * After a send, reset rebuilds everything from the hub data. Update counts down the cooldown
 * between sends every frame.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class ClubMenuSuggest : MonoBehaviour {
	/// <summary>
	/// Vertical spacing in pixels between member rows in the list.
	/// </summary>
	private const int ITEM_HEIGHT = 75;
	
	public ClubScreen screen;
	
	public Transform containerItem;
	public List<ClubItemLineup> itemList;
	public UILabel sortLabel;
	public UIButton profileButton;
	public UIButton prevDetailsButton;
	public GameObject prevInfoBlock;
	public UIButton formationButton;
	public UILabel formationLabel;
	public List<JerseyDragDropContainer> jerseyList;
	public GameObject jerseyDraggable;
	public ClubPopupTooltip tooltip;
	
	public UILabel suggestDisableLabel;
	
	private UserSelf user;
	private BaseSystemConfig.ConfigProClub confClub;
	
	/// <summary>
	/// Remembered across refreshes so the same row stays toggled on after the list is rebuilt.
	/// </summary>
	private string selectedMemberID;
	/// <summary>
	/// Working copy that every edit on this menu changes; adjustList, adjustDetails and
	/// adjustAction all read from it.
	/// </summary>
	private BaseFormationSuggest selectedSuggestion;
	
	private UtilClub.TYPE_SORT sortType;
	private UtilClub.TYPE_SORT[] sortAvailable;
	
	/// <summary>
	/// Stays true until reset, so OnEnable rebuilds the data only on the first enable or after a
	/// send.
	/// </summary>
	private bool isInit;
	private bool suggestEnabled;
	/// <summary>
	/// The footer action becomes clickable only after the user changes something, and only once the
	/// cooldown has run out.
	/// </summary>
	private bool footerEnabled;
	
	/// <summary>
	/// Zero means no cooldown is running; otherwise it holds the timestamp at which sending becomes
	/// possible again.
	/// </summary>
	private int nextSuggestTime;
	private int suggestInterval;
	
	// Use this for initialization
	void Awake () {
		user = UserSelf.GetInstance();
		sortType = UtilClub.TYPE_SORT.PLAYER_NAME;
		
		sortAvailable = new UtilClub.TYPE_SORT[]{
			UtilClub.TYPE_SORT.PLAYER_NAME,
			UtilClub.TYPE_SORT.REC_POS,
			UtilClub.TYPE_SORT.POSITION,
			UtilClub.TYPE_SORT.SHIRT_NUMBER,
			UtilClub.TYPE_SORT.PRE_MATCH
		};
	}
	
	/// <summary>
	/// Footer content 0 is shown only while this menu is active; OnDisable hides it again.
	/// </summary>
	private void OnEnable() {
		if(!isInit) {
			initializeData();
			isInit = true;
		}
		refresh();
		screen.footer.getFooterContent(0).SetActive(true);
	}
	
	private void OnDisable() {
		screen.footer.getFooterContent(0).SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		updateActionTime();
	}
	
	/// <summary>
	/// Clearing isInit first makes OnEnable run initializeData again and then refresh.
	/// </summary>
	public void reset() {
		isInit = false;
		OnEnable();
	}
	
	private void initializeData() {
		confClub = UtilClub.GetConfClub(user.clubDetails.clubID);
		suggestInterval = confClub.intervalSuggest;
		
		// A null fixture or one with an empty matchID is treated as no upcoming match.
		BaseCompetitionData.ClubFixturesData nfData = user.getNextMatch();
		selectedSuggestion = new BaseFormationSuggest(ClubHubGetter.GetInstance().getSelfSuggest());
		
		int currSeconds = UtilTime.GetCurrentTimestamp();
		int prematchEnd = SystemConfig.GetInstance().config.confPreMatch.end;
		bool emptyNext = nfData == null || string.IsNullOrEmpty(nfData.matchID);
		// Editing is allowed only before the pre-match cutoff. For example, with a match timestamp
		// of 10000 and a prematch end of 600, editing is allowed while the current time is below
		// 9400.
		suggestEnabled = !emptyNext && currSeconds < nfData.timestamp - prematchEnd;
		
		if(suggestEnabled) {
			// The previous-details button is enabled only when the saved suggestion belongs to
			// another match than the next one.
			prevDetailsButton.isEnabled = !string.IsNullOrEmpty(selectedSuggestion.matchID) 
				&& !selectedSuggestion.matchID.Equals(nfData.matchID);
			formationButton.isEnabled = true;
			formationButton.GetComponent<UIButtonMulti>().UpdateColor(true, true);
			suggestDisableLabel.gameObject.SetActive(false);
		} else {
			prevDetailsButton.isEnabled = false;
			formationButton.isEnabled = false;
			formationButton.GetComponent<UIButtonMulti>().UpdateColor(false, true);
			suggestDisableLabel.gameObject.SetActive(true);
			if(emptyNext) {
				suggestDisableLabel.text = Localization.Get("1101 Suggest - No Match");
			} else {
				suggestDisableLabel.text = Localization.Get("1101 Suggest - Bus Left");
			}
		}
		
		// A saved suggestion made for another match, or the lack of a match, is replaced by the
		// club-type default, tagged with the next match's ID or with an empty ID.
		if(emptyNext || !selectedSuggestion.matchID.Equals(nfData.matchID)) {
			selectedSuggestion = BaseFormationSuggest.GetDefault(UtilClub.GetClubType(user.clubDetails.clubID));
			if(emptyNext) {
				selectedSuggestion.matchID = string.Empty;
			} else {
				selectedSuggestion.matchID = nfData.matchID;
			}
		}
		
		// A fresh load has no edits yet, so the send action starts disabled.
		footerEnabled = false;
	}

	/// <summary>
	/// Each frame, while a cooldown runs, the footer shows the seconds left. Once the time is
	/// reached, adjustAction clears nextSuggestTime and shows the action again.
	/// </summary>
	public void updateActionTime() {
		if(nextSuggestTime > 0) {
			int currSeconds = UtilTime.GetCurrentTimestamp();
			if(currSeconds < nextSuggestTime) {
				screen.footer.showAction(Localization.Get("1101 Suggest - Action Name"), 
					string.Format(Localization.Get("1101 Suggest - Action Cooldown"), 
					nextSuggestTime - currSeconds));
			} else {
				adjustAction();
			}
		}
	}
	
	public void refresh() {
		adjustAction();
		adjustList();
		adjustDetails();
	}
	
	private void adjustSort() {
		if(!isInit) {
			return;
		}
		BaseClubData club = user.clubData;
		
		switch(sortType) {
		case UtilClub.TYPE_SORT.PLAYER_NAME :
			sortLabel.text = Localization.Get("1101 Sort - Player Name");
			break;
		case UtilClub.TYPE_SORT.REC_POS :
			sortLabel.text = Localization.Get("1101 Sort - Rec Pos");
			break;
		case UtilClub.TYPE_SORT.POSITION :
			sortLabel.text = Localization.Get("1101 Sort - Position");
			break;
		case UtilClub.TYPE_SORT.SHIRT_NUMBER :
			sortLabel.text = Localization.Get("1101 Sort - Shirt Number");
			break;
		case UtilClub.TYPE_SORT.PRE_MATCH :
			sortLabel.text = Localization.Get("1101 Sort - Pre Match");
			break;
		}
		
		UtilClub.SortClubMember(club, sortType);
	}

	private void adjustAction() {
		int currSeconds = UtilTime.GetCurrentTimestamp();
		// The cooldown only counts when a send has happened. For example, with a timestamp of
		// 1000, an interval of 300 and a current time of 1100, nextSuggestTime becomes 1300 and
		// the footer shows 200 seconds left.
		if(selectedSuggestion.timestamp > 0 
			&& selectedSuggestion.timestamp + suggestInterval > currSeconds) {
			nextSuggestTime = selectedSuggestion.timestamp + suggestInterval;
			updateActionTime();
			
			screen.footer.disableAction();
		} else {
			nextSuggestTime = 0;
			screen.footer.showAction(Localization.Get("1101 Suggest - Action Name"), string.Empty);
			if(footerEnabled) {
				screen.footer.enableAction();
			} else {
				screen.footer.disableAction();
			}
		}
	}

	/// <summary>
	/// Reuses row objects. It first clears every toggle, then clones row 0 until there is one row
	/// per member, fills and places the first numMembers rows, and finally hides any leftover rows.
	/// </summary>
	private void adjustList() {
		if(!isInit) {
			return;
		}
		adjustSort();
		
		profileButton.isEnabled = false;
		profileButton.GetComponent<UIButtonMulti>().UpdateColor(false, true);
		
		BaseClubData club = user.clubData;
		string[] roles = UtilMatch.GetRoleStrings(selectedSuggestion.formation);
		
		int minIndex = 0;
		for(; minIndex < itemList.Count; minIndex++) {
			// optionCanBeNone is switched on only for a moment, so that a grouped toggle can be
			// set to false.
			itemList[minIndex].toggle.optionCanBeNone = true;
			itemList[minIndex].toggle.value = false;
			itemList[minIndex].toggle.optionCanBeNone = false;
		}
		for(; minIndex < club.numMembers; minIndex++) {
			ClubItemLineup itemNew = UtilGeneral.ShowPrefab(
				itemList[0].gameObject, containerItem).GetComponent<ClubItemLineup>();
			itemList.Add(itemNew);
		}
		minIndex = 0;
		for(; minIndex < club.numMembers; minIndex++) {
			ClubItemLineup item = itemList[minIndex];
			item.gameObject.SetActive(true);
			
			BaseClubData.ClubJerseyColor jerseyColor = club.jerseyColors.home;
			
			string memberID = club.members[minIndex];
			int shirtNum = club.shirtNumbers[memberID];
			BaseUser userData = club.memberData[memberID];
			
			// A member's lineup slot picks the role label. Members who are not in the lineup, or
			// whose slot is past the formation's roles, get an empty role.
			int index = selectedSuggestion.lineup.IndexOf(memberID);
			string role = string.Empty;
			if(index >= 0 && index < roles.Length) {
				role = roles[index];
			}
			
			// Lineup slots 0 and 11 use the club's away jersey colors and every other slot uses
			// home colors, the same rule adjustDetails follows.
			if(index == 0 || index == 11) {
				jerseyColor = club.jerseyColors.away;
			}
			
			// Rows stack downward, so member 3 sits at y = -225.
			item.transform.localPosition = new Vector3(0, minIndex * -ITEM_HEIGHT);
			item.setPlayerData(userData, shirtNum, role, jerseyColor);
			item.setOnPress(onJerseyPress);
			item.setOnRelease(onJerseyRelease);
			item.setOnDrop(onJerseyDrop);
			item.refresh();
			
			if(memberID.Equals(selectedMemberID)) {
				item.toggle.value = true;
			}
			
			// Dragging is allowed only while suggesting is enabled, for members whose injury state
			// is below 7 and whose ban value is 0.
			bool dragEnabled = suggestEnabled && userData.injury.state < 7 && userData.compCards.ban == 0;
			item.jersey.GetComponent<JerseyDragDropItem>().dragEnabled = dragEnabled;
		}
		for(; minIndex < itemList.Count; minIndex++) {
			itemList[minIndex].gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Places each pitch jersey at the formation's position and labels it with its role. lineup and
	/// roles are indexed by jersey slot, so both must cover every slot in jerseyList.
	/// </summary>
	public void adjustDetails() {
		BaseClubData club = user.clubData;
		
		string currFormation = selectedSuggestion.formation;
		formationLabel.text = currFormation;
		
		Vector3[] positions = UtilMatch.GetFormationPosition(currFormation);
		string[] roles = UtilMatch.GetRoleStrings(currFormation);
		
		for(int a = 0; a < jerseyList.Count; a++) {
			ClubItemJersey jersey = jerseyList[a].GetComponent<ClubItemJersey>();
			string memberID = selectedSuggestion.lineup[a];
			int shirtNum = 0;
			// An empty slot shows shirt number 0 instead of looking up a member.
			if(!string.IsNullOrEmpty(memberID)) {
				shirtNum = club.shirtNumbers[memberID];
			}
			
			if(a < positions.Length) {
				jerseyList[a].transform.localPosition = positions[a];
			}
			
			BaseClubData.ClubJerseyColor jerseyColor;
			if(a == 0 || a == 11) {
				jerseyColor = club.jerseyColors.away;
			} else {
				jerseyColor = club.jerseyColors.home;
			}
			
			jersey.setJerseyData(ClubItemJersey.JERSEY_TYPE.FORMATION, 
				roles[a], jerseyColor.shirts, jerseyColor.number, shirtNum, false, false);
			jersey.refresh();
		}
	}
	
	public void setPreviousDetails() {
		BaseFormationSuggest lastSuggest = ClubHubGetter.GetInstance().getSelfSuggest();
		
		selectedSuggestion.formation = lastSuggest.formation;
		// The lineup is copied into a new list, so later drag edits change this copy and not the
		// list held by lastSuggest.
		selectedSuggestion.lineup = new List<string>(lastSuggest.lineup);
		
		footerEnabled = true;
		refresh();
	}
	
	public void sortItem() {
		// Moves to the next sort mode and wraps around at the end. For example, PRE_MATCH, at
		// index 4, moves to index 0, which is PLAYER_NAME.
		int index = UtilGeneral.GetArrayIndex<UtilClub.TYPE_SORT>(sortAvailable, sortType);
		index = (index + 1) % sortAvailable.Length;
		sortType = sortAvailable[index];
		
		adjustList();
	}
	
	public void onItemSelect() {
		// Only the toggle being switched on records the selection; the matching switch-off event
		// is ignored.
		if(UIToggle.current.value) {
			selectedMemberID = UIToggle.current.GetComponent<ClubItemLineup>().memberID;
			profileButton.isEnabled = true;
			profileButton.GetComponent<UIButtonMulti>().UpdateColor(true, true);
		}
	}
	
	public void viewPlayerDetail() {
		if(!string.IsNullOrEmpty(selectedMemberID)) {
			UserDataGetter.GetInstance().getUserOther(selectedMemberID, onGetDataOther);
		}
	}
	
	private void onGetDataOther(BaseUser userOther) {
		GameObject popupPrefab = UtilGeneral.ShowPrefab("00 Prefab/Popups/Popup Profile - Root");
		ProfilePopup popScript = popupPrefab.GetComponent<ProfilePopup>();
		
		popScript.setType(ProfilePopup.PROFILE_TYPE.OTHER);
		popScript.setUser(userOther);
	}
	
	private void onJerseyPress(ClubItemLineup clubItemLineup) {
		string memberID = clubItemLineup.memberID;
		BaseClubData club = user.clubData;
		
		BaseUser userData = club.memberData[memberID];
		int shirtNum = club.shirtNumbers[memberID];
		
		tooltip.show(userData, shirtNum);
	}
	
	private void onJerseyRelease(ClubItemLineup clubItemLineup) {
		tooltip.hide();
	}
	
	/// <summary>
	/// A drop on a pitch slot first clears the member's old slot and then writes the member into
	/// the new one, replacing whoever was there. A null target means the jersey was dropped off the
	/// pitch, so the member is taken out of the lineup.
	/// </summary>
	private void onJerseyDrop(ClubItemLineup item, JerseyDragDropContainer dropon) {
		bool change = false;
		
		List<string> currLineup = selectedSuggestion.lineup;
		string memberID = item.memberID;
		
		if(dropon != null) {
			int index = jerseyList.IndexOf(dropon);
			// Slots whose index is past the lineup length are ignored, and the lineup stays
			// unchanged.
			if(index < currLineup.Count) {
				// remove previous
				int prevIndex = currLineup.IndexOf(memberID);
				if(prevIndex != -1) {
					currLineup[prevIndex] = string.Empty;
				}
				
				currLineup[index] = memberID;
				change = true;
			}
		} else {
			// remove if already set
			int index = currLineup.IndexOf(memberID);
			if(index != -1) {
				currLineup[index] = string.Empty;
				change = true;
			}
		}
		
		tooltip.hide();
		
		// The view is refreshed even when nothing changed, but only a real change makes the send
		// action available.
		if(change) {
			footerEnabled = true;
		}
		refresh();
	}
	
	public void showPopupFormation() {
		screen.popupFormation.show(confClub.formations, 
			confClub.formations.IndexOf(selectedSuggestion.formation));
	}
	
	public void setFormation(int selectedIndex) {
		// The index refers to confClub.formations, the same list that showPopupFormation passes to
		// the popup.
		string newFormation = confClub.formations[selectedIndex];
		selectedSuggestion.formation = newFormation;
		footerEnabled = true;
		refresh();
	}
	
	public void doSuggestClubFormationLineup() {
		UtilAnalytics.TrackFunnelActionNewUser("SUGGEST_LINEUP");
		ClubRequestHandler.SuggestClubFormationLineup(selectedSuggestion, onSuggestComplete);
	}
	
	private void onSuggestComplete(string type, JObject content) {
		JToken jerror = null;
		// The error code "#7014" shows a failure popup. Any other response is synced into the hub
		// and updates the achievement.
		if(content.TryGetValue("error", out jerror) && jerror != null && jerror.ToString().Equals("#7014")) {
			GeneralPopup.ShowErrorPopup(Localization.Get("1101 Suggest - Failed Title"), 
				Localization.Get("1101 Suggest - Failed Info"),
				Localization.Get("0000 Confirmation - OK"));
		} else {
			ClubHubGetter.GetInstance().syncDetailsData(content);
			UtilAchievement.UpdateAchievement (
				ConfigAchievement.Achievements.ASSISTANT_MANAGER
				);
		}
		// Both outcomes end with reset, which rebuilds the suggestion and the cooldown from the
		// hub's current data.
		reset();
	}
}
