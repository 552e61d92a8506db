/*
 * Shows completed routine quests one popup at a time, then applies the fame and exp they earned.
 * HandleCompletedRoutine sets HoldCheck and asks the server, ShowComplete queues the results in
 * static fields, and each popup's hide calls ShowPopup for the next step. Fame and exp are held
 * back, then granted once each through level-up chains whose callbacks return to ShowPopup;
 * HoldCheck clears only when nothing is left.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class PopupRoutineQuest : MonoBehaviour {
	public UILabel labelTitle;
	public Transform containerReward;
	public UILabel labelQuantity;

	/// <summary>
	/// Static so the queue outlives each popup instance; Reset clears it together with the stacks
	/// and flag.
	/// </summary>
	private static List<RoutineResult> ResultList;
	
	private static int ExpRewardStack;
	private static int FameRewardStack;
	
	public static bool HoldCheck;
	
	public static void Reset(){
		HoldCheck = false;
		ResultList = null;
		ExpRewardStack = 0;
		FameRewardStack = 0;
	}
	
	public static bool HandleCompletedRoutine(){
		if(!HoldCheck && UserSelf.GetInstance().isAnyRoutineCompleted() && ActionRequest.GetInstance().isRequestDataReady()){
			HoldCheck = true;
			QuestRequestHandler.CheckCompletedRoutineQuests(ShowComplete);
			return true;
		}
		
		return false;
	}

	public static void ShowComplete(string type, JToken data){
		HoldCheck = true;

		UserSelf userSelf = UserSelf.GetInstance();
		userSelf.syncDataWithJSON("routinequests",data);
		userSelf.modifySpirit(data["spiritincr"].ToObject<int>());

		ResultList = data["arrcompleted"].ToObject<List<RoutineResult>>();
		
		ExpRewardStack = 0;
		FameRewardStack = 0;
		
		ShowPopup();
	}

	private static void ShowPopup(){
		// One step per call: next result popup, else one fame grant, else one exp grant, else
		// release HoldCheck. Example: two results with 30 exp and 5 fame each give two popups,
		// then fame 10, then exp 60.
		if(ResultList.Count > 0){
			PopupRoutineQuest popup = UtilGeneral.ShowPrefab("00 Prefab/Popups/Popup Routine Quest").GetComponent<PopupRoutineQuest>();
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
			HoldCheck = false;
		}
		
	}

	public void setResult(RoutineResult data){
		string questTitle = Localization.Get("0000 ToDo - Routine Desc "+data.questid);
		labelTitle.text = string.Format(Localization.Get("0201 Popup Routine - Title"),questTitle);

		BaseReward rewards = data.rewardsdata;
		int quantity = UtilReward.SetSingleReward(rewards,containerReward);
		labelQuantity.text = UtilTextFormat.FormatNumber(quantity);

		// Exp and fame move into the stacks and are zeroed so claimRewards does not grant them
		// again.
		ExpRewardStack += rewards.exp;
        rewards.exp = 0;
		
		FameRewardStack += rewards.reputation;
		rewards.reputation = 0;

		BaseUserSelf.AddExperienceReturnData levelResult;
		BaseUserSelf.AddExperienceReturnData fameResult;

		UserSelf.GetInstance().claimRewards(rewards,data.newcards,data.newequipments, out levelResult,out fameResult);
		UtilGeneral.ShowPrefabParticle3D("00 Prefab/Vfx_Particles/Vfx_popupreward_particle",this.transform);
	}
	
	public void hide(){
		// Advances the chain; without it later results and the stacked grants never run and
		// HoldCheck stays set.
		ShowPopup();
		
		this.gameObject.SetActive(false);
		Destroy(this.gameObject);
	}

	public class RoutineResult
	{
		public string questid;
		public BaseReward rewardsdata;
        public BaseUserSelf.UserCard[] newcards;
		public BaseUserSelf.UserEquipment[] newequipments;
    }
}
