/*
 * Fills the league table of the selected competition and marks the clubs already sure of the
 * title, promotion or relegation. refresh runs on every enable. It grows a pool of row blocks
 * cloned from the first one and checks whether every club has played all its matches. It then
 * works out the sure places, by worst case points math or, once the table is complete, straight
 * from position. Each row is filled at its zero based rank, with the placement marker and the
 * player's own club coloured. A button to club ID map is kept so showClub can open a club.
 */
using UnityEngine;
using System.Collections.Generic;

public class CompMenuStanding : MonoBehaviour
{
    public CompetitionScreen screen;

    public Transform standingContainer;
    public List<GameObject> standingBlock;

    Dictionary<UIButton, string> clubButton;

    void Awake()
    {

    }

    void OnEnable()
    {
        GetComponent<SubMenuItem>().subMenuName = screen.compName;
        this.refresh();
    }

    private void refresh()
    {
        screen.setCompPrize();

        BaseCompetitionData compObject = screen.getSelectedCompData();

        // Each clone is reparented under the container and its scale set back to one, since
        // setting the parent keeps world scale.
        int i = standingBlock.Count;
        for (; i < compObject.clubStanding.Count; i++)
        {
            GameObject block = (GameObject)Instantiate(standingBlock[0]);
            block.transform.parent = standingContainer;
            block.transform.localScale = Vector3.one;
            standingBlock.Add(block);
        }

        // The table counts as finished only when no club has fewer matches than matchTotal. A
        // single club that is still short keeps the points math below in use.
        bool groupClear = true;
        foreach (KeyValuePair<string, BaseCompetitionData.GroupStanding> pair in compObject.clubStanding)
        {
            if (pair.Value.matchCount < compObject.matchTotal)
            {
                groupClear = false;
                break;
            }
        }

        int totalClub = compObject.clubStanding.Count;
        bool firstPlaceStable = true;
        bool[] stableForPromo = new bool[totalClub];
        bool[] stableForRelegate = new bool[totalClub];

        if (!groupClear)
        {
            // Both arrays are indexed by rank, so ranks must run from 0 to count-1 without gaps. A
            // ceiling adds 3 points per remaining match: 20 points with 26 of 30 matches played
            // gives 32.
            int[] unSureMaxPoint = new int[totalClub];
            int[] surePoint = new int[totalClub];

            int maxPoint = 0;
            foreach (KeyValuePair<string, BaseCompetitionData.GroupStanding> pair in compObject.clubStanding)
            {
                int currentRank = pair.Value.rank;
                unSureMaxPoint[currentRank] = pair.Value.point + ((compObject.matchTotal - pair.Value.matchCount) * 3);
                surePoint[currentRank] = pair.Value.point;

                // maxPoint ends as the highest ceiling among all clubs below the leader.
                if (currentRank > 0 && unSureMaxPoint[currentRank] > maxPoint)
                {
                    maxPoint = unSureMaxPoint[currentRank];
                }
            }

            // The leader is sure of first place only when its current points beat every other
            // club's ceiling; a tie is not enough.
            firstPlaceStable = surePoint[0] > maxPoint;

            // For each top place j, the other clubs' ceilings are sorted descending and the
            // promotionCount-th highest is taken. If j's points already beat it, fewer than
            // promotionCount clubs can pass j. With promotionCount 2 and other ceilings 30, 25 and
            // 20, j needs more than 25. The loop stops at the first place that is not sure, so
            // places below it stay unmarked.
            for (var j = 0; j < compObject.promotionCount; j++)
            {
                List<int> maxPointList = new List<int>();
                for (var k = 0; k < totalClub; k++)
                {
                    if (k != j)
                    {
                        maxPointList.Add(unSureMaxPoint[k]);
                    }
                }
                maxPointList.Sort();
                maxPointList.Reverse();

                bool stable = surePoint[j] > maxPointList[compObject.promotionCount - 1];

                if (stable)
                {
                    stableForPromo[j] = true;
                }
                else
                {
                    break;
                }
            }

            // Works upward from the last place. The other clubs' current points are sorted
            // descending, and the value at Count - relegationCount is checked. With 6 clubs,
            // relegationCount 2 and others on 40, 35, 30, 20 and 10, index 3 holds 20, and four
            // clubs already have at least that. A club whose ceiling is under 20 must finish in
            // the bottom two. The loop stops at the first place that is not sure.
            for (var j = 0; j < compObject.relegationCount; j++)
            {
                int currIndex = totalClub - j - 1;
                List<int> surePointList = new List<int>();
                for (var k = 0; k < totalClub; k++)
                {
                    if (k != currIndex)
                    {
                        surePointList.Add(surePoint[k]);
                    }
                }
                surePointList.Sort();
                surePointList.Reverse();

                bool stable = unSureMaxPoint[currIndex] < surePointList[surePointList.Count - compObject.relegationCount];

                if (stable)
                {
                    stableForRelegate[currIndex] = true;
                }
                else
                {
                    break;
                }
            }
        }
        else
        {
            // With every match played, the top promotionCount ranks and the bottom relegationCount
            // ranks are final.
            for (var j = 0; j < compObject.promotionCount; j++)
            {
                stableForPromo[j] = true;
            }

            for (var j = 0; j < compObject.relegationCount; j++)
            {
                stableForRelegate[totalClub - 1 - j] = true;
            }
        }

        this.clubButton = new Dictionary<UIButton, string>();
        string selfClubId = UserSelf.GetInstance().clubDetails.clubID;

        foreach (KeyValuePair<string, BaseCompetitionData.GroupStanding> pair in compObject.clubStanding)
        {
            int currentRank = pair.Value.rank;

            // Rows are placed by rank rather than by dictionary order, 50 units apart.
            this.standingBlock[currentRank].transform.localPosition = new Vector3(0, currentRank * -50, 0);

            // Rank is zero based, so the shown position is rank + 1.
            this.standingBlock[currentRank].transform.Find("Content Label").Find("Label Position").GetComponent<UILabel>().text = UtilTextFormat.FormatNumber(currentRank + 1);

            // A larger lastRank than the current rank means the club climbed, which shows the up
            // arrow.
            if (pair.Value.lastRank > currentRank)
            {
                this.standingBlock[currentRank].transform.Find("Icon Standing").gameObject.SetActive(true);
                this.standingBlock[currentRank].transform.Find("Icon Standing").GetComponent<UISprite>().spriteName = "standing_icon_arrow_up_01";
            }
            else if (pair.Value.lastRank < currentRank)
            {
                this.standingBlock[currentRank].transform.Find("Icon Standing").gameObject.SetActive(true);
                this.standingBlock[currentRank].transform.Find("Icon Standing").GetComponent<UISprite>().spriteName = "standing_icon_arrow_down_01";
            }
            else
            {
                this.standingBlock[currentRank].transform.Find("Icon Standing").gameObject.SetActive(false);
            }

            this.standingBlock[currentRank].transform.Find("Texture Logo Club").GetComponent<UtilUITextureSwitcher>().loadTexture("logo_" + pair.Key);

            bool isPlacementBlockActive = false;
            Color[] colPlacement = null;
            string qualifiedText = string.Empty;
            // A sure title takes priority over the promotion flag. With promotion places the
            // leader also gets the promoted colour. Without them it gets only the champion icon,
            // and no colour marker unless a qualification adds one.
            if (currentRank == 0 && firstPlaceStable != false)
            {
                isPlacementBlockActive = true;
                if (compObject.promotionCount > 0)
                {
                    this.standingBlock[currentRank].transform.Find("Icon Info").GetComponent<UISprite>().spriteName = "competition_icon_standing_champion_promoted";

                    colPlacement = UtilColor.GetInstance().colorPromoted;
                }
                else
                {
                    this.standingBlock[currentRank].transform.Find("Icon Info").GetComponent<UISprite>().spriteName = "competition_icon_standing_champion";
                }
            }
            else if (stableForPromo[currentRank])
            {
                isPlacementBlockActive = true;
                this.standingBlock[currentRank].transform.Find("Icon Info").GetComponent<UISprite>().spriteName = "competition_icon_standing_promoted";
                colPlacement = UtilColor.GetInstance().colorPromoted;
            }
            else if (stableForRelegate[currentRank])
            {
                isPlacementBlockActive = true;
                this.standingBlock[currentRank].transform.Find("Icon Info").GetComponent<UISprite>().spriteName = "competition_icon_standing_relegated";
                colPlacement = UtilColor.GetInstance().colorRelegated;
            }

            this.standingBlock[currentRank].transform.Find("Icon Info").gameObject.SetActive(isPlacementBlockActive);

            // On a finished table, a rank covered by qualifiedData gets the colour for that
            // qualification instead, plus the localized qualification text.
            if (groupClear && compObject.qualifiedData.Length > currentRank)
            {
                string newQualifiedData = compObject.qualifiedData[currentRank];
                colPlacement = UtilColor.GetInstance().getCompetitionColor(newQualifiedData);
                qualifiedText = Localization.Get(newQualifiedData) + Localization.Get("1201 Standing - Cup");
            }

            // A colour array is read as block colour, marker colour and status label colour; the
            // label colour is applied only when there is text.
            if (colPlacement != null)
            {
                this.standingBlock[currentRank].transform.Find("Block Marker").gameObject.SetActive(true);

                this.standingBlock[currentRank].transform.Find("Block Marker").Find("Block Color").GetComponent<UISprite>().color = colPlacement[0];
                this.standingBlock[currentRank].transform.Find("Block Marker").Find("Block Marker").GetComponent<UISprite>().color = colPlacement[1];
                this.standingBlock[currentRank].transform.Find("Block Marker").Find("Label Status").GetComponent<UILabel>().text = qualifiedText;
                if (!string.IsNullOrEmpty(qualifiedText))
                {
                    this.standingBlock[currentRank].transform.Find("Block Marker").Find("Label Status").GetComponent<UILabel>().color = colPlacement[2];
                }
            }
            else
            {
                this.standingBlock[currentRank].transform.Find("Block Marker").gameObject.SetActive(false);
            }

            this.standingBlock[currentRank].transform.Find("Content Label").Find("Label Club Name").GetComponent<UILabel>().text = compObject.clubName[pair.Key];
            this.standingBlock[currentRank].transform.Find("Content Label").Find("Label Stats Match").GetComponent<UILabel>().text = UtilTextFormat.FormatNumber(pair.Value.matchCount);
            this.standingBlock[currentRank].transform.Find("Content Label").Find("Label Stats Win").GetComponent<UILabel>().text = UtilTextFormat.FormatNumber(pair.Value.win);
            this.standingBlock[currentRank].transform.Find("Content Label").Find("Label Stats Draw").GetComponent<UILabel>().text = UtilTextFormat.FormatNumber(pair.Value.draw);
            this.standingBlock[currentRank].transform.Find("Content Label").Find("Label Stats Lose").GetComponent<UILabel>().text = UtilTextFormat.FormatNumber(pair.Value.lose);
            this.standingBlock[currentRank].transform.Find("Content Label").Find("Label Stats Goal").GetComponent<UILabel>().text = UtilTextFormat.FormatNumber(pair.Value.goal);
            this.standingBlock[currentRank].transform.Find("Content Label").Find("Label Stats Conceded").GetComponent<UILabel>().text = UtilTextFormat.FormatNumber(pair.Value.conceded);
            this.standingBlock[currentRank].transform.Find("Content Label").Find("Label Stats Goal Diff").GetComponent<UILabel>().text = UtilTextFormat.FormatNumber(pair.Value.goalDiff);
            this.standingBlock[currentRank].transform.Find("Content Label").Find("Label Stats Point").GetComponent<UILabel>().text = UtilTextFormat.FormatNumber(pair.Value.point);

            this.standingBlock[currentRank].SetActive(true);

            // The name colour is set in both cases because pooled rows can keep the highlight from
            // an earlier fill.
            if (pair.Key.Equals(selfClubId))
            {
                this.standingBlock[currentRank].transform.Find("Content Label").Find("Label Club Name").GetComponent<UILabel>().color = UtilColor.GetInstance().colorClubSelf;
            }
            else
            {
                this.standingBlock[currentRank].transform.Find("Content Label").Find("Label Club Name").GetComponent<UILabel>().color = Color.white;
            }

            this.clubButton.Add(this.standingBlock[currentRank].GetComponent<UIButton>(), pair.Key);
        }

        // Hides pooled rows beyond the current club count.
        for (i = compObject.clubStanding.Count; i < this.standingBlock.Count; i++)
        {
            this.standingBlock[i].SetActive(false);
        }

        this.standingContainer.parent.GetComponent<UIScrollView>().ResetPosition();
    }

    public void showClub()
    {
        // Looks up the pressed row's club ID and sets UIButton.current to null. It then asks the
        // club data getter for that club, passing screen.openClubData along.
        string clubSelected = this.clubButton[UIButton.current];
        UIButton.current = null;
        ClubDataGetter.GetInstance().getClubDataPro(clubSelected, screen.openClubData);
    }
}
