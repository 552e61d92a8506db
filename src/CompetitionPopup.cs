/*
 * Drives three popups for the selected competition: its rules, its standing prizes and its
 * individual stat prizes. Each popup is registered with the base multi popup control in Awake. It
 * is opened through show before its contents are filled from screen.getSelectedCompData. The rules
 * popup rebuilds a scrolling list of title and content rows cloned from two template children,
 * sizes the container to fit them and fills up to three fixed cup qualification blocks. The prize
 * popups fill fixed numbered blocks with cash, gold and first token rewards, hiding blocks and
 * reward slots that have nothing to show.
 */
using UnityEngine;
using System.Collections.Generic;

public class CompetitionPopup : BaseMultiPopupControl
{
    public CompetitionScreen screen;

    public GameObject popupPrizeCompetition;
    public GameObject popupPrizeIndividual;
    public GameObject popupRules;

    GameObject blockRulesTitle;
    GameObject blockRulesContent;

    void Awake()
    {
        this.registerPopup(this.popupPrizeCompetition);
        this.registerPopup(this.popupPrizeIndividual);
        this.registerPopup(this.popupRules);
    }

    /// <summary>
    /// Equal ends give a single ordinal, so ranks 1 and 1 give one ordinal. Otherwise both ordinals
    /// go into the localized range format, so 2 and 4 give two.
    /// </summary>
    private string getWinnerText(int[] rankRange)
    {
        if (rankRange[0] == rankRange[1])
        {
            return this.getPosString(rankRange[0]);
        }

        return string.Format(Localization.Get("0000 General - Range"), this.getPosString(rankRange[0]), this.getPosString(rankRange[1]));
    }

    public string getPosString(int rank)
    {
	    return UtilTextFormat.GetNumberWithSuffix(rank);
    }

    /// <summary>
    /// Maps a stat category to its prize block number 1 to 6, in the same order as the player menu
    /// tabs; unknown types give -1.
    /// </summary>
    public int getTopIndex(string type)
    {
        switch (type)
        {
            case "scorer": return 1;
            case "assist": return 2;
            case "clean_sheet": return 3;
            case "tackle": return 4;
            case "mom": return 5;
            case "rating": return 6;
            default: return -1;
        }
    }

    /// <summary>
    /// Clones blockContent under the container at height currY and sets both of its labels; the
    /// caller moves currY down afterwards.
    /// </summary>
    private void setRulesContent(string leftText, string rightText, Transform container, GameObject blockContent, int currY)
    {
        GameObject itemBlock = (GameObject)Instantiate(blockContent);
        itemBlock.transform.parent = container;
        itemBlock.transform.localScale = Vector3.one;
        itemBlock.transform.localPosition = new Vector3(0, currY, 0);

        itemBlock.transform.Find("Label Title").GetComponent<UILabel>().text = leftText;
        itemBlock.transform.Find("Label Content").GetComponent<UILabel>().text = rightText;

        itemBlock.SetActive(true);
    }

    /// <summary>
    /// Works like setRulesContent, but fills a single label title row.
    /// </summary>
    private void setRulesTitle(string text, Transform container, GameObject blockContent, int currY)
    {
        GameObject itemBlock = (GameObject)Instantiate(blockContent);
        itemBlock.transform.parent = container;
        itemBlock.transform.localScale = Vector3.one;
        itemBlock.transform.localPosition = new Vector3(0, currY, 0);

        itemBlock.GetComponent<UILabel>().text = text;
        
        itemBlock.SetActive(true);
    }

