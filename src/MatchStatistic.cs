/*
 * Tracks the running and final statistics of one match for both sides and draws them into a
 * statistics popup. Counts and ratings live in public fields. Each event becomes a row of four
 * strings (side, icon, player name, time) that waits in statsQueue until drawn, then moves to
 * processedStats. bindView attaches the popup's labels and containers. After that, updateStatistic
 * redraws the labels once viewUpdate has marked them stale and drains the queue, and
 * updateBallPossession redraws the possession bar. releaseBind detaches the view, and endMatch
 * overwrites the counts with end-of-match data and queues any events not yet known.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MatchStatistic {

    /// <summary>
    /// Event type codes accepted by addStatistic and by the stat field of end-of-match events; each
    /// code picks the row icon.
    /// </summary>
    public const int STATS_GOAL = 0;
    public const int STATS_YCARD = 1;
    public const int STATS_RCARD = 2;
    public const int STATS_INJURY = 3;
    public const int STATS_SUBS_IN = 4;
    public const int STATS_SUBS_OUT = 5;
    public const int STATS_PENALTYGOAL = 6;
    public const int STATS_PENALTYFAIL = 7;
    
    /// <summary>
    /// Supplies club ids, colours, lineups, player names and end-of-match data.
    /// </summary>
    private MatchData data;

    // Variable simpen data
    public int homeShot;
    public int homeSOT;
    public int homeFoul;
    public int homeYCard;
    public int homeRCard;
    public int homePComp;
    public int homeCorner;
    public int homeOffside;
    /// <summary>
    /// Possession counts are relative; updateBallPossession turns them into percentages of their
    /// sum.
    /// </summary>
    public int homeBPoss;
    public double homeRating;
    public string homeBest;

    public int awayShot;
    public int awaySOT;
    public int awayFoul;
    public int awayYCard;
    public int awayRCard;
    public int awayPComp;
    public int awayCorner;
    public int awayOffside;
    public int awayBPoss;
    public double awayRating;
    public string awayBest;

    // Variable untuk container statistic
    public int countStatHome;
    public int countStatAway;

    // Variable untuk view
    private UIWidget homeWidget;
    private UIWidget awayWidget;
    /// <summary>
    /// True when the labels already show the current values; viewUpdate clears it to request a
    /// redraw.
    /// </summary>
    private bool updated;
    private UILabel homeRatingLabel;
    private UILabel homeBestLabel;
    private UILabel homeShotLabel;
    private UILabel homeSOTLabel;
    private UILabel homeFoulLabel;
    private UILabel homeYCardLabel;
    private UILabel homeRCardLabel;
    private UILabel homePCompLabel;
    private UILabel homeCornerLabel;
    private UILabel homeOffsideLabel;
    private UILabel homeBPossLabel;

    private UILabel awayRatingLabel;
    private UILabel awayBestLabel;
    private UILabel awayShotLabel;
    private UILabel awaySOTLabel;
    private UILabel awayFoulLabel;
    private UILabel awayYCardLabel;
    private UILabel awayRCardLabel;
    private UILabel awayPCompLabel;
    private UILabel awayCornerLabel;
    private UILabel awayOffsideLabel;
    private UILabel awayBPossLabel;

    private UISprite bPossSprite;

    private GameObject statHomeContainer;
    private GameObject statAwayContainer;
    /// <summary>
    /// Hidden row template from the view: the first home row reuses it and every other row is a
    /// clone.
    /// </summary>
    private GameObject baseStat;

    /// <summary>
    /// Rows already drawn into the view, kept so a later bindView can draw them again.
    /// </summary>
    private List<string[]> processedStats;
    /// <summary>
    /// Rows waiting to be drawn; addStatistic and endMatch append to it and processQueue empties
    /// it.
    /// </summary>
    private List<string[]> statsQueue;

    /// <summary>
    /// Gates all view updates; false before bindView and after releaseBind.
    /// </summary>
    private bool binded;
    /// <summary>
    /// Set to -1 here; updateBallPossession redraws whenever the current total differs from it.
    /// </summary>
    private int lastBPossTotal;

    /// <summary>
    /// The starting ratings are 6 and both best players start as the localised none text.
    /// </summary>
    public MatchStatistic(MatchData mData) {
        data = mData;
        homeShot = 0;
        homeSOT = 0;
        homeFoul = 0;
        homeYCard = 0;
        homeRCard = 0;
        homePComp = 0;
        homeCorner = 0;
        homeOffside = 0;
        // Starting counts of 1 and 0 make the total 1, so a possession redraw before any change
        // shows 100% home and 0% away.
        homeBPoss = 1;
        homeRating = 6;
        homeBest = Localization.Get("0000 General - None");

        awayShot = 0;
        awaySOT = 0;
        awayFoul = 0;
        awayYCard = 0;
        awayRCard = 0;
        awayPComp = 0;
        awayCorner = 0;
        awayOffside = 0;
        awayBPoss = 0;
        awayRating = 6;
        awayBest = Localization.Get("0000 General - None");

        // Starts as not stale; bindView marks the labels stale once a view is attached.
        updated = true;
        binded = false;
        lastBPossTotal = -1;

        processedStats = new List<string[]>();
        statsQueue = new List<string[]>();
    }

    /// <summary>
    /// Drops every view reference and stops updates. Statistics and both row lists stay, so a later
    /// bindView restores the whole view, and events added meanwhile just queue.
    /// </summary>
    public void releaseBind() {
        binded = false;

        homeRatingLabel = null;
        homeBestLabel = null;
        homeShotLabel = null;
        homeSOTLabel = null;
        homeFoulLabel = null;
        homeYCardLabel = null;
        homeRCardLabel = null;
        homePCompLabel = null;
        homeCornerLabel = null;
        homeOffsideLabel = null;
        homeBPossLabel = null;
        awayRatingLabel = null;
        awayBestLabel = null;
        awayShotLabel = null;
        awaySOTLabel = null;
        awayFoulLabel = null;
        awayYCardLabel = null;
        awayRCardLabel = null;
        awayPCompLabel = null;
        awayCornerLabel = null;
        awayOffsideLabel = null;
        awayBPossLabel = null;
        bPossSprite = null;

        statHomeContainer = null;
        statAwayContainer = null;
        baseStat = null;
        homeWidget = null;
        awayWidget = null;
    }

    /// <summary>
    /// popupContent must carry a MatchStatisticsPopupObject whose statistics view holds every
    /// label, container and logo used here.
    /// </summary>
    public void bindView(GameObject popupContent) {
        // Home first!
        MatchStatisticView matchStatisticsView = popupContent.GetComponent<MatchStatisticsPopupObject>().matchStatsView;
        
        homeRatingLabel     = matchStatisticsView.labelHomeRating;
        homeBestLabel       = matchStatisticsView.labelHomeBest;
        homeShotLabel       = matchStatisticsView.labelHomeShot;
        homeSOTLabel        = matchStatisticsView.labelHomeSOT;
        homeFoulLabel       = matchStatisticsView.labelHomeFoul;
        homeYCardLabel      = matchStatisticsView.labelHomeYCard;
        homeRCardLabel      = matchStatisticsView.labelHomeRCard;
        homePCompLabel      = matchStatisticsView.labelHomePComp;
        homeCornerLabel     = matchStatisticsView.labelHomeCorner;
        homeOffsideLabel    = matchStatisticsView.labelHomeOffside;
        homeBPossLabel      = matchStatisticsView.labelHomeBPoss;
        statHomeContainer   = matchStatisticsView.containerStatHome;
        // Each stats container needs a UIWidget, whose height readjustStatCollider sets.
        homeWidget = statHomeContainer.GetComponent<UIWidget>();
        matchStatisticsView.logoClubHome.loadTexture("logo_" + data.clubHome.clubId);

        // Now Away!
        awayRatingLabel     = matchStatisticsView.labelAwayRating;
        awayBestLabel       = matchStatisticsView.labelAwayBest;
        awayShotLabel       = matchStatisticsView.labelAwayShot;
        awaySOTLabel        = matchStatisticsView.labelAwaySOT;
        awayFoulLabel       = matchStatisticsView.labelAwayFoul;
        awayYCardLabel      = matchStatisticsView.labelAwayYCard;
        awayRCardLabel      = matchStatisticsView.labelAwayRCard;
        awayPCompLabel      = matchStatisticsView.labelAwayPComp;
        awayCornerLabel     = matchStatisticsView.labelAwayCorner;
        awayOffsideLabel    = matchStatisticsView.labelAwayOffside;
        awayBPossLabel      = matchStatisticsView.labelAwayBPoss;
        statAwayContainer   = matchStatisticsView.containerStatAway;
        awayWidget = statAwayContainer.GetComponent<UIWidget>();
        matchStatisticsView.logoClubAway.loadTexture("logo_" + data.clubAway.clubId);

        // Ball Possession
        bPossSprite         = matchStatisticsView.spriteBPoss;

        // Base Sorry Edit bukan copy
        baseStat = matchStatisticsView.baseStatObjectView.gameObject;
        // The template stays hidden until processQueue turns it into the first home row.
        baseStat.SetActive(false);
        // Called only after both widgets are assigned, since it resizes them.
        readjustStatCollider();

        // Possession shows an even 50/50 split until updateBallPossession redraws it.
        homeBPossLabel.text = string.Format(Localization.Get("0000 General - Percent"), 50);
        awayBPossLabel.text = string.Format(Localization.Get("0000 General - Percent"), 50);
        bPossSprite.fillAmount = 0.5f;

        matchStatisticsView.logoCompetition.loadTexture(UtilMatch.GetCompLogo(data.compDetail.compId));
        matchStatisticsView.labelCompetition.text = UtilMatch.GetCompName(data.compDetail);

        matchStatisticsView.spriteBPossForeground.color = data.colorShirtHome;
        matchStatisticsView.spriteBPossBackground.color = data.colorShirtAway;

        // Marks the labels stale so the next updateStatistic fills them.
        viewUpdate();

        binded = true;
        // Row counters restart because the rows are redrawn into this view from the top.
        countStatHome = 0;
        countStatAway = 0;

        // Drawn rows go in front of pending ones and together become the new queue, so the next
        // updateStatistic draws every known event in its original order; processedStats then
        // starts empty.
        processedStats.AddRange(statsQueue);
        statsQueue = processedStats;
        processedStats = new List<string[]>();
    }

    public void viewUpdate() {
        updated = false;
    }

    /// <summary>
    /// Does nothing until bindView has run. It redraws the labels only when they are marked stale,
    /// then draws any queued rows; possession is handled by updateBallPossession.
    /// </summary>
    public void updateStatistic() {
        if (binded) {
            if (!updated) {
                homeRatingLabel.applyGradient = false;
                homeRatingLabel.color = UtilMatch.GetRatingColorTitle(homeRating, data);
                homeRatingLabel.text = UtilTextFormat.FormatNumber(homeRating, "n1");
                homeShotLabel.text = UtilTextFormat.FormatNumber(homeShot);
                homeSOTLabel.text = UtilTextFormat.FormatNumber(homeSOT);
                homeFoulLabel.text = UtilTextFormat.FormatNumber(homeFoul);
                homeYCardLabel.text = UtilTextFormat.FormatNumber(homeYCard);
                homeRCardLabel.text = UtilTextFormat.FormatNumber(homeRCard);
                homePCompLabel.text = UtilTextFormat.FormatNumber(homePComp);
                homeCornerLabel.text = UtilTextFormat.FormatNumber(homeCorner);
                homeOffsideLabel.text = UtilTextFormat.FormatNumber(homeOffside);
                homeBestLabel.text = homeBest;
                
                awayRatingLabel.applyGradient = false;
                awayRatingLabel.color = UtilMatch.GetRatingColorTitle(awayRating, data);
                awayRatingLabel.text = UtilTextFormat.FormatNumber(awayRating, "n1");
                awayShotLabel.text = UtilTextFormat.FormatNumber(awayShot);
                awaySOTLabel.text = UtilTextFormat.FormatNumber(awaySOT);
                awayFoulLabel.text = UtilTextFormat.FormatNumber(awayFoul);
                awayYCardLabel.text = UtilTextFormat.FormatNumber(awayYCard);
                awayRCardLabel.text = UtilTextFormat.FormatNumber(awayRCard);
                awayPCompLabel.text = UtilTextFormat.FormatNumber(awayPComp);
                awayCornerLabel.text = UtilTextFormat.FormatNumber(awayCorner);
                awayOffsideLabel.text = UtilTextFormat.FormatNumber(awayOffside);
                awayBestLabel.text = awayBest;
                
                updated = true;
            }

            if (statsQueue.Count > 0) {
                processQueue();
            }
        }
    }

    public void updateBallPossession() {
        // Unlike updateStatistic, this redraw does not check the stale flag.
        if (binded) {
            int total = homeBPoss + awayBPoss;
            if (lastBPossTotal != total) {
                // A home share above 50 rounds up, otherwise it rounds down, and away takes the
                // remainder, so the two always sum to 100. Example: home 2 and away 1 give 66.67,
                // shown as 67 and 33; home 1 and away 2 give 33.33, shown as 33 and 67.
                double fillAmount = homeBPoss * 100.0 / total;
                if (fillAmount > 50.0) fillAmount = Math.Ceiling(fillAmount); else fillAmount = Math.Floor(fillAmount);
                double remainingFillAmount = 100.0 - fillAmount;
                homeBPossLabel.text = string.Format(Localization.Get("0000 General - Percent"), fillAmount);
                awayBPossLabel.text = string.Format(Localization.Get("0000 General - Percent"), remainingFillAmount);
                bPossSprite.fillAmount = (float) fillAmount / 100.0f;
            }
        }
    }

    /// <summary>
    /// Queues one event row. It is drawn on a later updateStatistic while a view is bound, or after
    /// the next bindView if none is.
    /// </summary>
    public void addStatistic (int type, int[] sData, int turn) {
        // data sData [H/A],[playerId],[Subid]

        string icon = string.Empty;
        string nama = string.Empty;
        // An unknown type leaves the icon empty and memberId at -1, and that value is still used
        // for the name lookup.
        int memberId = -1;
        string time = UtilMatch.GetMatchTime(data, turn, false);

        switch (type) {
            case STATS_GOAL  :
                // Goal Stat
                icon = "match_icon_goal_01";
                memberId = sData[1];
                break;

            case STATS_YCARD  :
                // Kartu Kuning
                icon = "match_icon_yellow_card";
                memberId = sData[1];
                break;

            case STATS_RCARD  :
                // Kartu Merah
                icon = "match_icon_red_card_01";
                memberId = sData[1];
                break;

            case STATS_INJURY  :
                // cedera
                icon = "match_icon_injury_01";
                memberId = sData[1];
                break;

            case STATS_SUBS_IN :
                // Subs In
                icon = "match_icon_subs_in_01";
                // For a substitution in, the incoming player is the third entry rather than the
                // second.
                memberId = sData[2];
                break;

            case STATS_SUBS_OUT  :
                // Subs Out
                icon = "match_icon_subs_out_01";
                memberId = sData[1];
                break;

            case STATS_PENALTYGOAL  :
                // Goal through Penalty
                icon = "match_icon_penalty_goal_01";
                memberId = sData[1];
                break;

            case STATS_PENALTYFAIL:
                // Failing Penalty
                icon = "match_icon_penalty_fail_01";
                memberId = sData[1];
                break;
        }

        // A side of 0 means home and any other value means away. The member id is found in that
        // side's index array, and the name is taken from the same position in its name array.
        if (sData[0] == 0) {
            int index = UtilGeneral.GetArrayIndex(data.memberIndexHome, memberId);
            nama = data.matchNameHome[index];
            statsQueue.Add(new string[] { "HOME", icon, nama, time });
        } else {
            int index = UtilGeneral.GetArrayIndex(data.memberIndexAway, memberId);
            nama = data.matchNameAway[index];
            statsQueue.Add(new string[] { "AWAY", icon, nama, time });
        }

    }

    /// <summary>
    /// Draws each queued row. Home rows stack in the home container and away rows in the away
    /// container, 50 units apart going down, so the third home row sits at y = -100.
    /// </summary>
    private void processQueue() {
        foreach (string[] stat in statsQueue) {
            // Create
            GameObject obj = null;
            // Row layout is side, icon sprite name, player name and match time.
            bool isHome = stat[0].Equals("HOME");
            int locY = 0;
            Transform targetParent = null;
            if (isHome) {

                locY = -50 * countStatHome++;
                targetParent = statHomeContainer.transform;

            } else {
                locY = -50 * countStatAway++;
                targetParent = statAwayContainer.transform;
            }
            // After the increment, countStatHome is 1 only for the first home row, which reuses
            // the hidden template; away rows are always clones.
            if (countStatHome <= 1 && isHome == true) {
                obj = baseStat;
            } else {
                obj = (GameObject)GameObject.Instantiate(baseStat);
            }

            // Set Data
            obj.transform.parent = targetParent;
            obj.transform.localPosition = new Vector3(0, locY, 0);
            obj.transform.localScale = Vector3.one;
            obj.SetActive(true);
            MatchBaseStatsObjectView baseStatView = obj.GetComponent<MatchBaseStatsObjectView>();
            baseStatView.iconEvent.spriteName = stat[1];
            baseStatView.labelName.text = stat[2];
            // The time is inserted into a localised format string rather than shown raw.
            baseStatView.labelTime.text = string.Format(Localization.Get("1012 Stats - Time"), stat[3]);

            processedStats.Add(stat);
        }

        // Clearing after the loop rather than inside it keeps the enumeration valid; the
        // containers are then resized to the new row counts.
        statsQueue.Clear();
        readjustStatCollider();
    }

    /// <summary>
    /// Each container is at least 250 high and grows by 50 per row, so 7 rows give 350 and 3 rows
    /// give 250. The box colliders and the scrollbars of the parent UIScrollView are then updated,
    /// so each container's parent must carry a UIScrollView.
    /// </summary>
    public void readjustStatCollider() {
        homeWidget.height = Math.Max(250, countStatHome * 50);
        awayWidget.height = Math.Max(250, countStatAway * 50);

        NGUITools.UpdateWidgetCollider(homeWidget.GetComponent<BoxCollider>(), true);
        NGUITools.UpdateWidgetCollider(awayWidget.GetComponent<BoxCollider>(), true);

        homeWidget.transform.parent.GetComponent<UIScrollView>().UpdateScrollbars(true);
        awayWidget.transform.parent.GetComponent<UIScrollView>().UpdateScrollbars(true);
    }

    /// <summary>
    /// clubId 0 selects the home side and any other value away. The player is found by userId in
    /// that lineup and the labels are marked stale; null does nothing.
    /// </summary>
    public void setMOM (BaseMatchData.MatchMomData momData) {
        if (momData != null) {
            if (momData.clubId == 0) {
                int index = data.lineupHome.IndexOf(momData.userId);
                homeBest = data.matchNameHome[index];
            } else {
                int index = data.lineupAway.IndexOf(momData.userId);
                awayBest = data.matchNameAway[index];
            }
            viewUpdate();
        }
    }

    /// <summary>
    /// Looks in the home lineup first, then away; an id found in neither changes nothing. Unlike
    /// setMOM, it does not mark the labels stale.
    /// </summary>
    public void setMOM2(string mom) {
        if (data.lineupHome.Contains(mom)) {
            int index = data.lineupHome.IndexOf(mom);
            homeBest = data.matchNameHome[index];
        } else if (data.lineupAway.Contains(mom)) {
            int index = data.lineupAway.IndexOf(mom);
            awayBest = data.matchNameAway[index];
        }
    }

    /// <summary>
    /// Counts one side's rows, drawn or pending; endMatch uses this to skip events it already has.
    /// </summary>
    private int countKnownStats(string side) {
        int count = 0;
        foreach (string[] stat in processedStats) {
            if (stat[0].Equals(side)) count++;
        }
        foreach (string[] stat in statsQueue) {
            if (stat[0].Equals(side)) count++;
        }
        return count;
    }

    /// <summary>
    /// Replaces every running value with the end-of-match data, then lets setMOM2 replace one
    /// side's best player from data.mom.
    /// </summary>
    public void endMatch() {
        // Home Data
        homeRating = data.endData.homeStat.teamRating;
        homeBest = data.endData.homeStat.bestPerform;
        homeShot = data.endData.homeStat.shot;
        homeSOT = data.endData.homeStat.sot;
        homeFoul = data.endData.homeStat.foul;
        homeYCard = data.endData.homeStat.yellowCard;
        homeRCard = data.endData.homeStat.redCard;
        homePComp = data.endData.homeStat.passComp;
        homeCorner = data.endData.homeStat.corner;
        homeOffside = data.endData.homeStat.offside;
        homeBPoss = data.endData.homeStat.ballPoss;

        // Away Data
        awayRating = data.endData.awayStat.teamRating;
        awayBest = data.endData.awayStat.bestPerform;
        awayShot = data.endData.awayStat.shot;
        awaySOT = data.endData.awayStat.sot;
        awayFoul = data.endData.awayStat.foul;
        awayYCard = data.endData.awayStat.yellowCard;
        awayRCard = data.endData.awayStat.redCard;
        awayPComp = data.endData.awayStat.passComp;
        awayCorner = data.endData.awayStat.corner;
        awayOffside = data.endData.awayStat.offside;
        awayBPoss = data.endData.awayStat.ballPoss;

        setMOM2(data.mom);

        // Starts past the events already known for this side: with 3 home rows known and 5
        // end-of-match home events, only entries 3 and 4 are queued. This relies on the known rows
        // matching the first end-of-match events in order.
        for (int i = countKnownStats("HOME"); i < data.endData.homeStat.events.Count; i++) {
            string icon = string.Empty;
            string nama = data.endData.homeStat.events[i].name;
            string time = data.endData.homeStat.events[i].time;

            // Uses the same icon mapping as addStatistic; an unrecognised stat leaves the icon
            // empty.
            switch (data.endData.homeStat.events[i].stat) {
                case STATS_GOAL:
                    // Goal Stat
                    icon = "match_icon_goal_01";
                    break;

                case STATS_YCARD:
                    // Kartu Kuning
                    icon = "match_icon_yellow_card";
                    break;

                case STATS_RCARD:
                    // Kartu Merah
                    icon = "match_icon_red_card_01";
                    break;

                case STATS_INJURY:
                    // cedera
                    icon = "match_icon_injury_01";
                    break;

                case STATS_SUBS_IN:
                    // Subs In
                    icon = "match_icon_subs_in_01";
                    break;

                case STATS_SUBS_OUT:
                    // Subs Out
                    icon = "match_icon_subs_out_01";
                    break;

                case STATS_PENALTYGOAL:
                    // Goal through Penalty
                    icon = "match_icon_penalty_goal_01";
                    break;

                case STATS_PENALTYFAIL:
                    // Failing Penalty
                    icon = "match_icon_penalty_fail_01";
                    break;
            }

            statsQueue.Add(new string[] { "HOME", icon, nama, time });
        }

        // Same skip-and-queue logic as the home loop, applied to the away events.
        for (int i = countKnownStats("AWAY"); i < data.endData.awayStat.events.Count; i++) {
            string icon = string.Empty;
            string nama = data.endData.awayStat.events[i].name;
            string time = data.endData.awayStat.events[i].time;

            switch (data.endData.awayStat.events[i].stat) {
                case STATS_GOAL:
                    // Goal Stat
                    icon = "match_icon_goal_01";
                    break;

                case STATS_YCARD:
                    // Kartu Kuning
                    icon = "match_icon_yellow_card";
                    break;

                case STATS_RCARD:
                    // Kartu Merah
                    icon = "match_icon_red_card_01";
                    break;

                case STATS_INJURY:
                    // cedera
                    icon = "match_icon_injury_01";
                    break;

                case STATS_SUBS_IN:
                    // Subs In
                    icon = "match_icon_subs_in_01";
                    break;

                case STATS_SUBS_OUT:
                    // Subs Out
                    icon = "match_icon_subs_out_01";
                    break;

                case STATS_PENALTYGOAL:
                    // Goal through Penalty
                    icon = "match_icon_penalty_goal_01";
                    break;

                case STATS_PENALTYFAIL:
                    // Failing Penalty
                    icon = "match_icon_penalty_fail_01";
                    break;
            }

            statsQueue.Add(new string[] { "AWAY", icon, nama, time });
        }

        // Only the labels are marked stale; possession needs its own updateBallPossession call.
        viewUpdate();
    }

}
