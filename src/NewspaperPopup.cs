using UnityEngine;

// The newspaper shown on the home screen when the player has joined a club: the date of the news and
// the article for a pro or an amateur club, naming the player and the club.
public class NewspaperPopup : MonoBehaviour {

	public enum NewsType { JoinClub }

	public UILabel dateLabel;
	public UILabel titleLabel;
	public UILabel subtitleLabel;
	public UILabel content1Label;
	public UILabel content2Label;

	public void setData(int timestamp, NewsType type) {
		dateLabel.text = UtilTime.GetFormattedLocalTime(timestamp, UtilTime.TimeFormat.FULL_DAY_DATE_MONTH_YEAR);

		switch (type) {
		case NewsType.JoinClub:
			UserSelf user = UserSelf.GetInstance();
			string playerName = user.getFullName();
			string clubName = user.clubDetails.name;

			if (UtilClub.GetClubType(user.clubDetails.clubID).Equals(BaseClubData.CLUB_TYPE_PRO)) {
				setArticle(ConstLocalization.CONTRACT_NEWS_PRO_TITLE, ConstLocalization.CONTRACT_NEWS_PRO_SUBTITLE,
					ConstLocalization.CONTRACT_NEWS_PRO_CONTENT1, ConstLocalization.CONTRACT_NEWS_PRO_CONTENT2, playerName, clubName);
			} else {
				setArticle(ConstLocalization.CONTRACT_NEWS_AMT_TITLE, ConstLocalization.CONTRACT_NEWS_AMT_SUBTITLE,
					ConstLocalization.CONTRACT_NEWS_AMT_CONTENT1, ConstLocalization.CONTRACT_NEWS_AMT_CONTENT2, playerName, clubName);
			}
			break;
		}
	}

	private void setArticle(string title, string subtitle, string content1, string content2, string playerName, string clubName) {
		titleLabel.text = string.Format(Localization.Get(title), playerName, clubName);
		subtitleLabel.text = string.Format(Localization.Get(subtitle), playerName, clubName);
		content1Label.text = string.Format(Localization.Get(content1), playerName, clubName);
		content2Label.text = string.Format(Localization.Get(content2), playerName, clubName);
	}

	public void hide() {
		gameObject.SetActive(false);
		Destroy(gameObject);
	}
}
