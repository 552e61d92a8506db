/*
 * Holds references to the widgets of the match statistics panel and has no logic of its own;
 * MatchStatistic.bindView reads every field. Each side has a row container, a club logo and eleven
 * value labels, and the panel shares a possession bar and a competition logo and name.
 */
using UnityEngine;
using System.Collections.Generic;    // daftarkan namespace untuk System.Collection

public class MatchStatisticView : MonoBehaviour {

    /// <summary>
    /// Its fill amount shows the home share of possession; the foreground and background sprites
    /// are tinted with the home and away shirt colours.
    /// </summary>
    public UISprite spriteBPoss;
    /// <summary>
    /// Its game object is hidden and serves as the template for event rows.
    /// </summary>
    public MatchBaseStatsObjectView baseStatObjectView;
    public UILabel labelCompetition;
    public UtilUITextureSwitcher logoCompetition;
    public UISprite spriteBPossBackground;
    public UISprite spriteBPossForeground;

    /// <summary>
    /// Event rows are parented here; its UIWidget is resized per row, and its parent must carry a
    /// UIScrollView.
    /// </summary>
    public GameObject containerStatHome;
    public UtilUITextureSwitcher logoClubHome;
    public UILabel labelHomeRating;
    public UILabel labelHomeBest;
    public UILabel labelHomeShot;
    public UILabel labelHomeSOT;
    public UILabel labelHomeFoul;
    public UILabel labelHomeYCard;
    public UILabel labelHomeRCard;
    public UILabel labelHomePComp;
    public UILabel labelHomeCorner;
    public UILabel labelHomeOffside;
    public UILabel labelHomeBPoss;

    public GameObject containerStatAway;
    public UtilUITextureSwitcher logoClubAway;
    public UILabel labelAwayRating;
    public UILabel labelAwayBest;
    public UILabel labelAwayShot;
    public UILabel labelAwaySOT;
    public UILabel labelAwayFoul;
    public UILabel labelAwayYCard;
    public UILabel labelAwayRCard;
    public UILabel labelAwayPComp;
    public UILabel labelAwayCorner;
    public UILabel labelAwayOffside;
    public UILabel labelAwayBPoss;
	
}
