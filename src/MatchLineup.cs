/*
 * Fills the match statistics popup's two line-up panels from one MatchData: the club header
 * (formation, name, logo, league position), sixteen list rows per side and sixteen shirts per
 * side. The constructor only stores the data, and bindView writes everything in one pass. Role
 * strings and pitch positions both come from each club's formation string and share a slot index
 * with the names and shirt numbers. At the end, each list container is resized and its scroll view
 * is refreshed so the rows scroll.
 */
using UnityEngine;

public class MatchLineup {

	MatchData data;
	
	public MatchLineup(MatchData mData){
		data = mData;
	}

	/// <summary>
	/// popupContent must carry a MatchStatisticsPopupObject, and the name and shirt-number arrays
	/// must hold at least 16 entries per side, or the indexing below throws.
	/// </summary>
	public void bindView(GameObject popupContent) {
        MatchLineupView homeView = popupContent.GetComponent<MatchStatisticsPopupObject>().lineupHomeView;
        homeView.labelClubFormation.text = data.clubHome.formation;
		homeView.labelClubName.text = data.clubHome.clubName;
		homeView.logoClub.loadTexture("logo_"+data.clubHome.clubId);
		// A negative rank means there is no league position, so the label is emptied rather than
		// left with earlier text.
		if(data.clubHome.clubRank>=0){
			string posInCompString = UtilMatch.GetRankString(data.clubHome.clubRank);
			string compName = UtilMatch.GetCompName(data.compDetail);
			homeView.labelClubPosition.text = string.Format(Localization.Get("1012 Lineup - Position"), posInCompString, compName);
		}
		else
			homeView.labelClubPosition.text = string.Empty;
		
        MatchLineupView awayView = popupContent.GetComponent<MatchStatisticsPopupObject>().lineupAwayView;
        awayView.labelClubFormation.text = data.clubAway.formation;
        awayView.labelClubName.text = data.clubAway.clubName;
        awayView.logoClub.loadTexture("logo_" + data.clubAway.clubId);
		if(data.clubAway.clubRank>=0){
			string posInCompString = UtilMatch.GetRankString(data.clubAway.clubRank);
			string compName = UtilMatch.GetCompName(data.compDetail);
			awayView.labelClubPosition.text = string.Format(Localization.Get("1012 Lineup - Position"), posInCompString, compName);
		}
		else
			awayView.labelClubPosition.text = string.Empty;
		
		// Get the approriate positions as strings for the formation
        string[] rolesHome = UtilMatch.GetRoleStrings(data.clubHome.formation);
        string[] rolesAway = UtilMatch.GetRoleStrings(data.clubAway.formation);
		
		// Get the positions on the pitch (for shirts)
        Vector3[] homePositions = UtilMatch.GetFormationPosition(data.clubHome.formation);
        Vector3[] awayPositions = UtilMatch.GetFormationPosition(data.clubAway.formation);
		
		// The home list's first row is also the template that is cloned for every other home row
		// and for every away row.
		GameObject statItemObj = homeView.statsLineupView.gameObject;
		
        for (int index = 0; index < 16; index++) {
            Vector3 pos = new Vector3(0, -50 * index, 0);
            // Row 0 reuses the template, so the home side clones 15 rows. The away side clones all
            // 16 into its own container. Rows step 50 units down, so row 3 sits at y = -150.
            GameObject homeRowObject = index != 0 ? UtilGeneral.ShowPrefab(statItemObj, homeView.container.transform, pos) : statItemObj;
            homeRowObject.SetActive(true);
            MatchLineupBaseStatsView homeRow = homeRowObject.GetComponent<MatchLineupBaseStatsView>();
			homeRow.labelName.text = data.matchNameHome[index];
			homeRow.labelNumber.text = UtilTextFormat.FormatNumber((long)data.shirtNumberHome[index]);
			homeRow.iconPosition.spriteName = "general_icon_pos_"+rolesHome[index];
			
			GameObject awayRowObject = UtilGeneral.ShowPrefab(statItemObj, awayView.container.transform, pos);
			awayRowObject.SetActive(true);
			MatchLineupBaseStatsView awayRow = awayRowObject.GetComponent<MatchLineupBaseStatsView>();
			awayRow.labelName.text = data.matchNameAway[index];
			awayRow.labelNumber.text = UtilTextFormat.FormatNumber((long)data.shirtNumberAway[index]);
			awayRow.iconPosition.spriteName = "general_icon_pos_"+rolesAway[index];
		}
		
		for(int a=0; a<16; a++){
            // Slots 0 and 11 get keeper colours: slot 0 is the first of the eleven placed on the
            // pitch, and slot 11 is the first slot after them.
            bool keeper = a == 0 || a == 11;
			
            ClubItemJersey jerseyHome = homeView.jerseys[a];
            jerseyHome.jerseyBaseSprite.color = !keeper ? data.colorShirtHome : data.colorShirtHomeKeeper;
            jerseyHome.shirtLabel.color = !keeper ? data.colorNumberHome : data.colorNumberHomeKeeper;
            jerseyHome.shirtLabel.text = UtilTextFormat.FormatNumber((long)data.shirtNumberHome[a]);
            jerseyHome.lineupPosSprite.spriteName = "general_icon_pos_"+rolesHome[a];
			// The shirt's BoxCollider is switched off here, so NGUI sends it no touch events.
			jerseyHome.GetComponent<BoxCollider>().enabled = false;
			
            ClubItemJersey jerseyAway = awayView.jerseys[a];
            jerseyAway.jerseyBaseSprite.color = !keeper ? data.colorShirtAway : data.colorShirtAwayKeeper;
            jerseyAway.shirtLabel.color = !keeper ? data.colorNumberAway : data.colorNumberAwayKeeper;
            jerseyAway.shirtLabel.text = UtilTextFormat.FormatNumber((long)data.shirtNumberAway[a]);
            jerseyAway.lineupPosSprite.spriteName = "general_icon_pos_"+rolesAway[a];
			jerseyAway.GetComponent<BoxCollider>().enabled = false;
            // Only the first eleven shirts are moved to formation positions, and the position
            // arrays are read only below index 11. Shirts 11 to 15 stay where the view placed
            // them.
            if (a < 11) {
                jerseyHome.transform.localPosition = homePositions[a];
                jerseyAway.transform.localPosition = awayPositions[a];
			}
		}
		
		// Sixteen rows of 50 units gives a height of 800. The collider and scroll bars are
		// refreshed after the resize so that the scroll view measures the new bounds.
		homeView.container.GetComponent<UIWidget>().height = 16*50;
		NGUITools.UpdateWidgetCollider(homeView.container.gameObject);
		homeView.container.parent.GetComponent<UIScrollView>().UpdateScrollbars(true);
		homeView.container.parent.GetComponent<UIScrollView>().UpdatePosition();
		
		awayView.container.GetComponent<UIWidget>().height = 16*50;
		NGUITools.UpdateWidgetCollider(awayView.container.gameObject);
		awayView.container.parent.GetComponent<UIScrollView>().UpdateScrollbars(true);
		awayView.container.parent.GetComponent<UIScrollView>().UpdatePosition();
	}
}
