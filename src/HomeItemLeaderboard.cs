/*
 * Cycles the fame leaderboards through one eight row panel. setItem loads the boards, shows one
 * paging dot per board and draws the first. showLeaderboard draws the board at shownIndex, then
 * advances shownIndex and sets timeUpdate. updateSwitchLeaderboard compares timeUpdate with the
 * current timestamp to decide when to draw the next board.
 */
using UnityEngine;
using System.Collections.Generic;

public class HomeItemLeaderboard : MonoBehaviour
{
    public const int TIME_SWITCH = 3;

    public UILabel[] playerRankLabel;
    public UILabel[] playerNameLabel;
    public UILabel[] playerFameLabel;
    public UILabel compNameLabel;

    public UISprite[] pagingSprites;

    private List<BaseLeaderboardData> leaderboardData;
    private int shownIndex;
    /// <summary>
    /// Timestamp after which updateSwitchLeaderboard redraws; it is int.MaxValue when there is a
    /// single board.
    /// </summary>
    private int timeUpdate;

    public void updateSwitchLeaderboard()
    {
        if(timeUpdate < UtilTime.GetCurrentTimestamp())
        {
            showLeaderboard();
        }
    }

    public void setItem()
    {
        shownIndex      = 0;
        leaderboardData = FameLeaderboardGetter.GetInstance().getLeaderboardData();

        int i = 0;
        for (; i < leaderboardData.Count; ++i)
        {
            pagingSprites[i].gameObject.SetActive(true);
        }
        for (; i < 3; ++i)
        {
            pagingSprites[i].gameObject.SetActive(false);
        }

        showLeaderboard();
    }

    public void showLeaderboard()
    {
        UtilColor color = UtilColor.GetInstance();

        for (int p = 0; p < leaderboardData.Count; ++p)
        {
            if (p == shownIndex)
            {
                pagingSprites[p].color = color.colorPagingCurrent;
            }
            else
            {
                pagingSprites[p].color = color.colorPagingDefault;
            }
        }

        BaseLeaderboardData data   = leaderboardData[shownIndex];
        Color selfColor            = color.colorLabelSelf;
        Color defaultColor         = color.colorLabelDefault;
        
        compNameLabel.text         = data.categoryName;
        // Shows at most 8 rows. For example, lastIndex 3 gives maxIdx 3, and rows 4 to 7 are
        // blanked further down.
        int maxIdx                 = Mathf.Min(8, data.lastIndex + 1) - 1;
        int selfSwapIdx            = maxIdx;
        int selfIdx                = data.selfIndex;

        int i                      = 0;
        for (; i <= maxIdx; i++)
        {
            int idx                            = i;
            // When the user sits below the shown rows, the last row shows the user instead. For
            // example, lastIndex 20 and selfIndex 15 give maxIdx 7, so row 7 draws
            // rankDataList[15].
            if(i == selfSwapIdx && data.selfIndex > selfSwapIdx)
            {
                idx                            = selfIdx;
            }

            BaseLeaderboardData.FameRank rank  = data.rankDataList[idx];

            playerRankLabel[i].text        = string.Format(Localization.Get("0000 General - Rank"), rank.rank);
            playerNameLabel[i].text        = rank.name;
            playerFameLabel[i].text        = UtilTextFormat.FormatNumber(rank.fame);

            // The highlight compares the entry's own index field with selfIndex, not with the row
            // number, because a swapped row sits at a different position.
            if (rank.index == selfIdx)
            {
                playerRankLabel[i].color = selfColor;
                playerNameLabel[i].color = selfColor;
                playerFameLabel[i].color = selfColor;
            }
            else
            {
                playerRankLabel[i].color = defaultColor;
                playerNameLabel[i].color = defaultColor;
                playerFameLabel[i].color = defaultColor;
            }
        }

        for(; i < 8; ++i)
        {
            playerRankLabel[i].text = string.Empty;
            playerNameLabel[i].text = string.Empty;
            playerFameLabel[i].text = string.Empty;
        }

        if(leaderboardData.Count == 1)
        {
            timeUpdate          = int.MaxValue;
        }
        else
        {
            // shownIndex now points at the board to draw next. With three boards it goes 0, 1, 2
            // and back to 0, each shown for TIME_SWITCH on the timestamp clock.
            shownIndex          = (++shownIndex) % leaderboardData.Count;
            timeUpdate          = UtilTime.GetCurrentTimestamp() + TIME_SWITCH;
        }
    }
}
