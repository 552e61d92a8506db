/*
 * Tracks per-player match state for both teams and can mirror it into a statistics popup. There
 * are 16 slots per side, where slots 0–10 start on the pitch and 11–15 on the bench. Each slot
 * holds card or injury state, condition, substitution, rating and goals, and separate fields hold
 * the performance figures of the user's own player. Event methods such as addStatistic, setMOM and
 * setAllStat only change these arrays and clear the updated flag. updatePlayerStatistic then
 * redraws every row in one pass, and only when a view is bound and something changed. bindView
 * builds the rows and releaseBind drops them. endMatch replaces all state with final data and
 * forces a redraw.
 */
using System;
using UnityEngine;

public class MatchPlayerStats
{
    /// <summary>
    /// Card and injury states add up: yellow 1, red 2, injury 4. For example, a yellow followed by
    /// an injury gives 1 + 4 = 5, which is CSTATE_INJURY_YELLOW. Two yellows sum to 2 and display
    /// as CSTATE_RED.
    /// </summary>
    private const int CSTATE_NONE = 0;

    private const int CSTATE_YELLOW = 1;

    private const int CSTATE_RED = 2;

    private const int CSTATE_YELLOWRED = 3;

    private const int CSTATE_INJURY = 4;

    private const int CSTATE_INJURY_YELLOW = 5;

    private const int CSTATE_INJURY_RED = 6;

    private const int CSTATE_INJURY_YELLOWRED = 7;

    /// <summary>
    /// Substitution state per slot: untouched, came on, or went off. Each value picks the icon
    /// drawn in updatePlayerObject.
    /// </summary>
    private const int SUBSTATE_NONE = 0;

    private const int SUBSTATE_IN = 1;

    private const int SUBSTATE_OUT = 2;

    /// <summary>
    /// Shared match data that supplies lineups, names, shirt numbers, colours, rating data and the
    /// final end-of-match figures.
    /// </summary>
    private MatchData data;

    /// <summary>
    /// The player* fields hold figures for the user's own player, shown in the performance block by
    /// setPerformance.
    /// </summary>
    public int playerSaves;

    public int playerPasses;

    public int playerShots;

    public int playerTackles;

    public int playerFoul;

    public int playerAssist;

    public double playerRating;

    public int[] homeCStat;

    public int[] awayCStat;

    /// <summary>
    /// A condition of -1 hides the row's bar; endMatch stores 0–1 fractions that fill the bar.
    /// </summary>
    public float[] homeCondition;

    public float[] awayCondition;

    public int[] homeSubsState;

    public int[] awaySubsState;

    /// <summary>
    /// Substitution times are display text built from the localized time template, not raw numbers.
    /// </summary>
    public string[] homeSubsTime;

    public string[] awaySubsTime;

    /// <summary>
    /// A rating of exactly 0.0 means "no rating" and draws a blank label.
    /// </summary>
    public double[] homeRating;

    public double[] awayRating;

    public int[] homeGoal;

    public int[] awayGoal;

    /// <summary>
    /// Active means currently on the pitch; it decides whether the name is drawn in the enable or
    /// the disable colour.
    /// </summary>
    public bool[] homeActive;

    public bool[] awayActive;

    private UILabel performanceName;

    private UILabel performanceSaves;

    private UILabel performancePasses;

    private UILabel performanceShots;

    private UILabel performanceTackles;

    private UILabel performanceFoul;

    private UILabel performanceAssist;

    private UILabel performanceRating;

    /// <summary>
    /// Row objects that bindView instantiates, one per slot and side. They are null while unbound.
    /// </summary>
    private GameObject[] homePlayer;

    private GameObject[] awayPlayer;

    /// <summary>
    /// When false, the rows are out of date; updatePlayerStatistic redraws them and sets this back
    /// to true.
    /// </summary>
    private bool updated;

    /// <summary>
    /// True between bindView and releaseBind; every widget write that checks it is skipped while it
    /// is false.
    /// </summary>
    private bool binded;

