/*
 * Shows the player leaderboard of the selected competition, with one tab per stat category.
 * Enabling the menu names the sub menu after the competition, switches all six tab toggles off,
 * turns the first one on and sets the player prize. toggleCategory takes the first toggle that is
 * on, stores its key and index, and calls refresh to redraw rows from the competition data for
 * that key. Rows are pooled: the first row is cloned as needed and extras are hidden. playerButton
 * maps each shown row's button to a user ID so showUser can open that user.
 */
using UnityEngine;
using System.Collections.Generic;

public class CompMenuPlayer : MonoBehaviour
{
    public CompetitionScreen screen;

    public Transform standingContainer;
    public List<CompItemPlayer> standingItemList;
    public UIToggle[] tabToggle;
    public UILabel titleLabel;

    /// <summary>
    /// Keys into playerStanding and into the top player localization key. The index order matches
    /// the tab toggles and NAME_CATEGORY, and index 5 is the category shown with one decimal.
    /// </summary>
    string[] TAB_CATEGORY = new string[]{
        "scorer", "assist", "clean_sheet", "tackle", "mom", "rating"
    };

    string[] NAME_CATEGORY = new string[]{
        "scorer", "assist", "clean sheet", "tackle", "mom", "rating"
    };

    string viewTab;
    int currentCategory;

    Dictionary<UIButton, string> playerButton;

    void OnEnable()
    {
        GetComponent<SubMenuItem>().subMenuName = screen.compName;
        this.resetToggle();
        this.tabToggle[0].value = true;
        screen.setPlayerPrize();
    }

    public void resetToggle()
    {
        // optionCanBeNone is raised first so a grouped toggle can be switched off, then lowered
        // again so the group keeps one tab on.
        for (var i = 0; i < 6; i++)
        {
            this.tabToggle[i].optionCanBeNone = true;
            this.tabToggle[i].value = false;
        }

        for (var i = 0; i < 6; i++)
        {
            this.tabToggle[i].optionCanBeNone = false;
        }
    }

    public void toggleCategory()
    {
        for (var i = 0; i < 6; i++)
        {
            if (this.tabToggle[i].value)
            {
                this.viewTab = TAB_CATEGORY[i];
                this.currentCategory = i;
                this.refresh();
                break;
            }
        }
    }

    private void refresh()
    {
        this.titleLabel.text = this.NAME_CATEGORY[currentCategory];

        BaseCompetitionData compData = screen.getSelectedCompData();
        BaseCompetitionData.PlayerStanding[] sPlayerStandingList = null;

        // A category missing from the data gives an empty list, which hides every pooled row.
        if (compData.playerStanding.ContainsKey(this.viewTab))
        {
            sPlayerStandingList = compData.playerStanding[this.viewTab];
        }
        else
        {
            sPlayerStandingList = new BaseCompetitionData.PlayerStanding[0];
        }

        // Grows the pool by cloning the first row until there is a row per entry; 3 rows and 5
        // entries clone 2 more.
        int i = this.standingItemList.Count;
        for (; i < sPlayerStandingList.Length; i++)
        {
            CompItemPlayer itemObject = UtilGeneral.ShowPrefab(this.standingItemList[0].gameObject, this.standingContainer).GetComponent<CompItemPlayer>();
            this.standingItemList.Add(itemObject);
        }

        this.playerButton = new Dictionary<UIButton, string>();
        for (i = 0; i < sPlayerStandingList.Length; i++)
        {
            // Rows go downward 50 units apart, so row i sits at y = -50i.
            this.standingItemList[i].transform.localPosition = new Vector3(0, i * -50, 0);

            this.standingItemList[i].positionLabel.text = string.Format("{0}.", sPlayerStandingList[i].rank);
            this.standingItemList[i].clubNameLabel.text = sPlayerStandingList[i].club;

            // A lower rank number than before means the player moved up, so the icon is shown as
            // is. A move down flips it vertically, and no change hides it.
            if (sPlayerStandingList[i].rank < sPlayerStandingList[i].lastRank)
            {
                this.standingItemList[i].standingIconBlock.SetActive(true);
                this.standingItemList[i].standingIconBlock.transform.localScale = Vector3.one;
            }
            else if (sPlayerStandingList[i].rank > sPlayerStandingList[i].lastRank)
            {
                this.standingItemList[i].standingIconBlock.SetActive(true);
                this.standingItemList[i].standingIconBlock.transform.localScale = new Vector3(1, -1, 1);
            }
            else
            {
                this.standingItemList[i].standingIconBlock.SetActive(false);
            }

            // A name that is a single space falls back to showing the user ID.
            if (sPlayerStandingList[i].name.Equals(" "))
            {
                this.standingItemList[i].playerNameLabel.text = sPlayerStandingList[i].userID;
            }
            else
            {
            this.standingItemList[i].playerNameLabel.text = sPlayerStandingList[i].name;
            }

            string valueText = UtilTextFormat.FormatNumber(sPlayerStandingList[i].value, "n0");
            if (currentCategory == 5)
            {
                valueText = UtilTextFormat.FormatNumber(sPlayerStandingList[i].value, "n1");
            }
            this.standingItemList[i].pointLabel.text = valueText;
            // Ranks here start at 1, so only rank 1 rows get the marker and the top player status
            // text.
            if (sPlayerStandingList[i].rank == 1)
            {
                this.standingItemList[i].statusLabel.text = Localization.Get(string.Format("1201 Top Player - {0}", this.TAB_CATEGORY[currentCategory]));
                this.standingItemList[i].markerBlock.SetActive(true);
            }
            else
            {
                this.standingItemList[i].markerBlock.SetActive(false);
            }

            this.standingItemList[i].gameObject.SetActive(true);

            this.playerButton.Add(this.standingItemList[i].GetComponent<UIButton>(), sPlayerStandingList[i].userID);
        }

        // i carries on from the entry count and hides rows left over from a longer list.
        for (; i < this.standingItemList.Count; i++)
        {
            this.standingItemList[i].gameObject.SetActive(false);
        }
    }

    public void showUser()
    {
        // UIButton.current is the row that was pressed; it is set to null once read.
        string userSelected = this.playerButton[UIButton.current];
        UIButton.current = null;

        UserDataGetter.GetInstance().getUserOther(userSelected, screen.openUserData);
    }

}
