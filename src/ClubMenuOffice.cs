/*
 * Fills the club office panel with the club's fame, its member count against the configured
 * maximum, its all-time match record and the current season label. It also sets one progression
 * widget per competition slot. OnEnable enables the footer action and calls refresh, which does
 * nothing before Awake has run or while the user has no club data.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClubMenuOffice : MonoBehaviour
{
    public ClubScreen screen;

    public UILabel fameLabel;
    public UILabel memberLabel;
    public UILabel recMatchLabel;
    public UILabel recWinLabel;
    public UILabel recDrawLabel;
    public UILabel recLoseLabel;
    public UILabel recGoalLabel;
    public UILabel recConcdLabel;
    public UILabel recGDiffLabel;
    public UILabel seasonLabel;
    public List<ClubItemProgression> seasonProgression;

    private UserSelf user;
    private BaseSystemConfig systemConfig;
    private bool isInit;

    private void Awake()
    {
        user = UserSelf.GetInstance();
        systemConfig = SystemConfig.GetInstance().config;
        isInit = true;
    }

    private void OnEnable()
    {
        screen.footer.enableAction();
        refresh();
    }

    public void refresh()
    {
        BaseClubData club = user.clubData;
        if (!isInit || club == null)
        {
            return;
        }

        BaseClubData.ClubHistory all = club.historyAll;
        // The member limit is always read from the pro club config section.
        string membersValue = string.Format(Localization.Get("0000 General - Value Limit"),
            club.numMembers,
            systemConfig.confProClubs.maxMembers);
        memberLabel.text = membersValue;

        fameLabel.text = UtilTextFormat.FormatNumber(club.totalRep);
        recMatchLabel.text = UtilTextFormat.FormatNumber(all.play);
        recWinLabel.text = UtilTextFormat.FormatNumber(all.win);
        recDrawLabel.text = UtilTextFormat.FormatNumber(all.draw);
        recLoseLabel.text = UtilTextFormat.FormatNumber(all.lose);
        recGoalLabel.text = UtilTextFormat.FormatNumber(all.goal);
        recConcdLabel.text = UtilTextFormat.FormatNumber(all.conceded);
        // Goal difference is derived from the totals, for example 30 goals and 12 conceded show
        // 18.
        recGDiffLabel.text = UtilTextFormat.FormatNumber(all.goal - all.conceded);
        seasonLabel.text = UtilTextFormat.GetSeasonString(club.seasonID);

        int seasonCurrentCount = club.competitions.Count;
        // Slots past the number of competitions are given null so they do not show stale data;
        // competitions beyond the slot count are not shown.
        for (int i = 0; i < seasonProgression.Count; i++)
        {
            if (i < seasonCurrentCount)
            {
                seasonProgression[i].setProgression(club.competitions[i]);
            }
            else
            {
                seasonProgression[i].setProgression(null);
            }

            seasonProgression[i].refresh();
        }
    }
}
