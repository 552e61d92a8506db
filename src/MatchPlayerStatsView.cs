/*
 * Holds the panel's widget references: the row container, the row template that MatchPlayerStats
 * clones and destroys, and the performance labels.
 */
using UnityEngine;

public class MatchPlayerStatsView : MonoBehaviour
{
    public Transform containerPlayer;

    public MatchBlockPlayerRatingView blockPlayerRatingView;

    public UILabel labelPerformanceName;

    public UILabel labelPerformanceSaves;

    public UILabel labelPerformancePasses;

    public UILabel labelPerformanceShots;

    public UILabel labelPerformanceTackles;

    public UILabel labelPerformanceFoul;

    public UILabel labelPerformanceAssists;

    public UILabel labelPerformanceRating;
}
