using UnityEngine;
using Newtonsoft.Json.Linq;

/*
 * Registration scene (0104) of a new player, after the intro comic. First the player's first and
 * last name (ProfileRequestHandler.RegisterName; a name already taken is refused with "#6001"), then
 * the avatar (head, skin colour, hair, hair colour: the chosen toggle of each row, counted from 1,
 * shown on the avatar preview) and the start position (the keys of confIntroTutorial's
 * reqistration_equipments), sent with CreateInitialAvatarAndPos. Then the intro phase moves on to
 * registration and the next intro scene follows.
 */
public class RegistrationScreen : MonoBehaviour {

	private static readonly string[] POSITIONS = { "GK", "DF", "MF", "FW" };

	public GameObject menuName;
	public UIInput inputNameFirst;
	public UIInput inputNameLast;
	public UIButton buttonNext;

	public GameObject menuAvatar;
	public AvatarItem avatar;
	public UIToggle[] toggleHead;
	public UIToggle[] toggleSkinColor;
	public UIToggle[] toggleHair;
	public UIToggle[] toggleHairColor;
	public UIToggle[] togglePosition;
	public UIButton buttonComplete;

	void Awake() {
		EventDelegate.Set(buttonNext.onClick, registerName);
		EventDelegate.Set(buttonComplete.onClick, createAvatar);
		foreach (UIToggle[] row in new UIToggle[][] { toggleHead, toggleSkinColor, toggleHair, toggleHairColor }) {
			foreach (UIToggle toggle in row) {
				EventDelegate.Add(toggle.onChange, refreshAvatar);
			}
		}
	}

	void Start() {
		UtilAnalytics.TrackFunnelActionIntro(UtilAnalytics.ACTION_INTRO_REGISTRATION);
		refreshAvatar();
	}

	void registerName() {
		string nameFirst = inputNameFirst.value.Trim();
		string nameLast = inputNameLast.value.Trim();
		if (string.IsNullOrEmpty(nameFirst) || string.IsNullOrEmpty(nameLast)) {
			return;
		}
		ProfileRequestHandler.RegisterName(nameFirst, nameLast, onRegisterName);
	}

	void onRegisterName(string type, JObject data) {
		if ((string)data["error"] == ConstError.PROFILE_EXISTING_NAME) {
			GeneralPopup.ShowErrorLocalize(ConstLocalization.ERROR_TITLE, ConstLocalization.REGIS_ERROR_NAME, ConstLocalization.CONFIRM_OK);
			return;
		}
		menuName.SetActive(false);
		menuAvatar.SetActive(true);
	}

	// the chosen toggle of a row, counted from 1
	int selected(UIToggle[] row) {
		for (int i = 0; i < row.Length; i++) {
			if (row[i].value) {
				return i + 1;
			}
		}
		return 1;
	}

	void refreshAvatar() {
		avatar.setAvatar(selected(toggleHead), selected(toggleHair), selected(toggleSkinColor), selected(toggleHairColor));
	}

	void createAvatar() {
		string startPos = POSITIONS[selected(togglePosition) - 1];
		ProfileRequestHandler.CreateInitialAvatarAndPos(selected(toggleHead), selected(toggleSkinColor), selected(toggleHair), selected(toggleHairColor), startPos, onAvatarCreated);
	}

	void onAvatarCreated(string type, JObject data) {
		UserAccount.GetInstance().updateIntroPhase(UtilTutorial.PHASE_REGISTRATION);
		SceneManager.GetInstance().gotoScene(UtilTutorial.GetNextIntroScene(), false);
	}
}