    /// <summary>
    /// Slot index of the man of the match on each side, or -1 for none.
    /// </summary>
    private int homeMOM;

    private int awayMOM;

    /// <summary>
    /// Colour pairs are cached once from UtilColor: the *You colours mark the user's row and the
    /// *Mom colours mark another man of the match.
    /// </summary>
    private Color sigYou;

    private Color sigMom;

    private Color hlgYou;

    private Color hlgMom;

    private Color lblYou;

    private Color lblMom;

    /// <summary>
    /// updated starts as true, so nothing is drawn until bindView or an event marks the state
    /// dirty.
    /// </summary>
    public MatchPlayerStats(MatchData mData)
    {
        UtilColor ucolor = UtilColor.GetInstance();
        this.sigYou = ucolor.colorMatchStatSigYou;
        this.sigMom = ucolor.colorMatchStatSigMom;
        this.hlgYou = ucolor.colorMatchStatHlgYou;
        this.hlgMom = ucolor.colorMatchStatHlgMom;
        this.lblYou = ucolor.colorMatchStatLblYou;
        this.lblMom = ucolor.colorMatchStatLblMom;

        this.data = mData;
        this.updated = true;
        this.binded = false;
        this.playerSaves = 0;
        this.playerPasses = 0;
        this.playerShots = 0;
        this.playerTackles = 0;
        this.playerFoul = 0;
        this.playerAssist = 0;
        this.playerRating = 0.0;
        this.homeCStat = new int[16];
        this.awayCStat = new int[16];
        this.homeCondition = new float[16];
        this.awayCondition = new float[16];
        this.homeSubsState = new int[16];
        this.awaySubsState = new int[16];
        this.homeSubsTime = new string[16];
        this.awaySubsTime = new string[16];
        this.homeRating = new double[16];
        this.awayRating = new double[16];
        this.homeGoal = new int[16];
        this.awayGoal = new int[16];
        this.homeActive = new bool[16];
        this.awayActive = new bool[16];
        this.binded = false;
        this.homeMOM = -1;
        this.awayMOM = -1;
        for (int i = 0; i < 16; i++)
        {
            this.homeCStat[i] = 0;
            this.awayCStat[i] = 0;
            // Both lineups must have at least 16 entries. A player found in the injury map starts
            // the match showing CSTATE_INJURY.
            string uid = this.data.lineupHome[i];
            if (this.data.playerInjuryHome.ContainsKey(uid))
            {
                this.homeCStat[i] = CSTATE_INJURY;
            }
            uid = this.data.lineupAway[i];
            if (this.data.playerInjuryAway.ContainsKey(uid))
            {
                this.awayCStat[i] = CSTATE_INJURY;
            }
            // -1 keeps condition bars hidden until endMatch supplies real values.
            this.homeCondition[i] = -1f;
            this.awayCondition[i] = -1f;
            this.homeSubsState[i] = SUBSTATE_NONE;
            this.awaySubsState[i] = SUBSTATE_NONE;
            this.homeRating[i] = 0.0;
            this.awayRating[i] = 0.0;
            this.homeGoal[i] = 0;
            this.awayGoal[i] = 0;
            // Slots 0–10 are the starting eleven and begin active; bench slots 11–15 begin
            // inactive.
            this.homeActive[i] = (i < 11);
            this.awayActive[i] = (i < 11);
        }
    }