    public void showCompetitionRules()
    {
        this.show(this.popupRules);

        BaseCompetitionData compObject = screen.getSelectedCompData();
        this.popupRules.transform.Find("Block Header").Find("Label Comepetition Name").GetComponent<UILabel>().text = compObject.name;
        this.popupRules.transform.Find("Block Header").Find("Texture Logo Competition").GetComponent<UtilUITextureSwitcher>().loadTexture(UtilMatch.GetCompLogo(compObject.compID));

        Transform scrollContainer = this.popupRules.transform.Find("Container Content").Find("Content 1 - Competition Formats").Find("Scroll View").Find("Container");
        // On the first call the two template children are found by name and kept. On later calls
        // every other child is destroyed, which removes the rows cloned last time so they do not
        // pile up.
        if (this.blockRulesTitle == null || this.blockRulesContent == null)
        {
            blockRulesTitle = scrollContainer.Find("Label Submenu Title").gameObject;
            blockRulesContent = scrollContainer.Find("Block Label Content").gameObject;
        }
        else
        {
            foreach (Transform trans in scrollContainer)
            {
                if (trans.gameObject.Equals(blockRulesTitle) || trans.gameObject.Equals(blockRulesContent))
                {
                    continue;
                }
                else
                {
                    Destroy(trans.gameObject);
                }
            }
        }

        // currY runs downward from -24. Each content row takes 22, a round title 30 and the end of
        // a round 40. An 18 gap is taken before the round list and given back after it.
        int currY = -24;

        // The round by round layout is used when there is more than one round or no group stage
        // round. Only a group stage on its own gets the league layout, and an empty baseRule also
        // takes this first branch.
        if (compObject.baseRule.Count > 1 || !compObject.baseRule.ContainsKey("CompRound GStage"))
        {
            // Cup format is described when a group stage is among several rounds; without a group
            // stage the final format is described.
            if (compObject.baseRule.ContainsKey("CompRound GStage"))
            {
                this.setRulesContent(Localization.Get("1201 Rules Title - Format"), Localization.Get("1201 Rules Desc - Cup Format"), scrollContainer, blockRulesContent, currY);
                currY -= 22;
                this.setRulesContent(Localization.Get("1201 Rules Title - Bench"), Localization.Get("1201 Rules Desc - Bench"), scrollContainer, blockRulesContent, currY);
                currY -= 22;
            }
            else
            {
                this.setRulesContent(Localization.Get("1201 Rules Title - Format"), Localization.Get("1201 Rules Desc - Final Format"), scrollContainer, blockRulesContent, currY);
                currY -= 22;
                this.setRulesContent(Localization.Get("1201 Rules Title - Bench"), Localization.Get("1201 Rules Desc - Bench"), scrollContainer, blockRulesContent, currY);
                currY -= 22;
            }

            currY -= 18;

            // Each round gets a title, a format row, a participant row filled with its value, and
            // a points or win row depending on whether it is the group stage. Two rounds end at
            // -24 - 44 - 18 - 2 × 114 + 18 = -296.
            foreach (KeyValuePair<string, int> pair in compObject.baseRule)
            {
                this.setRulesTitle(Localization.Get(pair.Key), scrollContainer, blockRulesTitle, currY);
                currY -= 30;
                if (pair.Key.Equals("CompRound GStage"))
                {
                    this.setRulesContent(Localization.Get("1201 Rules Title - Format"), Localization.Get("1201 Rules Desc - Group Format"), scrollContainer, blockRulesContent, currY);
                }
                else
                {
                    this.setRulesContent(Localization.Get("1201 Rules Title - Format"), Localization.Get("1201 Rules Desc - Final Format"), scrollContainer, blockRulesContent, currY);
                }
                currY -= 22;
                this.setRulesContent(Localization.Get("1201 Rules Title - Participant"), string.Format(Localization.Get("1201 Rules Desc - Participant"), pair.Value), scrollContainer, blockRulesContent, currY);
                currY -= 22;
                if (pair.Key.Equals("CompRound GStage"))
                {
                    this.setRulesContent(Localization.Get("1201 Rules Title - Points"), Localization.Get("1201 Rules Desc - Points"), scrollContainer, blockRulesContent, currY);
                }
                else
                {
                    this.setRulesContent(Localization.Get("1201 Rules Title - Win"), Localization.Get("1201 Rules Desc - Win"), scrollContainer, blockRulesContent, currY);
                }
                currY -= 40;
            }
            currY += 18;
        }
        else
        {
            // Promotion and relegation show their count when it is positive, and the localized
            // none text otherwise.
            string textProm = Localization.Get("1201 Rules Desc - None");
            string textRel = Localization.Get("1201 Rules Desc - None");

            if (compObject.promotionCount > 0)
            {
                textProm = UtilTextFormat.FormatNumber(compObject.promotionCount);
            }

            if (compObject.relegationCount > 0)
            {
                textRel = UtilTextFormat.FormatNumber(compObject.relegationCount);
            }

            this.setRulesContent(Localization.Get("1201 Rules Title - Format"), Localization.Get("1201 Rules Desc - League Format"), scrollContainer, blockRulesContent, currY);
            currY -= 22;
            // The participant count comes from the group stage entry, which this branch always
            // has.
            this.setRulesContent(Localization.Get("1201 Rules Title - Participant"), string.Format(Localization.Get("1201 Rules Desc - Participant"), compObject.baseRule["CompRound GStage"]), scrollContainer, blockRulesContent, currY);
            currY -= 22;
            this.setRulesContent(Localization.Get("1201 Rules Title - Points"), Localization.Get("1201 Rules Desc - Points"), scrollContainer, blockRulesContent, currY);
            currY -= 22;
            this.setRulesContent(Localization.Get("1201 Rules Title - Bench"), Localization.Get("1201 Rules Desc - Bench"), scrollContainer, blockRulesContent, currY);
            currY -= 22;
            this.setRulesContent(Localization.Get("1201 Rules Title - Promotion"), textProm, scrollContainer, blockRulesContent, currY);
            currY -= 22;
            this.setRulesContent(Localization.Get("1201 Rules Title - Relegation"), textRel, scrollContainer, blockRulesContent, currY);
            currY -= 22;
        }

        // The container is at least 266 high. The six league rows end at -156 and use that
        // minimum, while the two round example above gives 296. The scroll view is reset after
        // resizing.
        scrollContainer.GetComponent<UIWidget>().height = Mathf.Max(266, -currY);
        scrollContainer.parent.GetComponent<UIScrollView>().ResetPosition();

        {
            Transform containerQualifiedRound = this.popupRules.transform.Find("Container Content").Find("Content 3 - Cup Qualifications").Find("Content");
            // Three fixed qualification blocks are filled in order, and the unused ones are hidden
            // along with the none block. With no qualification entries, only the none block is
            // shown.
            if (compObject.cupQualification.Count > 0)
            {
                int i = 0;
                for (; i < compObject.cupQualification.Count; i++)
                {
                    BaseCompetitionData.CompetitionQualification currQual = compObject.cupQualification[i];
                    Transform currContainer = containerQualifiedRound.Find("Block Label Content " + (i + 1));

                    string labelTitle = string.Empty;
                    // The title is the localized round alone, or the target competition followed
                    // by the localized round when one is given.
                    if (string.IsNullOrEmpty(currQual.targetComp))
                    {
                        labelTitle = Localization.Get(currQual.targetRound);
                    }
                    else
                    {
                        labelTitle = currQual.targetComp;
                        if (!string.IsNullOrEmpty(currQual.targetRound))
                        {
                            labelTitle = labelTitle + " " + Localization.Get(currQual.targetRound);
                        }
                    }
                    currContainer.Find("Label Title").GetComponent<UILabel>().text = labelTitle;

                    // A null rank means the winner qualifies; otherwise the rank range is written
                    // the same way as for prizes.
                    if (currQual.rank == null)
                    {
                        currContainer.Find("Label Content").GetComponent<UILabel>().text = Localization.Get("1201 State - Winner");
                    }
                    else
                    {
                        currContainer.Find("Label Content").GetComponent<UILabel>().text = this.getWinnerText(currQual.rank);
                    }

                    currContainer.gameObject.SetActive(true);
                }

                for (; i < 3; i++)
                {
                    containerQualifiedRound.Find("Block Label Content " + (i + 1)).gameObject.SetActive(false);
                }
                containerQualifiedRound.Find("Block Label Content None").gameObject.SetActive(false);
            }
            else
            {
                containerQualifiedRound.Find("Block Label Content 1").gameObject.SetActive(false);
                containerQualifiedRound.Find("Block Label Content 2").gameObject.SetActive(false);
                containerQualifiedRound.Find("Block Label Content 3").gameObject.SetActive(false);
                containerQualifiedRound.Find("Block Label Content None").gameObject.SetActive(true);
            }
        }
    }

