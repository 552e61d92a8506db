/*
 * Shows one side job as a card in one of three blocks. The card is locked until the player's
 * generation reaches the job's unlock generation. It is ongoing while the player's active job list
 * holds an entry with this code, and active, meaning it can be started, otherwise. setSidejob
 * picks the block, fills its widgets and records the choice in state. updateTime is then called
 * repeatedly with the current timestamp and only refreshes the ongoing block, using getScore to
 * show a score that climbs toward the job's final score.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class SidejobContent : MonoBehaviour
{
    /// <summary>
    /// Display states; state stays at STATE_NONE until the first setSidejob call.
    /// </summary>
    private const int STATE_NONE = 0;
    private const int STATE_ACTIVE = 1;
    private const int STATE_ONGOING = 2;
    private const int STATE_LOCK = 3;

    public GameObject blockActive;
    public GameObject blockOngoing;
    public GameObject blockLocked;
    public UIButton actionButton;
    public UILabel activeNameLabel;
    public UISprite[] costSprites;
    public UILabel[] costLabels;
    public UtilUITextureSwitcher iconTexture;
    public UISprite progressSprite;
    public UILabel levelLabel;
    public UILabel timeLabel;
    public UISprite[] resultSprites;
    public UILabel recordLabel;
    public UILabel descLabel;
    public UILabel ongoingNameLabel;
    public UILabel ongoingTimeLabel;
    public UILabel ongoingInfoLabel;
    public UILabel ongoingProgressLabel;
    public UISprite ongoingProgressSprite;
    public UtilUITextureSwitcher ongoingTexture;
    public UIPlayAnimation ongoingAnim;
    public UILabel lockedLevelLabel;

    private int state = STATE_NONE;
    private bool isInit = false;

    /// <summary>
    /// Length of one scoring part, in the same units as the job's start and complete timestamps;
    /// read once from config by initialize.
    /// </summary>
    private int progressInterval;

    [HideInInspector]
    public string code;



    void Awake()
    {
        initialize();
    }

    /// <summary>
    /// Guarded by isInit so it runs once even though both Awake and setSidejob call it; setSidejob
    /// needs progressInterval ready whatever the call order.
    /// </summary>
    private void initialize()
    {
        if (!isInit)
        {
            progressInterval = SystemConfig.GetInstance().config.confActivity.sidejobs.progress_interval;

            isInit = true;
        }
    }

    /// <summary>
    /// Refreshes the countdown, live score and progress bar of the ongoing block; in any other
    /// state it does nothing. Example: start 1000, complete 1400 and currTime 1100 give a fill of
    /// 100 / 400 = 0.25.
    /// </summary>
    public void updateTime(int currTime)
    {
        if (state == STATE_ONGOING)
        {
            BaseUserSelf.QuestActiveJob ongoingJob = getOngoingJob(code);
            if (ongoingJob != null && ongoingJob.complete > currTime)
            {
                ongoingTimeLabel.text = UtilTime.GetFormattedTimeLeft(
                    ongoingJob.complete - currTime, UtilTime.TimeFormat.TIMELEFT);
                
                ongoingProgressLabel.text = string.Format(Localization.Get(
                    "1501 Content Active - Scoring " + code), getScore(ongoingJob, currTime));

                ongoingProgressSprite.fillAmount = (currTime - ongoingJob.start) / (float)(ongoingJob.complete - ongoingJob.start);
            }
            else
            {
                // Reached when the job is no longer in the active list or its completion time has
                // passed: the labels are cleared and the bar is shown full.
                ongoingTimeLabel.text = string.Empty;
                ongoingProgressLabel.text = string.Empty;
                ongoingProgressSprite.fillAmount = 1.0f;
            }
        }
    }

    /// <summary>
    /// Binds the card to one configured job and chooses its block; the locked check comes first, so
    /// a locked job never shows as ongoing even if it is in the active list.
    /// </summary>
    public void setSidejob(BaseSystemConfig.ActivitySidejobs confSidejob, BaseSystemConfig.SideJobData data)
    {
        initialize();

        UserSelf userSelf = UserSelf.GetInstance();

        code = data.code;

        // Disabled by default; only the active branch enables it, so locked and ongoing cards
        // cannot be started.
        actionButton.isEnabled = false;
        
        if (userSelf.generation < data.unlockGen)
        {
            blockActive.SetActive(false);
            blockOngoing.SetActive(false);
            blockLocked.SetActive(true);

            lockedLevelLabel.text = string.Format(Localization.Get("1505 Content Locked - Info"), data.unlockGen);

            state = STATE_LOCK;
        }
        else if (getOngoingJob(code) != null)
        {
            blockActive.SetActive(false);
            blockOngoing.SetActive(true);
            blockLocked.SetActive(false);

            ongoingNameLabel.text = data.name;
            
            // Random.Range with int arguments excludes the upper bound, so one of five text
            // variants, 0 to 4, is picked each time this runs.
            ongoingInfoLabel.text = Localization.Get(
                "1501 Content Ongoing - Text " + code + " " + Random.Range(0, 5));
            
            ongoingTexture.loadTexture("sidejob_" + data.code);

            // When the card was showing the active block and has just turned ongoing, the active
            // block is switched back on and ongoingAnim plays forward so the transition is visible
            // over it; hideActive turns that block off.
            if (state == STATE_ACTIVE)
            {
                blockActive.SetActive(true);
                ongoingAnim.Play(true, false);
            }

            state = STATE_ONGOING;

            // Fills the ongoing labels right away instead of waiting for the next tick.
            updateTime(UtilTime.GetCurrentTimestamp());
        }
        else
        {
            blockActive.SetActive(true);
            blockOngoing.SetActive(false);
            blockLocked.SetActive(false);

            actionButton.isEnabled = true;
            
            activeNameLabel.text = data.name;

            int labelCount = 0;
            
            // Cost entries fill slots in the dictionary's enumeration order; data.cost may hold no
            // more entries than costSprites and costLabels, and the next loop hides leftover slots
            // up to three.
            foreach (KeyValuePair<string, int> pair in data.cost)
            {
                costSprites[labelCount].gameObject.SetActive(true);
                costLabels[labelCount].gameObject.SetActive(true);
                
                // Keys other than cash, energy and condition get an empty sprite name.
                costSprites[labelCount].spriteName = getCostIcon(pair.Key);
                costLabels[labelCount].text = UtilTextFormat.FormatNumber(pair.Value);
                
                ++labelCount;
            }
            for (; labelCount < 3; ++labelCount)
            {
                costSprites[labelCount].gameObject.SetActive(false);
                costLabels[labelCount].gameObject.SetActive(false);
            }

            // Job
            iconTexture.loadTexture("sidejob_icon_" + data.code);

            // A job never recorded for this player falls back to a fresh QuestSidejob with its
            // default level, done count and high score.
            BaseUserSelf.QuestSidejob qSidejob;
            if (userSelf.recordjobs.ContainsKey(data.code))
            {
                qSidejob = userSelf.recordjobs[data.code];
            }
            else
            {
                qSidejob = new BaseUserSelf.QuestSidejob();
            }

            // Progress toward the next level is the done count over modNextJobLvl times the
            // current level. Example: modNextJobLvl 5, level 2 and numdone 4 give 4 / 10 = 0.4.
            int cap = confSidejob.modNextJobLvl * qSidejob.level;
            float percentage = (float)qSidejob.numdone/(float)cap;

            progressSprite.fillAmount = percentage;
            
            levelLabel.text = string.Format(Localization.Get("1505 Content Active - Level"), UtilTextFormat.FormatNumber(qSidejob.level));
            timeLabel.text = UtilTime.GetFormattedTimeLeft(data.duration, UtilTime.TimeFormat.TIMELEFT);

            // Reward icons fill slots in the fixed order gold, cash, reputation, exp, skipping any
            // reward of zero or less; the remaining slots up to three are hidden.
            labelCount = 0;

            if (data.baseRewards.gold > 0)
            {
                resultSprites[labelCount].gameObject.SetActive(true);
                resultSprites[labelCount].spriteName = "home_icon_gold_01";
                ++labelCount;
            }
            if (data.baseRewards.cash > 0)
            {
                resultSprites[labelCount].gameObject.SetActive(true);
                resultSprites[labelCount].spriteName = "home_icon_money_01";
                ++labelCount;
            }
            if (data.baseRewards.reputation > 0)
            {
                resultSprites[labelCount].gameObject.SetActive(true);
                resultSprites[labelCount].spriteName = "home_icon_fame_01";
                ++labelCount;
            }
            if (data.baseRewards.exp > 0)
            {
                resultSprites[labelCount].gameObject.SetActive(true);
                resultSprites[labelCount].spriteName = "home_icon_xp_01";
                ++labelCount;
            }
            for (; labelCount < 3; ++labelCount)
            {
                resultSprites[labelCount].gameObject.SetActive(false);
            }

            
            // The best score goes through the job-specific scoring format first, then is placed
            // into the shared record text.
            string bestScore = string.Format(Localization.Get(
                "1501 Content Active - Scoring " + code), qSidejob.hscore);
            
            recordLabel.text = string.Format(Localization.Get("1501 Content Active - Record"), bestScore);
            
            descLabel.text = Localization.Get("1501 Content Active - Description " + code);

            state = STATE_ACTIVE;
        }
    }

    /// <summary>
    /// Only hides the active block, which setSidejob leaves visible when a card turns ongoing.
    /// </summary>
    public void hideActive()
    {
        blockActive.SetActive(false);
    }

    /// <summary>
    /// Maps a cost key to its icon sprite name.
    /// </summary>
    private string getCostIcon(string costKey)
    {
        switch (costKey)
        {
            case "cash":
                return "home_icon_money_01";
            case "energy":
                return "home_icon_energy_01";
            case "condition":
                return "home_icon_cnd_01";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Linear search of the player's active jobs by code; null when none matches, which is how
    /// setSidejob tells an ongoing job from an available one.
    /// </summary>
    private BaseUserSelf.QuestActiveJob getOngoingJob(string jobCode)
    {
        foreach (BaseUserSelf.QuestActiveJob job in UserSelf.GetInstance().activejobs)
        {
            if (job.code.Equals(jobCode))
            {
                return job;
            }
        }
        
        return null;
    }

    /// <summary>
    /// Returns the score shown so far for a running job. The job span is split into parts of
    /// progressInterval, and each part gets a weight from 0 to 99 drawn from a generator built from
    /// the job's progressSeed. Weights of finished parts are summed, the current part adds a share
    /// by elapsed fraction, and the sum is scaled so that all weights together equal finalScore.
    /// </summary>
    private int getScore(BaseUserSelf.QuestActiveJob sidejob, int currTime)
    {
        FSRandom rand = UtilRandomizer.GetNewFSRandomInstance(sidejob.progressSeed);

        // Calc how many parts we have to iterate and the parts raw score
        int jobDur = sidejob.complete - sidejob.start;
        int partAmount = Mathf.CeilToInt((float)jobDur / progressInterval);
        float[] partScore = new float[partAmount];
        int rawTotalScore = 0;

        for (int i = 0; i < partAmount; ++i)
        {
            int nextScore = rand.Next(100);
            partScore[i] = nextScore;
            rawTotalScore += nextScore;
        }

        // Iterate until currTime
        float partialScore = 0;

        // Example: start 0, complete 250 and interval 100 give 3 parts. With weights 40, 60, 20
        // (raw 120) and currTime 150, part one adds 40 and part two adds 60 × 0.5 = 30, giving 70.
        for (int i = 0; i < partAmount; ++i)
        {
            float thisScore = partScore[i];
            int partEnd = sidejob.start + (progressInterval * (i + 1));
            if (partEnd < currTime)
            {
                partialScore += thisScore;
                continue;
            }

            // The last part may be shorter than the interval, so its end is clamped to the
            // completion time; in the example above it spans 200 to 250.
            if (partEnd > sidejob.complete)
            {
                partEnd = sidejob.complete;
            }

            int partStart = sidejob.start + (progressInterval * i);
            float scoredPart = (currTime - partStart) / (float)(partEnd - partStart);
            float scoredValue = thisScore * scoredPart;
            partialScore += scoredValue;
            break;
        }

        // Scaling by finalScore over the raw total makes the value reach finalScore once every
        // part is counted; the example gives floor(70 × 600 / 120) = 350 for finalScore 600.
        return Mathf.FloorToInt(partialScore * sidejob.finalScore / rawTotalScore);
    }
}
