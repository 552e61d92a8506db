using System.Collections.Generic;
using UnityEngine;

// The profile popup of the local player (Self, the default) or of another player (OTHER, whose data
// the opener passes with setUser): avatar, name, level and generation, fame, club and total stats,
// with the trophy tab reading the same user.
public class ProfilePopup : MonoBehaviour {

	public enum PROFILE_TYPE { Self, OTHER }

	public AvatarItem avatar;
	public UILabel nameLabel;
	public UILabel levelGenLabel;
	public UILabel fameLabel;
	public UILabel clubLabel;
	public List<UILabel> statsLabel;
	public ProfilePopupTrophy trophy;

	private PROFILE_TYPE type = PROFILE_TYPE.Self;
	private BaseUser user;

	void Start() {
		refresh();
	}

	public PROFILE_TYPE getType() {
		return type;
	}

	public void setType(PROFILE_TYPE profileType) {
		type = profileType;
	}

	public BaseUser getUser() {
		return user;
	}

	public void setUser(BaseUser userData) {
		user = userData;
		refresh();
	}

	public void refresh() {
		BaseUser shown = (type == PROFILE_TYPE.Self) ? UserSelf.GetInstance() : user;
		if (shown == null) {
			return;
		}

		avatar.setAvatar(shown.avatar);
		avatar.refresh();

		nameLabel.text = shown.getFullName();
		levelGenLabel.text = string.Format(Localization.Get("0000 General - Level Gen"), shown.level, shown.generation);
		fameLabel.text = UtilTextFormat.FormatNumber(shown.reputation);
		clubLabel.text = shown.clubDetails.name;

		string[] statString = BaseStats.StatString;
		BaseStats stats = shown.getTotalStats(false);
		for (int i = 0; i < statsLabel.Count && i < statString.Length; i++) {
			statsLabel[i].text = UtilTextFormat.FormatNumber((long)stats[statString[i]]);
		}

		if (trophy.gameObject.activeInHierarchy) {
			trophy.refresh();
		}
	}

	public void close() {
		gameObject.SetActive(false);
		Destroy(gameObject);
	}
}