    public void showCompetitionPrize()
    {
        this.show(this.popupPrizeCompetition);

        BaseCompetitionData compObject = screen.getSelectedCompData();
        List<BaseCompetitionData.CompetitionPrizeList> prizeList = compObject.prizeList;
        this.popupPrizeCompetition.transform.Find("Block Header").Find("Label Comepetition Name").GetComponent<UILabel>().text = compObject.name;
        this.popupPrizeCompetition.transform.Find("Block Header").Find("Texture Logo Competition").GetComponent<UtilUITextureSwitcher>().loadTexture(UtilMatch.GetCompLogo(compObject.compID));

        // Prize blocks are numbered from 1, and i is post incremented, so after the loop it points
        // one past the last filled block. Blocks from there up to 5 are hidden, so three prize
        // entries fill blocks 1 to 3 and hide 4 and 5.
        int i = 1;
        foreach (BaseCompetitionData.CompetitionPrizeList standing in prizeList)
        {
            Transform blockPrize = this.popupPrizeCompetition.transform.Find("Container Prize").Find("Block Prize " + i++);
            blockPrize.gameObject.SetActive(true);
            blockPrize.Find("Container Winner").Find("Label Position").GetComponent<UILabel>().text = this.getWinnerText(standing.rankRange);

            // Each reward slot is shown only when it has a value and is hidden otherwise, since
            // the same blocks are refilled each time the popup opens.
            if (standing.prize.cash > 0)
            {
                blockPrize.Find("Container Rewards 1").gameObject.SetActive(true);
                blockPrize.Find("Container Rewards 1").Find("Label Rewards").GetComponent<UILabel>().text = UtilTextFormat.FormatNumber(standing.prize.cash);
            }
            else
            {
                blockPrize.Find("Container Rewards 1").gameObject.SetActive(false);
            }

            if (standing.prize.gold > 0)
            {
                blockPrize.Find("Container Rewards 2").gameObject.SetActive(true);
                blockPrize.Find("Container Rewards 2").Find("Label Rewards").GetComponent<UILabel>().text = UtilTextFormat.FormatNumber(standing.prize.gold);
            }
            else
            {
                blockPrize.Find("Container Rewards 2").gameObject.SetActive(false);
            }

            // Only the first token is shown, and its item ID chooses the icon sprite.
            if (standing.prize.tokens != null && standing.prize.tokens.Length > 0)
            {
                blockPrize.Find("Container Rewards 3").gameObject.SetActive(true);
                blockPrize.Find("Container Rewards 3").Find("Label Rewards").GetComponent<UILabel>().text = UtilTextFormat.FormatNumber(standing.prize.tokens[0].amount);
                blockPrize.Find("Container Rewards 3").Find("Icon Rewards").GetComponent<UISprite>().spriteName
                    = "general_icon_token_" + standing.prize.tokens[0].itemId;
            }
            else
            {
                blockPrize.Find("Container Rewards 3").gameObject.SetActive(false);
            }
        }

        for (; i <= 5; i++)
        {
            this.popupPrizeCompetition.transform.Find("Container Prize").Find("Block Prize " + i).gameObject.SetActive(false);
        }
    }

