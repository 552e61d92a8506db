using UnityEngine;
using Newtonsoft.Json.Linq;

/*
 * Root of the contract screen and base of the club screen: runs the submenus through the
 * SubMenuManager, shows the current submenu's footer action and calls the screen method that the
 * submenu names for it. A contract or a salary raise is signed through ContractAction; once the
 * server answers, the user's data is read again and the outcome shown.
 */
public class ContractScreen : SubMenuScreen {

	public ContractMenuOffer menuOffer;
	public ContractMenuContract menuContract;
	public ContractMenuSummary menuSummary;

	[System.NonSerialized]
	public SubMenuManager submenuManager;
	[System.NonSerialized]
	public SubMenuMain submenuMain;
	[System.NonSerialized]
	public SubMenuItem itemMain;


	private void Start() {
		submenuManager = SubMenuManager.GetInstance();
		submenuMain = SubMenuMain.GetThis();
		submenuManager.setOnSubmenuChangeCallback(this, onSubmenuChange);
		footer.setActionEvent(doAction);

		if (!string.IsNullOrEmpty(UserSelf.GetInstance().contract.contractID)) {
			gotoIndirectSummary();
		}
	}

	public void gotoSubmenu(SubMenuItem submenu) {
		submenuManager.activeSubMenu(submenu);
		submenuMain.adjustSubMenuIndicator();
	}

	public void gotoIndirectSummary() {
		gotoSummary(ContractMenuSummary.SCREEN_TYPE.TRANSFER);
	}

	public void gotoSalarySummary() {
		int raised = UserSelf.GetInstance().clubDetails.raised;
		gotoSummary(raised > 0 ? ContractMenuSummary.SCREEN_TYPE.RAISE_SUCCESS : ContractMenuSummary.SCREEN_TYPE.RAISE_REJECT);
	}

	public void gotoNegotiationFailed() {
		gotoSummary(ContractMenuSummary.SCREEN_TYPE.RAISE_FAILED);
	}

	private void gotoSummary(ContractMenuSummary.SCREEN_TYPE type) {
		menuSummary.setType(type);
		gotoSubmenu(menuSummary.GetComponent<SubMenuItem>());
	}

	// footer action of the offers submenu
	public void showContract() {
		BaseClubContractOffer offer = menuOffer.getSelected();
		if (offer != null) {
			menuContract.setOffer(offer);
			SubMenuItem submenu = menuContract.GetComponent<SubMenuItem>();
			submenu.actionCallback = "doSignContract";
			gotoSubmenu(submenu);
		}
	}

	public void doSignContract() {
		JObject result = ContractAction.GetInstance().signContract(menuContract.getOffer(), onSignContract);
		if ((string)result["error"] != "#0") {
			Debug.LogWarning(result["error"]);
		}
	}

	public void doSignContractRaiseSalary() {
		JObject result = ContractAction.GetInstance().raiseSalary(onRaiseSalary);
		if ((string)result["error"] != "#0") {
			Debug.LogWarning(result["error"]);
		}
	}

	private void onSignContract(string type, JObject data) {
		if (data["error"] != null) {
			GeneralPopup.ShowErrorLocalize("0000 Error - Title", "1401 Error - Contract Failed", "0000 Confirmation - OK");
			return;
		}
		ProfileRequestHandler.GetUserSelfAllData(onContractSynced);
	}

	private void onContractSynced(string type, JObject data) {
		CompFixtureGetter.Destroy();
		ClubHubGetter.Destroy();
		UserSelf user = UserSelf.GetInstance();
		if (!string.IsNullOrEmpty(user.contract.contractID)) {
			gotoIndirectSummary();
		} else {
			UtilAnalytics.TrackFunnelActionNewUser("JOIN_CLUB");
			ChangeScene.Go("0201 Home Screen");
		}
	}

	private void onRaiseSalary(string type, JObject data) {
		ProfileRequestHandler.GetUserSelfAllData(onRaiseSynced);
	}

	private void onRaiseSynced(string type, JObject data) {
		gotoSalarySummary();
	}
}