    /// <summary>
    /// Only drops widget references and stops drawing. The match data arrays are kept and the row
    /// objects are not destroyed here.
    /// </summary>
    public void releaseBind()
    {
        this.binded = false;
        this.performanceName = null;
        this.performanceSaves = null;
        this.performancePasses = null;
        this.performanceShots = null;
        this.performanceTackles = null;
        this.performanceFoul = null;
        this.performanceAssist = null;
        this.performanceRating = null;
        this.homePlayer = null;
        this.awayPlayer = null;
    }
    /// <summary>
    /// Requires popupContent to carry a MatchStatisticsPopupObject. For each slot it clones the
    /// template row twice, home at x = -224 and away at x = 224, with y = -50·i; for example, slot
    /// 3 sits at y = -150. The template is destroyed at the end, so a view can be bound only once.
    /// </summary>
    public void bindView(GameObject popupContent)
    {
        // binded is set before the loop so the toggleHome/toggleAway calls inside it recolour the
        // new rows.
        this.binded = true;
        MatchPlayerStatsView statsView = popupContent.GetComponent<MatchStatisticsPopupObject>().playerStatsView;
        Transform container = statsView.containerPlayer;
        this.performanceName = statsView.labelPerformanceName;
        this.performanceSaves = statsView.labelPerformanceSaves;
        this.performancePasses = statsView.labelPerformancePasses;
        this.performanceShots = statsView.labelPerformanceShots;
        this.performanceTackles = statsView.labelPerformanceTackles;
        this.performanceFoul = statsView.labelPerformanceFoul;
        this.performanceAssist = statsView.labelPerformanceAssists;
        this.performanceRating = statsView.labelPerformanceRating;
        // The name stays "None" unless the user's slot is found on the pitch.
        this.performanceName.text = Localization.Get("0000 General - None");
        this.homePlayer = new GameObject[16];
        this.awayPlayer = new GameObject[16];
        bool activePlayerFound = false;
        for (int i = 0; i < 16; i++)
        {
            GameObject gameObjectHome = UtilGeneral.ShowPrefab(statsView.blockPlayerRatingView.gameObject, container, new Vector3(-224f, (float)(i * -50)));
            MatchBlockPlayerRatingView viewHome = gameObjectHome.GetComponent<MatchBlockPlayerRatingView>();
            viewHome.labelNumber.text = UtilTextFormat.FormatNumber((long)this.data.shirtNumberHome[i]);
            viewHome.labelName.text = this.data.matchNameHome[i];
            this.homePlayer[i] = gameObjectHome;
            gameObjectHome.SetActive(true);
            GameObject gameObjectAway = UtilGeneral.ShowPrefab(statsView.blockPlayerRatingView.gameObject, container, new Vector3(224f, (float)(i * -50)));
            MatchBlockPlayerRatingView viewAway = gameObjectAway.GetComponent<MatchBlockPlayerRatingView>();
            viewAway.labelNumber.text = UtilTextFormat.FormatNumber((long)this.data.shirtNumberAway[i]);
            viewAway.labelName.text = this.data.matchNameAway[i];
            this.awayPlayer[i] = gameObjectAway;
            gameObjectAway.SetActive(true);
            bool found = false;
            MatchBlockPlayerRatingView view = null;
            // Home is checked first, so a slot marks at most one side's row as the user's.
            if (this.data.isActivePlayer(0, i))
            {
                // The name is set only when the user is a starter or an active substitute, but the
                // "You" markers below are applied either way.
                if (i < 11 || this.homeActive[i])
                {
                    activePlayerFound = true;
                    this.performanceName.text = this.data.matchNameHome[i];
                }
                found = true;
                view = viewHome;
            }
            else
            {
                if (this.data.isActivePlayer(1, i))
                {
                    if (i < 11 || this.awayActive[i])
                    {
                        activePlayerFound = true;
                        this.performanceName.text = this.data.matchNameAway[i];
                    }
                    found = true;
                    view = viewAway;
                }
            }
            if (found)
            {
                view.spriteSignature.gameObject.SetActive(true);
                view.spriteSignature.color = this.sigYou;
                view.spriteHighlight.gameObject.SetActive(true);
                view.spriteHighlight.color = this.hlgYou;
                view.labelPlayer.gameObject.SetActive(true);
                view.labelPlayer.text = Localization.Get("1012 Stats - You");
                view.labelPlayer.color = this.lblYou;
            }
            // Applies the stored active flags so bench players' names start in the disable colour.
            this.toggleHome(i, this.homeActive[i]);
            this.toggleAway(i, this.awayActive[i]);
        }
        // The template is removed after cloning; clearing the reference means any later bindView
        // on this view fails.
        UnityEngine.Object.Destroy(statsView.blockPlayerRatingView.gameObject);
        statsView.blockPlayerRatingView = null;
        // Real performance figures are shown only when the user is on the pitch; otherwise every
        // performance field reads "None".
        if (activePlayerFound)
        {
            this.setPerformance();
        }
        else
        {
            this.setDefaultPerformance();
        }
        // Marks the state dirty so the next updatePlayerStatistic draws every row.
        this.setAllStat();
        // 16 rows at 50 units each give 16 × 50 = 800, which is why the container height is 800.
        container.GetComponent<UIWidget>().height = 800;
        NGUITools.UpdateWidgetCollider(container.gameObject);
        // The scroll view refreshes after the resize so its scrollbars and position match the new
        // content height.
        container.parent.GetComponent<UIScrollView>().UpdateScrollbars(true);
        container.parent.GetComponent<UIScrollView>().UpdatePosition();
    }

