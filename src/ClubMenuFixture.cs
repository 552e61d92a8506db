/*
 * Lists the club's fixtures in a recycled scroll view and lets one be selected to view the
 * opponent or watch the match. refresh hides the list and requests fixtures. syncClubFixtures
 * stores names and fixtures, then adjustFixtures resets the selection, sizes the content, sets up
 * UtilScrollViewCustom over the item pool, and scrolls near the next upcoming fixture. fillContent
 * and releaseContent bind pool items to fixture indices. selectedFixture gates the info button,
 * the footer action and watchMatch.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClubMenuFixture : MonoBehaviour {

	private const int ITEM_HEIGHT = 50;
	private const float UPDATE_CLUB_FIXTURES = 1f;
	private const int BOUND_SIZE = 7;

	public ClubScreen screen;

	public UILabel clubNameLabel;
	public UtilUITextureSwitcher clubLogoTexture;
	public UILabel compNameLabel;

	public UIButton infoButton;
	public UIScrollView scrollView;

	public UIWidget itemContainer;
	public List<GameObject> pool;

	private UserSelf user;
	private List<BaseCompetitionData.ClubFixturesData> mFixturesData;
	private BaseCompetitionData.ClubFixturesData selectedFixture;
	private ClubFixtureGetter clubFixtureGetter;

	private Dictionary<string, string> mClubName;

	private UtilScrollViewCustom scrollControl;

	void Awake(){
		user = UserSelf.GetInstance ();
		clubFixtureGetter = ClubFixtureGetter.GetInstance ();

		EventDelegate.Set (infoButton.onClick, showOppositionInfo);

		// Clones the first pool entry until the pool holds 23 items, so the pool must start with
		// at least one entry.
		int size = 23;
		for(int a = pool.Count; a < size; a++){
			GameObject item = (GameObject)Instantiate (pool[0]);
			item.transform.parent = itemContainer.transform;
			item.transform.localScale = Vector3.one;
			item.SetActive (false);
			pool.Add (item);
		}
		pool [0].SetActive (false);
	}

	void OnEnable(){
		refresh ();
	}

	public void refresh(){
		scrollView.gameObject.SetActive (false);
		clubFixtureGetter.getClubFixtures (user.clubDetails.clubID, syncClubFixtures);
	}

	public void onToggleChange(){

		UIToggle tog = UIToggle.current;
		if (tog.value) {
			ClubItemFixture item = tog.GetComponent<ClubItemFixture>();
			selectedFixture = item.getFixtureData ();
			infoButton.isEnabled = true;
			infoButton.GetComponent<UIButtonMulti> ().UpdateColor (true, true);

			// The footer action is enabled only when live is zero or more, the same test
			// watchMatch applies.
			if (selectedFixture.live >= 0) {
				screen.footer.enableAction ();
			} else {
				screen.footer.disableAction ();
			}

		
		}
	}


	private void syncClubFixtures(int lastUpdate){
		scrollView.gameObject.SetActive (true);
		mClubName = clubFixtureGetter.getClubName ();
		mFixturesData = clubFixtureGetter.getFixtures ();

		adjustFixtures ();
	}

	private void adjustFixtures(){
		BaseClubData clubData = user.clubData;

		clubNameLabel.text = clubData.name;
		clubLogoTexture.loadTexture ("logo_" + clubData.clubID);
		compNameLabel.text = clubData.compFullname;

		selectedFixture = null;
		scrollView.ResetPosition ();
		scrollView.UpdateScrollbars (true);

		infoButton.isEnabled = false;
		infoButton.GetComponent<UIButtonMulti> ().UpdateColor (false, true);

		screen.footer.disableAction ();

		// boundIndex is the first fixture starting later than one hour ago, and defaults to the
		// last fixture. Example: fixtures at now-2h, now-30min and now+1d give index 1, because a
		// match that began 30 minutes ago still counts. With no fixtures it stays -1.
		int boundIndex = mFixturesData.Count - 1;
		int ts = UtilTime.GetCurrentTimestamp () - 3600;
		for(int a = 0; a < mFixturesData.Count; a++){
			if(ts < mFixturesData[a].timestamp){
				boundIndex = a;
				break;
			}
		}

		// Each row is 50 units high, which matches the spacing fillContent uses.
		itemContainer.height = ITEM_HEIGHT * mFixturesData.Count;

		if (scrollControl == null) {
			
			UIPanel panel = scrollView.GetComponent<UIPanel> ();
			scrollControl = new UtilScrollViewCustom (panel, mFixturesData.Count, BOUND_SIZE, ITEM_HEIGHT, 
				             pool, releaseContent, fillContent);
			scrollView.onDragFinished = scrollControl.adjustView;
		} else {
			scrollControl.adjustContentCount (mFixturesData.Count);
		}

		scrollView.ResetPosition ();
		// Scrolls so the bound fixture sits about two rows below the top. With boundIndex 1, the
		// move is 50 × (1 − 2) = −50.
		scrollView.MoveRelative (new Vector3 (0f, ITEM_HEIGHT * (boundIndex - 2), 0f));
		scrollView.RestrictWithinBounds (true);
		scrollView.UpdateScrollbars ();

		scrollControl.adjustView ();
		if (boundIndex >= 0) {
			// Assumes filledContent has an item at boundIndex after adjustView.
			scrollControl.filledContent [boundIndex].GetComponent<UIToggle> ().value = true;
		}
	}

	private void fillContent(GameObject content, int index){
		content.name = "Block " + index;
		content.SetActive (true);
		// Rows are stacked downward by index, so index 3 sits at y = −150.
		content.transform.localPosition = new Vector3 (0f, -index * ITEM_HEIGHT, 0f);

		BaseCompetitionData.ClubFixturesData fixMatch = mFixturesData [index];
		ClubItemFixture item = content.GetComponent<ClubItemFixture> ();
		UIToggle tog = content.GetComponent<UIToggle> ();

		// The opponent is whichever side is not the user's club. If its id is missing from the
		// name map, the name is left empty.
		bool isHome = fixMatch.clubHome.Equals (user.clubDetails.clubID);
		string opp;
		string oppName = string.Empty;
		if (isHome) {
			opp = fixMatch.clubAway;
		} else {
			opp = fixMatch.clubHome;
		}
		if(mClubName.ContainsKey(opp)){
			oppName = mClubName[opp];
		}
		item.setFixtureData (fixMatch, oppName, isHome);
		item.refresh ();

		// Recycled items take their toggle state from selectedFixture, so a selection survives
		// being scrolled away and back. All other items are forced off.
		if (fixMatch == selectedFixture) {
			tog.value = true;
		} else {
			tog.optionCanBeNone = true;
			tog.value = false;
			tog.optionCanBeNone = false;
		}
	}

	private void releaseContent(GameObject content, int index){
		content.name = "Block Reserve";
		content.SetActive (false);
	}

	/// <summary>
	/// Opens the opponent's mini popup only if the club data request returns a non-null result.
	/// </summary>
	private void showOppositionInfo(){
		if (selectedFixture != null) {
			bool isHome = selectedFixture.clubHome.Equals (user.clubDetails.clubID);
			string oppID = isHome ? selectedFixture.clubAway : selectedFixture.clubHome;

			ClubDataGetter.GetInstance ().getClubDataPro (oppID, onGetClubData);
		}
	}

	private void onGetClubData(BaseClubData clubData){
		if (clubData != null) {
			GameObject popOpp = UtilGeneral.ShowPrefab ("00 Prefab/Popups/Popup Club Mini - Content");
			ClubMiniPopup miniClub = popOpp.GetComponent<ClubMiniPopup> ();
			miniClub.setClub (clubData);
		}
	}

	public void watchMatch(){
		if (selectedFixture != null && selectedFixture.live >= 0) {
			// live == 1 is passed to SetUpMatch as a flag. Any live value of zero or more allows
			// the switch to the match screen.
			MatchController.SetUpMatch (user.userID, selectedFixture.hashID, selectedFixture.live == 1);
			ChangeScene.Go ("1012 Match Screen");
		}
	}

}
