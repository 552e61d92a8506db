/// <summary>
/// Displays the daily salary notice with today's date, the amount and the user's name, and plays a
/// particle effect. The club name and logo are filled only when the user has a club. hide runs the
/// stored callback before closing the popup.
/// </summary>
public class DailySalaryPopup : UnityEngine.MonoBehaviour {

	public delegate void OnHide();

	public UILabel clubNameLabel;
	public UtilUITextureSwitcher clubLogoTexture;
	public UILabel dateLabel;
	public UILabel salaryLabel;
	public UILabel nameLabel;

	private OnHide onHide;

	public void show(int salary, OnHide callback) {
		UserSelf userSelf = UserSelf.GetInstance();
		if (!string.IsNullOrEmpty(userSelf.clubDetails.clubID)) {
			clubNameLabel.text = userSelf.clubDetails.name;
			clubLogoTexture.loadTexture("logo_" + userSelf.clubDetails.clubID);
		}
		dateLabel.text = UtilTime.GetFormattedLocalTime(UtilTime.TimeFormat.DATE_MONTH_YEAR2);
		salaryLabel.text = UtilTextFormat.FormatNumber(salary);
		nameLabel.text = userSelf.getFullName();

		onHide = callback;
		UtilGeneral.ShowPrefabParticle3D("00 Prefab/Vfx_Particles/Vfx_popupreward_particle", transform);
	}

	public void hide() {
		if (onHide != null) {
			onHide();
		}
		gameObject.GetComponent<PopupDestroy>().Hide();
	}
}