    /// <summary>
    /// The active flag is always stored; the name colour changes only when a view is bound.
    /// </summary>
    public void toggleHome (int idx, bool enable)
    {
        if (this.binded)
        {
            Color labelColor = (!enable) ? this.data.colorDisable : this.data.colorEnable;
            this.homePlayer[idx].GetComponent<MatchBlockPlayerRatingView>().labelName.color = labelColor;
        }
        this.homeActive[idx] = enable;
    }
    public void toggleAway (int idx, bool enable)
    {
        if (this.binded)
        {
            Color labelColor = (!enable) ? this.data.colorDisable : this.data.colorEnable;
            this.awayPlayer[idx].GetComponent<MatchBlockPlayerRatingView>().labelName.color = labelColor;
        }
        this.awayActive[idx] = enable;
    }
    /// <summary>
    /// Only marks the state dirty; the actual drawing happens in updatePlayerStatistic.
    /// </summary>
    public void setAllStat ()
    {
        this.updated = false;
    }

    /// <summary>
    /// Home takes precedence: if both sides have a man of the match, only the home row is
    /// decorated. The row gets the "You" colours when its lineup id equals data.userId and the MoM
    /// colours otherwise.
    /// </summary>
    private void updateMOM ()
    {
        if (this.binded && (this.homeMOM != -1 || this.awayMOM != -1))
        {
            GameObject playerObject = null;
            bool isYouMom = false;
            if (this.homeMOM != -1)
            {
                playerObject = this.homePlayer[this.homeMOM];
                isYouMom = this.data.lineupHome[this.homeMOM].Equals(this.data.userId);
            }
            else
            {
                if (this.awayMOM != -1)
                {
                    playerObject = this.awayPlayer[this.awayMOM];
                    isYouMom = this.data.lineupAway[this.awayMOM].Equals(this.data.userId);
                }
            }
            MatchBlockPlayerRatingView view = playerObject.GetComponent<MatchBlockPlayerRatingView>();
            view.iconMoM.SetActive(true);
            view.spriteSignature.gameObject.SetActive(true);
            view.spriteHighlight.gameObject.SetActive(true);
            view.labelPlayer.gameObject.SetActive(true);
            if (isYouMom)
            {
                view.spriteSignature.color = this.sigYou;
                view.spriteHighlight.color = this.hlgYou;
                view.labelPlayer.text = Localization.Get("1012 Stats - You");
                view.labelPlayer.color = this.lblYou;
            }
            else
            {
                view.spriteSignature.color = this.sigMom;
                view.spriteHighlight.color = this.hlgMom;
                view.labelPlayer.text = Localization.Get("1012 Stats - Mom");
                view.labelPlayer.color = this.lblMom;
            }
        }
    }

    /// <summary>
    /// clubId 0 means home and anything else means away. A userId missing from that lineup makes
    /// IndexOf return -1, which clears that side.
    /// </summary>
    public void setMOM (BaseMatchData.MatchMomData momData)
    {
        if (momData != null)
        {
            if (momData.clubId == 0)
            {
                this.homeMOM = this.data.lineupHome.IndexOf(momData.userId);
            }
            else
            {
                this.awayMOM = this.data.lineupAway.IndexOf(momData.userId);
            }
            this.updated = false;
        }
    }

