/*
 * Renders one challenge log entry as the current user sees it: the result with gradient colors,
 * the date, the opponent's name, the challenge type and up to three reward slots. Awake caches the
 * labels and the three slot widgets. setLogData stores the entry, and refresh fills the widgets
 * and also runs on OnEnable. Because refresh returns early when there is no log, setLogData must
 * come before enabling, or refresh must be called again afterwards.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using System.Collections.Generic;

public class ChallengeItemLog : MonoBehaviour {
	
    private UILabel resultLabel;
    private UILabel dateLabel;
    private UILabel actionLabel;
    private UILabel typeLabel;
    private List<UISprite> rewardSprites;
    private List<UILabel> rewardLabels;

    private UserSelf user;

    private BaseChallengeLog mLog;

    private bool isInit = false;
	
	void Awake() {
        UnityEngine.Transform contentLabel = this.transform.Find("Content Label");
        UnityEngine.Transform contentRewards = this.transform.Find("Content Rewards");
		
		this.resultLabel = contentLabel.Find("Label Result").GetComponent<UILabel>();
		this.dateLabel = contentLabel.Find("Label Date").GetComponent<UILabel>();
		this.actionLabel = contentLabel.Find("Label Action Challenge").GetComponent<UILabel>();
		this.typeLabel = contentLabel.Find("Label Type Challenge").GetComponent<UILabel>();

        this.rewardSprites = new List<UISprite>();
        this.rewardLabels = new List<UILabel>();

        // Three fixed slots, found as children "Rewards 1" to "Rewards 3"; rewardSprites and
        // rewardLabels stay parallel by index.
        int max = 3;
        for (int i = 1; i <= max; i++) {
            UnityEngine.Transform rewards = contentRewards.Find("Rewards " + i);
            this.rewardSprites.Add(rewards.Find("Icon Rewards").GetComponent<UISprite>());
            this.rewardLabels.Add(rewards.Find("Label Rewards").GetComponent<UILabel>());
        }

        this.user = UserSelf.GetInstance();
		
		this.isInit = true;
	}

    private void OnEnable() {
        this.refresh();
    }

    public void setLogData(BaseChallengeLog log) {
        this.mLog = log;
    }

    public void refresh() {
        if(!this.isInit || this.mLog == null) {
            return;
        }

        string typeFormat = Localization.Get("0401 Log - Label in type");
        
        // The opponent is whichever of the first two user IDs differs from the current user's, and
        // their name is then looked up in usernames.
        string otherPlayerID = ( this.mLog.userIDs[0] != this.user.userID ) ? this.mLog.userIDs[0] : this.mLog.userIDs[1];

        bool isActive = ( this.mLog.initiator == this.user.userID );
        // The user won when role and winresult agree: initiator with winresult true, or
        // non-initiator with winresult false.
        bool isWin = ( isActive == this.mLog.winresult );

        List<string> rewardCodes = new List<string>();
        List<int> rewards = new List<int>();
        Color colorResultGrad1;
        Color colorResultGrad2;
        string resultString;
        string resultFormat;
        UtilColor colorTable = UtilColor.GetInstance();
        if (isWin) {
            resultString = Localization.Get("0401 Log - Win");
            colorResultGrad1 = colorTable.colorWinGrad1;
            colorResultGrad2 = colorTable.colorWinGrad2;
        }else {
            resultString = Localization.Get("0401 Log - Lose");
            colorResultGrad1 = colorTable.colorLoseGrad1;
            colorResultGrad2 = colorTable.colorLoseGrad2;
        }

        // The initiator sees three gains in the order experience, reputation, condition, and the
        // other side sees only condition. rewardCodes and rewards are filled in the same order, so
        // index i pairs an icon with its value.
        if (isActive) {
            resultFormat = Localization.Get("0401 Log - Active");
          
            rewardCodes.Add("home_icon_xp_01");
            rewardCodes.Add("general_icon_fame_01");
            rewardCodes.Add("home_icon_cnd_01");

            rewards.Add(this.mLog.initGains.exp);
            rewards.Add(this.mLog.initGains.reputation);
            rewards.Add(this.mLog.initGains.condition);
        }else {
            resultFormat = Localization.Get("0401 Log - Passive");
            
            rewardCodes.Add("home_icon_cnd_01");

            rewards.Add(this.mLog.oppGains.condition);
        }

        string challengeType = Localization.Get(string.Format("0401 Type - Name {0}", this.mLog.challenge));

        this.resultLabel.gradientBottom = colorResultGrad1;
        this.resultLabel.gradientTop = colorResultGrad2; 
        this.resultLabel.text = resultString;
        
        this.dateLabel.text = UtilTime.GetFormattedLocalTime(this.mLog.timestamp, UtilTime.TimeFormat.FULL);
        
        this.actionLabel.text = string.Format(resultFormat, this.mLog.usernames[otherPlayerID]);
        this.typeLabel.text = string.Format(typeFormat, challengeType);
        
        // Slots past the reward count, or holding zero, are hidden. For example, a passive log
        // with condition 5 shows slot 1 and hides slots 2 and 3.
        for (int i = 0; i < this.rewardSprites.Count; i++) {
            if (i < rewards.Count && rewards[i] != 0) {
                this.rewardSprites[i].gameObject.SetActive(true);
                this.rewardLabels[i].gameObject.SetActive(true);

                this.rewardSprites[i].spriteName = rewardCodes[i];
                // Negative values get the minus color prefix and positive ones the plus prefix,
                // since zero never reaches this branch.
                if (rewards[i] < 0) {
                    this.rewardLabels[i].text = colorTable.colorLogMinus + UtilTextFormat.FormatNumber(rewards[i]);
                }else {
                    this.rewardLabels[i].text = colorTable.colorLogPlus + UtilTextFormat.FormatNumber(rewards[i]);
                }
            }else {
                this.rewardSprites[i].gameObject.SetActive(false);
                this.rewardLabels[i].gameObject.SetActive(false);
            }
        }
    }
}
