/*
 * Collects references to the parts of a match statistics popup. MatchStatistic.bindView fetches
 * this component from the popup to reach matchStatsView.
 */
using UnityEngine;
using System.Collections.Generic;    // daftarkan namespace untuk System.Collection

public class MatchStatisticsPopupObject : MonoBehaviour {

	public UIEventTrigger eventTrigger;
    public UIPlayTween tweener;
    public UIButton pagingLeft;
    public UIButton pagingRight;
    public Transform pagingObject;
    public Transform scrollViewObject;

    public MatchStatisticView matchStatsView;
    public MatchPlayerStatsView playerStatsView;
    public MatchScenarioView scenarioView;
    public MatchLineupView lineupHomeView;
    public MatchLineupView lineupAwayView;

}