    /// <summary>
    /// Searches home before away. If the id is in neither lineup, both indices keep their values
    /// but the state is still marked dirty.
    /// </summary>
    public void setMOM2 (string mom)
    {
        if (this.data.lineupHome.Contains(mom))
        {
            this.homeMOM = this.data.lineupHome.IndexOf(mom);
        }
        else if (this.data.lineupAway.Contains(mom))
        {
            this.awayMOM = this.data.lineupAway.IndexOf(mom);
        }
        this.updated = false;
    }

    /// <summary>
    /// Redraws only when bound and dirty, so many events between calls cost one redraw.
    /// </summary>
    public void updatePlayerStatistic ()
    {
        if (this.binded && !this.updated)
        {
            for (int i = 0; i < 16; i++)
            {
                this.updateHome(i);
                this.updateAway(i);
            }
            this.updateMOM();
            this.updated = true;
        }
    }

    /// <summary>
    /// The index is ignored; marking the state dirty causes every row to be redrawn.
    /// </summary>
    public void setHomePlayerStat (int idx)
    {
        this.updated = false;
    }
    public void setAwayPlayerStat (int idx)
    {
        this.updated = false;
    }

    /// <summary>
    /// Needs a bound view, because homePlayer is null after releaseBind.
    /// </summary>
    public void updateHome (int idx)
    {
        this.updatePlayerObject(idx, this.homePlayer[idx], this.homeCStat, this.homeCondition, this.homeSubsState, this.homeSubsTime, this.homeRating, this.homeGoal);
    }
    public void updateAway (int idx)
    {
        this.updatePlayerObject(idx, this.awayPlayer[idx], this.awayCStat, this.awayCondition, this.awaySubsState, this.awaySubsTime, this.awayRating, this.awayGoal);
    }

    /// <summary>
    /// Has no binded check and writes the labels directly, so it relies on being called while
    /// bound, as bindView does.
    /// </summary>
    private void setDefaultPerformance ()
    {
        this.performanceSaves.text = Localization.Get("0000 General - None");
        this.performancePasses.text = Localization.Get("0000 General - None");
        this.performanceShots.text = Localization.Get("0000 General - None");
        this.performanceTackles.text = Localization.Get("0000 General - None");
        this.performanceFoul.text = Localization.Get("0000 General - None");
        this.performanceAssist.text = Localization.Get("0000 General - None");
        this.performanceRating.text = Localization.Get("0000 General - None");
    }
    /// <summary>
    /// Turns off the label gradient and uses a flat colour picked from the rating.
    /// </summary>
    public void setPerformance ()
    {
        if (this.binded)
        {
            this.performanceSaves.text = UtilTextFormat.FormatNumber((long)this.playerSaves);
            this.performancePasses.text = UtilTextFormat.FormatNumber((long)this.playerPasses);
            this.performanceShots.text = UtilTextFormat.FormatNumber((long)this.playerShots);
            this.performanceTackles.text = UtilTextFormat.FormatNumber((long)this.playerTackles);
            this.performanceFoul.text = UtilTextFormat.FormatNumber((long)this.playerFoul);
            this.performanceAssist.text = UtilTextFormat.FormatNumber((long)this.playerAssist);
            this.performanceRating.text = UtilTextFormat.FormatNumber(this.playerRating, "n1");
            this.performanceRating.applyGradient = false;
            this.performanceRating.color = UtilMatch.GetRatingColorTitle(this.playerRating, this.data);
        }
    }