    public void showIndividualPrize()
    {
        this.show(this.popupPrizeIndividual);

        BaseCompetitionData compObject = screen.getSelectedCompData();
        List<BaseCompetitionData.CompetitionBestPlayer> prizeList = compObject.bestPlayer;
        this.popupPrizeIndividual.transform.Find("Block Header").Find("Label Comepetition Name").GetComponent<UILabel>().text = compObject.name;
        this.popupPrizeIndividual.transform.Find("Block Header").Find("Texture Logo Competition").GetComponent<UtilUITextureSwitcher>().loadTexture(UtilMatch.GetCompLogo(compObject.compID));

        // All six blocks are hidden first, and each best player entry then turns on the block for
        // its category. List order therefore does not matter, and categories without an entry stay
        // hidden.
        for (int i = 1; i <= 6; i++)
        {
            this.popupPrizeIndividual.transform.Find("Container Prize").Find("Block Prize " + i).gameObject.SetActive(false);
        }

        foreach (BaseCompetitionData.CompetitionBestPlayer standing in prizeList)
        {
            Transform blockPrize = this.popupPrizeIndividual.transform.Find("Container Prize").Find("Block Prize " + this.getTopIndex(standing.type));
            blockPrize.gameObject.SetActive(true);

            if (standing.prize.cash > 0)
            {
                blockPrize.Find("Container Rewards 1").gameObject.SetActive(true);
                blockPrize.Find("Container Rewards 1").Find("Label Rewards").GetComponent<UILabel>().text = UtilTextFormat.FormatNumber(standing.prize.cash);
            }
            else
            {
                blockPrize.Find("Container Rewards 1").gameObject.SetActive(false);
            }

            if (standing.prize.gold > 0)
            {
                blockPrize.Find("Container Rewards 2").gameObject.SetActive(true);
                blockPrize.Find("Container Rewards 2").Find("Label Rewards").GetComponent<UILabel>().text = UtilTextFormat.FormatNumber(standing.prize.gold);
            }
            else
            {
                blockPrize.Find("Container Rewards 2").gameObject.SetActive(false);
            }

            if (standing.prize.tokens != null && standing.prize.tokens.Length > 0)
            {
                blockPrize.Find("Container Rewards 3").gameObject.SetActive(true);
                blockPrize.Find("Container Rewards 3").Find("Label Rewards").GetComponent<UILabel>().text = UtilTextFormat.FormatNumber(standing.prize.tokens[0].amount);
                blockPrize.Find("Container Rewards 3").Find("Icon Rewards").GetComponent<UISprite>().spriteName
                    = "general_icon_token_" + standing.prize.tokens[0].itemId;
            }
            else
            {
                blockPrize.Find("Container Rewards 3").gameObject.SetActive(false);
            }
        }
    }
}
