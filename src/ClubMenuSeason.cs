/*
 * Shows the club's current-season record and a sortable list of per-member stat rows, and opens a
 * member's profile when a row is clicked. Every enable and every sort change rebuilds the panel
 * through adjustSeasonStats. That method sorts the members, fills the record labels, and reuses or
 * clones rows. Clicking a row stores its member ID and requests that member's data, which arrives
 * in onGetDataOther to open the popup.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClubMenuSeason : MonoBehaviour
{
    /// <summary>
    /// Row spacing: row i is placed at y = -50 * i, so the fourth row sits at -150.
    /// </summary>
    private const int ITEM_HEIGHT = 50;

    public ClubScreen screen;
    public UILabel sortLabel;

    public UILabel seasonLabel;
    public UILabel recMatchLabel;
    public UILabel recWinLabel;
    public UILabel recDrawLabel;
    public UILabel recLoseLabel;
    public UILabel recGoalLabel;
    public UILabel recConcdLabel;
    public UILabel recGdiffLabel;

    public Transform playerStatsContainer;
    public List<ClubItemPlayerStats> playerStatsList;

    private UserSelf user;
    private string selectedMemberID;
    private UtilClub.TYPE_SORT sortType;
    private bool isInit;

    /// <summary>
    /// Twelve sort orders that sortItem cycles through in this order.
    /// </summary>
    private UtilClub.TYPE_SORT[] sortAvailable;

    private void Awake()
    {
        user = UserSelf.GetInstance();
        sortType = UtilClub.TYPE_SORT.PLAYER_NAME;

        sortAvailable = new UtilClub.TYPE_SORT[]
        {
            UtilClub.TYPE_SORT.PLAYER_NAME,
            UtilClub.TYPE_SORT.REC_POS,
            UtilClub.TYPE_SORT.STAT_APPS,
            UtilClub.TYPE_SORT.STAT_YCARD,
            UtilClub.TYPE_SORT.STAT_RCARD,
            UtilClub.TYPE_SORT.STAT_GOAL,
            UtilClub.TYPE_SORT.STAT_ASSIST,
            UtilClub.TYPE_SORT.STAT_TACKLE,
            UtilClub.TYPE_SORT.STAT_SAVE,
            UtilClub.TYPE_SORT.STAT_CLEANSHEET,
            UtilClub.TYPE_SORT.STAT_MOM,
            UtilClub.TYPE_SORT.STAT_AVGRATING,
        };

        isInit = true;
    }

    private void OnEnable()
    {
        refresh();
    }

    private void adjustSort()
    {
        if (!isInit)
        {
            return;
        }

        BaseClubData club = user.clubData;

        switch (sortType)
        {
            case UtilClub.TYPE_SORT.PLAYER_NAME:
                sortLabel.text = Localization.Get("1101 Sort - Player Name");
                break;

            case UtilClub.TYPE_SORT.REC_POS:
                sortLabel.text = Localization.Get("1101 Sort - Rec Pos");
                break;

            case UtilClub.TYPE_SORT.STAT_APPS:
                sortLabel.text = Localization.Get("1101 Sort - Appearances");
                break;

            case UtilClub.TYPE_SORT.STAT_YCARD:
                sortLabel.text = Localization.Get("1101 Sort - Yellow Cards");
                break;

            case UtilClub.TYPE_SORT.STAT_RCARD:
                sortLabel.text = Localization.Get("1101 Sort - Red Cards");
                break;

            case UtilClub.TYPE_SORT.STAT_GOAL:
                sortLabel.text = Localization.Get("1101 Sort - Goals");
                break;

            case UtilClub.TYPE_SORT.STAT_ASSIST:
                sortLabel.text = Localization.Get("1101 Sort - Assists");
                break;

            case UtilClub.TYPE_SORT.STAT_TACKLE:
                sortLabel.text = Localization.Get("1101 Sort - Tackle");
                break;

            case UtilClub.TYPE_SORT.STAT_SAVE:
                sortLabel.text = Localization.Get("1101 Sort - Save");
                break;

            case UtilClub.TYPE_SORT.STAT_CLEANSHEET:
                sortLabel.text = Localization.Get("1101 Sort - Clean Sheet");
                break;

            case UtilClub.TYPE_SORT.STAT_MOM:
                sortLabel.text = Localization.Get("1101 Sort - MoM");
                break;

            case UtilClub.TYPE_SORT.STAT_AVGRATING:
                sortLabel.text = Localization.Get("1101 Sort - Avg Ratings");
                break;
        }

        // Sorts the club's member list in place, so the rows built afterwards follow the chosen
        // order.
        UtilClub.SortClubMember(club, sortType);
    }

    private void adjustSeasonStats()
    {
        // Returns early when the user has no club data.
        if (!isInit || user.clubData == null)
        {
            return;
        }

        adjustSort();

        BaseClubData club = user.clubData;

        // Any previous row choice is cleared on each rebuild.
        selectedMemberID = string.Empty;

        seasonLabel.text = UtilTextFormat.GetSeasonString(club.seasonID);
        recMatchLabel.text = UtilTextFormat.FormatNumber(club.historySeason.play);
        recWinLabel.text = UtilTextFormat.FormatNumber(club.historySeason.win);
        recDrawLabel.text = UtilTextFormat.FormatNumber(club.historySeason.draw);
        recLoseLabel.text = UtilTextFormat.FormatNumber(club.historySeason.lose);
        recGoalLabel.text = UtilTextFormat.FormatNumber(club.historySeason.goal);
        recConcdLabel.text = UtilTextFormat.FormatNumber(club.historySeason.conceded);
        // Goal difference is computed here rather than stored, for example 8 goals and 11 conceded
        // give -3.
        recGdiffLabel.text = UtilTextFormat.FormatNumber(club.historySeason.goal - club.historySeason.conceded);

        int i;
        // Clones the first row until there is one row per member, so at least one template row
        // must exist; clones are positioned in the next loop.
        for (i = playerStatsList.Count; i < club.numMembers; i++)
        {
            GameObject goItem = UtilGeneral.ShowPrefab(playerStatsList[0].gameObject, playerStatsContainer);
            ClubItemPlayerStats item = goItem.GetComponent<ClubItemPlayerStats>();
            playerStatsList.Add(item);
        }

        for (i = 0; i < club.numMembers; i++)
        {
            playerStatsList[i].gameObject.SetActive(true);
            // Every visible row is repositioned by index on each rebuild, because the sort order
            // may have changed.
            playerStatsList[i].transform.localPosition = new Vector3(0f, i * -ITEM_HEIGHT);
            playerStatsList[i].setPlayerData(club.memberData[club.members[i]]);
            playerStatsList[i].refresh();
        }

        // Surplus rows are hidden, not destroyed, and are kept for later rebuilds with more
        // members.
        for (; i < playerStatsList.Count; i++)
        {
            playerStatsList[i].gameObject.SetActive(false);
        }
    }

    public void onClick()
    {
        // Reads the member ID from the row whose button raised the click.
        UIButton button = UIButton.current;
        ClubItemPlayerStats item = button.GetComponent<ClubItemPlayerStats>();

        selectedMemberID = item.memberID;
        viewPlayerDetail();
    }

    public void refresh()
    {
        adjustSeasonStats();
    }

    public void sortItem()
    {
        int sortTypeIndex = UtilGeneral.GetArrayIndex(sortAvailable, sortType);
        // Wraps from STAT_AVGRATING, the last of twelve entries at index 11, back to PLAYER_NAME:
        // (11 + 1) % 12 = 0.
        sortTypeIndex = (sortTypeIndex + 1) % sortAvailable.Length;

        sortType = sortAvailable[sortTypeIndex];
        adjustSeasonStats();
    }

    private void viewPlayerDetail()
    {
        // Does nothing when no member is selected; the profile opens later through the
        // onGetDataOther callback.
        if (!string.IsNullOrEmpty(selectedMemberID))
        {
            UserDataGetter.GetInstance().getUserOther(selectedMemberID, onGetDataOther);
        }
    }

    private void onGetDataOther(BaseUser userOther)
    {
        // Opens the profile popup in the mode for viewing another user.
        GameObject goPopup = UtilGeneral.ShowPrefab("00 Prefab/Popups/Popup Profile - Root");
        ProfilePopup pop = goPopup.GetComponent<ProfilePopup>();

        pop.setType(ProfilePopup.PROFILE_TYPE.OTHER);
        pop.setUser(userOther);
    }
}