    /// <summary>
    /// sData[0] is the side (0 = home), sData[1] is a member index mapped to a slot through
    /// memberIndexHome/memberIndexAway, and for substitutions sData[2] is the incoming member. turn
    /// is used only to build the substitution time.
    /// </summary>
    public void addStatistic (int type, int[] sData, int turn)
    {
        int idx = -1;
        bool homeAway;
        if (sData[0] == 0)
        {
            homeAway = true;
            idx = UtilGeneral.GetArrayIndex<int>(this.data.memberIndexHome, sData[1]);
        }
        else
        {
            homeAway = false;
            idx = UtilGeneral.GetArrayIndex<int>(this.data.memberIndexAway, sData[1]);
        }
        switch (type)
        {
            case MatchStatistic.STATS_GOAL: // GOAL
                {
                    if (homeAway)
                    {
                        this.homeGoal[idx] += 1;
                    }
                    else
                    {
                        this.awayGoal[idx] += 1;
                    }
                }
                break;
            // Cards and injuries add to the state code, following the additive scheme of the
            // CSTATE constants.
            case MatchStatistic.STATS_YCARD: // YELLOW CARD
                {
                    if (homeAway)
                    {
                        this.homeCStat[idx] += CSTATE_YELLOW;
                    }
                    else
                    {
                        this.awayCStat[idx] += CSTATE_YELLOW;
                    }
                }
                break;
            case MatchStatistic.STATS_RCARD: // RED CARD
                {
                    if (homeAway)
                    {
                        this.homeCStat[idx] += CSTATE_RED;
                    }
                    else
                    {
                        this.awayCStat[idx] += CSTATE_RED;
                    }
                }
                break;
            case MatchStatistic.STATS_INJURY: // INJURY
                {
                    if (homeAway)
                    {
                        this.homeCStat[idx] += CSTATE_INJURY;
                    }
                    else
                    {
                        this.awayCStat[idx] += CSTATE_INJURY;
                    }
                }
                break;
            case MatchStatistic.STATS_SUBS_OUT: // SUBSTITUTION
                {
                    int idxChange;
                    string time;
                    if (homeAway)
                    {
                        // idx is the player going off and idxChange the one coming on; both rows
                        // get the same formatted match time.
                        idxChange = UtilGeneral.GetArrayIndex<int>(this.data.memberIndexHome, sData[2]);
                        this.homeSubsState[idx] = SUBSTATE_OUT;
                        this.homeSubsState[idxChange] = SUBSTATE_IN;
                        time = UtilMatch.GetMatchTime(this.data, turn, false);
                        this.homeSubsTime[idx] = string.Format(Localization.Get("1012 Stats - Time"), time);
                        this.homeSubsTime[idxChange] = string.Format(Localization.Get("1012 Stats - Time"), time);
                        // The incoming player's rating starts at 6.0, so the label shows "6.0"
                        // instead of staying blank.
                        this.homeRating[idxChange] = 6.0;
                        // Swapping the active flags recolours both names when the view is bound.
                        this.toggleHome(idx, false);
                        this.toggleHome(idxChange, true);
                        this.setHomePlayerStat(idxChange);
                        // When the incoming player is the user's, the performance block switches
                        // to them with rating 6.0; the other counters are left as they were.
                        if (this.data.isActivePlayer(0, idxChange))
                        {
                            this.setPerformanceName(this.data.matchNameHome[idxChange]);
                            this.playerRating = 6.0;
                            this.setPerformance();
                        }
                    }
                    else
                    {
                        idxChange = UtilGeneral.GetArrayIndex<int>(this.data.memberIndexAway, sData[2]);
                        this.awaySubsState[idx] = SUBSTATE_OUT;
                        this.awaySubsState[idxChange] = SUBSTATE_IN;
                        time = UtilMatch.GetMatchTime(this.data, turn, false);
                        this.awaySubsTime[idx] = string.Format(Localization.Get("1012 Stats - Time"), time);
                        this.awaySubsTime[idxChange] = string.Format(Localization.Get("1012 Stats - Time"), time);
                        this.awayRating[idxChange] = 6.0;
                        this.toggleAway(idx, false);
                        this.toggleAway(idxChange, true);
                        this.setAwayPlayerStat(idxChange);
                        if (this.data.isActivePlayer(1, idxChange))
                        {
                            this.setPerformanceName(this.data.matchNameAway[idxChange]);
                            this.playerRating = 6.0;
                            this.setPerformance();
                        }
                    }
                }
                break;
        }
        // Every event type ends by marking the state dirty for the next redraw.
        if (homeAway)
        {
            this.setHomePlayerStat(idx);
        }
        else
        {
            this.setAwayPlayerStat(idx);
        }
    }

