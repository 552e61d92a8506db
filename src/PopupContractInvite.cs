/*
 * Shows the contract invite popup once, when the player is eligible; HandleCompletedRequirement
 * sets HoldCheck, and hide clears it before changing scene.
 */
using UnityEngine;

public class PopupContractInvite : MonoBehaviour {
	public static bool HoldCheck;
	
	public static void Reset(){
		HoldCheck = false;
	}
	
	public static bool HandleCompletedRequirement(){
		UserSelf userSelf = UserSelf.GetInstance();
		
		// All five must hold: no popup pending, invite not yet viewed, no club ID, club feature
		// unlocked, and reputation at least UtilGeneral.GetContractFame().
		if(!HoldCheck && !UserPersistence.GetInstance().tutorial.isInviteViewed() &&
			string.IsNullOrEmpty(userSelf.clubDetails.clubID) && !userSelf.isFeatureLocked("club") &&
			userSelf.reputation >= UtilGeneral.GetContractFame()){
			HoldCheck = true;
			ShowPopup();
			return true;
		}
		
		return false;
	}
	
	private static void ShowPopup(){
		UtilGeneral.ShowPrefab("00 Prefab/Popups/Popup Contract Invite");
		UserPersistence.GetInstance().tutorial.setInviteViewed(true);
	}

	public void hide(){
		HoldCheck = false;
		ChangeScene.Go("1401 Contract Screen");
	}
}
