/*
 * Fills the home competition panel: a five row standing for the club's first competition, plus up
 * to two cup status slots. The standing block and first stat slot start hidden and are shown only
 * when that competition's data is found. The cup loop then fills slots 1 and 2, and the last loop
 * hides whatever slots it did not reach.
 */
using UnityEngine;
using System.Collections.Generic;

public class HomeItemComp : MonoBehaviour
{
    public UILabel[] clubRankLabel;
    public UILabel[] clubNameLabel;
    public UILabel[] clubPointLabel;
    public UtilUITextureSwitcher[] clubLogoTexture;

    public UILabel[] compStatLabel;
    public UtilUITextureSwitcher[] compLogoTexture;

    public GameObject blockStanding;

    public void setItem()
    {
        var user                       = UserSelf.GetInstance();
        var comp                       = CompFixtureGetter.GetInstance();

        //disable standing, and stat temporarily
        compStatLabel[0].gameObject.SetActive(false);
        compLogoTexture[0].gameObject.SetActive(false);
        blockStanding.SetActive(false);

        BaseCompetitionData mainCompetition = null;

        string clubID                  = user.clubDetails.clubID;
        // Only the first competition in the club data drives the standing. With none, compID stays
        // empty and the standing stays hidden.
        string compID                  = (user.clubData.competitions.Count > 0) ? user.clubData.competitions[0].compID : string.Empty;

        if (!string.IsNullOrEmpty(compID))
        {
            mainCompetition         = comp.getCompDataByCompID(compID);

            if (mainCompetition != null)
            {
                //search user position
                int standingRank    = -1;
                foreach (KeyValuePair<string, BaseCompetitionData.GroupStanding> standing in mainCompetition.clubStanding)
                {
                    string currClubID   = standing.Key;
                    int currRank        = standing.Value.rank;
                    // Ranks are zero based here, so rank 0 is displayed as 1.
                    int currRankNumber  = currRank + 1;
                    bool userFound      = false;

                    if (currClubID.Equals(clubID))
                    {
                        //if user rank >4 then show rank 5 (gap), but lets fill info like this
                        if (currRank > 4)       
                        {
                            // A user ranked 8th (rank 7) is drawn in row 4 but keeps the label 8,
                            // so the fifth row ends up showing the user.
                            currRank    = 4;
                        }

                        userFound       = true;
                        standingRank    = currRank;
                    }

                    //set text
                    if (currRank < 5 && (userFound || currRank != standingRank))
                    {
                        // Only rows 0 to 4 are written. standingRank holds the user's row once the
                        // user is met, and -1 before that. A club sharing that row is skipped
                        // after the user is placed, and a club drawn there earlier is overwritten
                        // by the user, so the user's row wins in either order.
                        clubRankLabel[currRank].text    = string.Format(Localization.Get("0000 General - Rank"), currRankNumber);
                        clubNameLabel[currRank].text    = mainCompetition.clubName[currClubID];
                        clubPointLabel[currRank].text   = UtilTextFormat.FormatNumber(standing.Value.point);
                        clubLogoTexture[currRank].loadTexture("logo_" + currClubID);

                        if(userFound)
                        {
                            // Only the user's row receives the self colour here.
                            clubRankLabel[currRank].color  = UtilColor.GetInstance().colorClubSelf;
                            clubNameLabel[currRank].color  = UtilColor.GetInstance().colorClubSelf;
                            clubPointLabel[currRank].color = UtilColor.GetInstance().colorClubSelf;
                        }
                    }
                }

                //unhide standing, and show competition stat
                blockStanding.SetActive(true);
                compStatLabel[0].gameObject.SetActive(true);
                compLogoTexture[0].gameObject.SetActive(true);

                string compName         = mainCompetition.name;
                string compLogoName     = UtilMatch.GetCompLogo(mainCompetition.compID);

                compStatLabel[0].text   = compName;
                compLogoTexture[0].loadTexture(compLogoName);
            }
        }

        int statIdx = 1;
        foreach (KeyValuePair<string, BaseCompetitionData> statComp in comp.getClubComp())
        {
            BaseCompetitionData competition = statComp.Value;

            // The comparison is by reference, so only the same object returned for the main
            // competition is skipped.
            if(mainCompetition == competition)
            {
                continue;   // skip if already shown at league data
            }

            if(!competition.compType.Equals("CUP"))
            {
                continue;   // dont show if it's not cup
            }

            string strState         = string.Empty;
            // Elimination takes priority over the state. State "CompRound GStage" maps to the
            // group key, and any other state maps to the final key.
            if(competition.clubState.eliminated)
            {
                strState            = "0201 Comp Cup - Out";
            }
            else
            {
                string compState    = competition.clubState.state;
                if(compState.Equals("CompRound GStage"))
                {
                    strState        = "0201 Comp Cup - Group";
                }
                else
                {
                    strState        = "0201 Comp Cup - Final";
                }
            }

            //show lag info
            compStatLabel[statIdx].gameObject.SetActive(true);
            compLogoTexture[statIdx].gameObject.SetActive(true);

            compStatLabel[statIdx].text = Localization.Get(strState);
            compLogoTexture[statIdx].loadTexture(UtilMatch.GetCompLogo(competition.compID));
            
            if((++statIdx) >= 3)
            {
                break;  // hanya max 2 stat
            }
        }

        // Starts from the first slot the cup loop left unused and hides it and any slots after it
        // up to slot 2. With no cups, slots 1 and 2 are both hidden.
        for(; statIdx < 3; ++statIdx)
        {
            compStatLabel[statIdx].gameObject.SetActive(false);
            compLogoTexture[statIdx].gameObject.SetActive(false);
        }
    }
}