    /// <summary>
    /// Scans slots 0–15, checking home before away at each index, and takes the first positive
    /// rating in ratingData[0] that belongs to the user's player. Only playerRating changes; the
    /// per-slot rating arrays are not touched.
    /// </summary>
    public void updatePlayerRating ()
    {
        bool found = false;
        for (int i = 0; i < 16; i++)
        {
            if (this.data.ratingData[0].ratingHome[i] > 0.0 && this.data.isActivePlayer(0, i))
            {
                this.playerRating = this.data.ratingData[0].ratingHome[i];
                found = true;
                break;
            }
            if (this.data.ratingData[0].ratingAway[i] > 0.0 && this.data.isActivePlayer(1, i))
            {
                this.playerRating = this.data.ratingData[0].ratingAway[i];
                found = true;
                break;
            }
        }
        if (found)
        {
            this.setPerformance();
        }
    }

    /// <summary>
    /// Overwrites every slot with the final figures from data.endData and then redraws immediately.
    /// </summary>
    public void endMatch ()
    {
        for (int i = 0; i < 16; i++)
        {
            this.homeCStat[i] = this.data.endData.homePlayerStat[i].cstate;
            // Condition arrives as a percentage and is stored as a fraction for the fill amount;
            // for example, 75 becomes 0.75.
            this.homeCondition[i] = this.data.endData.homePlayerStat[i].condition / 100f;
            this.homeSubsState[i] = this.data.endData.homePlayerStat[i].subState;
            this.homeSubsTime[i] = this.data.endData.homePlayerStat[i].subTime;
            this.homeRating[i] = this.data.endData.homePlayerStat[i].rating;
            this.homeGoal[i] = this.data.endData.homePlayerStat[i].goalCount;
            // Active is starter XOR substituted: a starter subbed off (true ^ true) ends inactive,
            // a bench player subbed on (false ^ true) ends active, and an unused substitute stays
            // inactive.
            this.toggleHome(i, i < 11 ^ this.homeSubsState[i] != 0);
            this.awayCStat[i] = this.data.endData.awayPlayerStat[i].cstate;
            this.awayCondition[i] = this.data.endData.awayPlayerStat[i].condition / 100f;
            this.awaySubsState[i] = this.data.endData.awayPlayerStat[i].subState;
            this.awaySubsTime[i] = this.data.endData.awayPlayerStat[i].subTime;
            this.awayRating[i] = this.data.endData.awayPlayerStat[i].rating;
            this.awayGoal[i] = this.data.endData.awayPlayerStat[i].goalCount;
            this.toggleAway(i, i < 11 ^ this.awaySubsState[i] != 0);
            // The user's slot also refills the performance counters and rating from the final
            // stats.
            if (this.data.isActivePlayer(0, i))
            {
                this.setPerformanceName(this.data.endData.homePlayerStat[i].name);
                this.playerSaves = this.data.endData.homePlayerStat[i].save;
                this.playerPasses = this.data.endData.homePlayerStat[i].pass;
                this.playerShots = this.data.endData.homePlayerStat[i].shot;
                this.playerTackles = this.data.endData.homePlayerStat[i].tackle;
                this.playerFoul = this.data.endData.homePlayerStat[i].foul;
                this.playerAssist = this.data.endData.homePlayerStat[i].assist;
                this.playerRating = this.data.endData.homePlayerStat[i].rating;
                this.setPerformance();
            }
            else
            {
                if (this.data.isActivePlayer(1, i))
                {
                    this.setPerformanceName(this.data.endData.awayPlayerStat[i].name);
                    this.playerSaves = this.data.endData.awayPlayerStat[i].save;
                    this.playerPasses = this.data.endData.awayPlayerStat[i].pass;
                    this.playerShots = this.data.endData.awayPlayerStat[i].shot;
                    this.playerTackles = this.data.endData.awayPlayerStat[i].tackle;
                    this.playerFoul = this.data.endData.awayPlayerStat[i].foul;
                    this.playerAssist = this.data.endData.awayPlayerStat[i].assist;
                    this.playerRating = this.data.endData.awayPlayerStat[i].rating;
                    this.setPerformance();
                }
            }
        }
        // Resets the man of the match from data.mom and forces a redraw; the redraw is still
        // skipped when no view is bound.
        this.setMOM2(this.data.mom);
        this.updated = false;
        this.updatePlayerStatistic();
    }

