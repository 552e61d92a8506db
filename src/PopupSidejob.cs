/*
 * Shows finished side jobs one popup at a time, then grants their stacked fame and exp, and
 * finally runs the caller's completion callback. HandleCompletedSidejob stores that callback, sets
 * HoldCheck and requests results; ShowComplete syncs user data and queues them. Each popup's hide
 * calls ShowPopup again, and level-up chains call back into it, so the chain advances until
 * nothing remains.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class PopupSidejob : BasePopupRewards {
	public UILabel titleLabel;
	public UILabel resultLabel;
	public UILabel recordLabel;
	public  GameObject blockNewRecord;

	/// <summary>
	/// Run once when the chain ends, then cleared so it cannot fire twice.
	/// </summary>
	private static EventDelegate.Callback OnComplete;
	private static List<SidejobResult> ResultList;

	private static int ExpRewardStack;
	private static int FameRewardStack;
	
	public static bool HoldCheck;
	
	public static void Reset(){
		HoldCheck = false;
		OnComplete = null;
		ResultList = null;
		ExpRewardStack = 0;
		FameRewardStack = 0;
	}

	public static bool HandleCompletedSidejob(EventDelegate.Callback onComplete){
		// When a chain is running, nothing is completed or request data is not ready, this returns
		// false without storing onComplete, so that callback is never run.
		if(!HoldCheck && UserSelf.GetInstance().isAnySidejobCompleted() && ActionRequest.GetInstance().isRequestDataReady()){
			HoldCheck = true;
			OnComplete = onComplete;
			SideJobsRequestHandler.CheckCompletedJobs(ShowComplete);
			return true;
		}
		
		return false;
	}
	
	public static void ShowComplete(string type, JToken data){
		HoldCheck = true;

		UserSelf userSelf = UserSelf.GetInstance();
		userSelf.syncDataWithJSON("sidejob",data["userQuests"]);
		userSelf.modifySpirit(data["spiritincr"].ToObject<int>());

		ResultList = data["jobResults"].ToObject<List<SidejobResult>>();
		ExpRewardStack = 0;
		FameRewardStack = 0;
		
		ShowPopup();
	}

	private static void ShowPopup(){
		if(ResultList.Count > 0){
			PopupSidejob popup = UtilGeneral.ShowPrefab("00 Prefab/Popups/Popup Side Job").GetComponent<PopupSidejob>();
			popup.setResult(ResultList[0]);
			ResultList.RemoveAt(0);
		}else if(FameRewardStack > 0){
			UserSelf userSelf = UserSelf.GetInstance();
			BaseUserSelf.AddExperienceReturnData fameResult = userSelf.modifyReputation(FameRewardStack);
			FameRewardStack = 0;
			PopupFameLevelUp.ShowFameLevelUpChain(fameResult,new EventDelegate.Callback(ShowPopup));
		}else if(ExpRewardStack > 0){
			UserSelf userSelf = UserSelf.GetInstance();
			BaseUserSelf.AddExperienceReturnData levelResult = userSelf.addExperience(ExpRewardStack);
			ExpRewardStack = 0;
			LevelUpPopup.ShowLevelUpChain(levelResult,new EventDelegate.Callback(ShowPopup));
		}else{
			// Cleared before OnComplete runs, so a check started from the callback is not blocked.
			HoldCheck = false;
			if(OnComplete != null){
				OnComplete();
				OnComplete = null;
			}
		}
		
	}


	public void setResult(SidejobResult data){
		titleLabel.text = string.Format(Localization.Get("1501 Popup Result - Job Title"),getSidejobName(data.code));

		resultLabel.text = Localization.Get("1501 Popup Result - Info "+data.code);
		recordLabel.text = string.Format(Localization.Get("1501 Popup Result - Scoring "+data.code),data.currScore);
		blockNewRecord.SetActive(data.newHScore);

		BaseReward rewards = data.rewards;
		// A new high score replaces the gold reward with the configured bonus instead of adding to
		// it: 100 gold with a bonus of 50 shows and grants 50.
		if(data.newHScore){
			rewards.gold = SystemConfig.GetInstance().config.confActivity.sidejobs.bonusGoldHighScore;
		}

		// The displayed values still include exp and reputation before they are moved to the
		// stacks below.
		setValue(rewards.reputation,rewards.exp,rewards.cash,rewards.gold);

		ExpRewardStack += rewards.exp;
        rewards.exp = 0;
		
		FameRewardStack += rewards.reputation;
		rewards.reputation = 0;

		BaseUserSelf.AddExperienceReturnData levelResult;
		BaseUserSelf.AddExperienceReturnData fameResult;

		UserSelf.GetInstance().claimRewards(rewards, new BaseUserSelf.UserCard[0], new BaseUserSelf.UserEquipment[0], out levelResult,out fameResult);
	}

    public void hide(){
		ShowPopup();
		
		this.gameObject.SetActive(false);
		Destroy(this.gameObject);
	}

	/// <summary>
	/// Linear search of the configured side jobs; an unknown code yields an empty name in the
	/// title.
	/// </summary>
	private string getSidejobName(string code){
		foreach(BaseSystemConfig.SideJobData obj in SystemConfig.GetInstance().config.confActivity.sidejobs.sideJobList){
			if(obj.code.Equals(code)){
				return obj.name;
			}
		}
		
		return string.Empty;
		
	}

	public class SidejobResult
	{
		public string code;
		public bool newHScore;
		public int currScore;
		public bool jobLvlUp;
		public int jobLvl;
		public BaseReward rewards;
	}
}
