/*
 * Daily login result: a login flag, a salary and the reward slots for the day. The nested types
 * chain a reward set to its slots.
 */
using System.Collections.Generic;

public class BaseDailyLogin
{
    public class RewardsInfo
    {
        public string rwdType;
        public bool hasModGen;
        public float bonusPerGen;
        public BaseReward reward;
    }
    public class RewardsDetail
    {
        public string rewardID;
        public int timestamp;
        public List<RewardsInfo> slotRewards;
    }
    public class DailyRewards
    {
        public RewardsDetail loginRewards;
        public int rewardIdx;
        public RewardsInfo slotData;
        public int levelincr;
    }

    public bool dailylogin;
    public int salary;
    /// <summary>
    /// Created with the object, so dailyrewards starts non-null even though its own fields start
    /// null.
    /// </summary>
    public DailyRewards dailyrewards = new DailyRewards();
}