    private void setPerformanceName (string name)
    {
        if (this.binded)
        {
            this.performanceName.text = name;
        }
    }

    /// <summary>
    /// Draws one row from the slot's values: event icon, condition bar, substitution icon and time,
    /// rating and goals.
    /// </summary>
    private void updatePlayerObject (int idx, GameObject playerObject, int[] cState, float[] condition, int[] subsState, string[] subsTime, double[] rating, int[] goals)
    {
        MatchBlockPlayerRatingView view = playerObject.GetComponent<MatchBlockPlayerRatingView>();
        // event
        if (cState[idx] == CSTATE_NONE)
        {
            view.iconEvent.SetActive(false);
        }
        else
        {
            string eventSpriteName = string.Empty;
            switch (cState[idx])
            {
                case CSTATE_YELLOW: // YELLOW CARD
                    eventSpriteName = "match_icon_yellow_card";
                    break;
                case CSTATE_RED: // RED CARD
                    eventSpriteName = "match_icon_red_card_01";
                    break;
                case CSTATE_YELLOWRED: // YELLOW to RED CARD
                    eventSpriteName = "match_icon_accumulation_card_01";
                    break;
                case CSTATE_INJURY: // INJURY
                    eventSpriteName = "match_icon_injury_01";
                    break;
                case CSTATE_INJURY_YELLOW: // YELLOW + INJURY
                    eventSpriteName = "match_icon_injury_02";
                    break;
                case CSTATE_INJURY_RED: // RED + INJURY
                    eventSpriteName = "match_icon_injury_03";
                    break;
                case CSTATE_INJURY_YELLOWRED: // YELLOW + RED + INJURY
                    eventSpriteName = "match_icon_injury_04";
                    break;
            }
            view.iconEvent.SetActive(true);
            view.iconEvent.GetComponent<UISprite>().spriteName = eventSpriteName;
        }
        // Condition
        if (condition[idx] < 0f)
        {
            view.progressBar.SetActive(false);
        }
        else
        {
            view.progressBar.SetActive(true);
            view.spriteProgressBarForeground.fillAmount = condition[idx];
            view.spriteProgressBarForeground.color = UtilMatch.GetConditionColor(condition[idx], data);
        }
        // Substitution
        if (subsState[idx] == SUBSTATE_NONE)
        {
            view.iconSubs.SetActive(false);
            view.labelSubsTime.text = string.Empty;
        }
        else
        {
            view.iconSubs.SetActive(true);
            view.labelSubsTime.text = subsTime[idx];
            // Substitution rows show the stored time text next to an in or out icon.
            if (subsState[idx] == SUBSTATE_IN)
            {
                view.iconSubs.GetComponent<UISprite>().spriteName = "match_icon_subs_in_01";
            }
            else
            {
                if (subsState[idx] == SUBSTATE_OUT)
                {
                    view.iconSubs.GetComponent<UISprite>().spriteName = "match_icon_subs_out_01";
                }
            }
        }
        // Rating
        if (rating[idx] == 0.0)
        {
            view.labelRating.text = string.Empty;
        }
        else
        {
            view.labelRating.text = UtilTextFormat.FormatNumber(rating[idx], "n1");
            view.labelRating.color = UtilMatch.GetRatingColorBase(rating[idx], data);
        }
        // Goals
        if (goals[idx] == 0)
        {
            view.labelGoals.text = string.Empty;
        }
        else
        {
            view.labelGoals.text = UtilTextFormat.FormatNumber((long)goals[idx]);
        }
    }
}
