using System.Collections.Generic;
using UnityEngine;

// The leaderboard submenu of the fame screen: one page of a fame leaderboard (each row's rank, name and
// fame, the player's own row in the self colour). The leaderboards loaded with the home data are shown
// one after another; the previous and next page ask FameLeaderboardGetter for the ranks not loaded yet.
public class FameMenuLeaderboard : MonoBehaviour {

	public UILabel categoryLabel;
	public UILabel pageLabel;
	public UILabel[] rankLabel;
	public UILabel[] nameLabel;
	public UILabel[] fameLabel;

	private int shownIndex;
	private int page;

	void OnEnable() {
		shownIndex = 0;
		page = 0;
		showPage();
	}

	public void nextLeaderboard() {
		shownIndex = (shownIndex + 1) % FameLeaderboardGetter.GetInstance().getLeaderboardData().Count;
		page = 0;
		showPage();
	}

	public void nextPage() {
		if ((page + 1) * rankLabel.Length <= getShown().lastIndex) {
			page++;
			showPage();
		}
	}

	public void prevPage() {
		if (page > 0) {
			page--;
			showPage();
		}
	}

	private BaseLeaderboardData getShown() {
		return FameLeaderboardGetter.GetInstance().getLeaderboardData()[shownIndex];
	}

	private void showPage() {
		if (FameLeaderboardGetter.GetInstance().getLeaderboardData().Count == 0) {
			return;
		}

		BaseLeaderboardData data = getShown();
		int start = page * rankLabel.Length;
		int end = Mathf.Min(start + rankLabel.Length, data.lastIndex + 1) - 1;
		FameLeaderboardGetter.GetInstance().getRankRange(data, start, end, fillPage);
	}

	private void fillPage() {
		BaseLeaderboardData data = getShown();
		UtilColor color = UtilColor.GetInstance();
		categoryLabel.text = data.categoryName;
		pageLabel.text = string.Format(Localization.Get("0000 General - Value Limit"), page + 1, data.lastIndex / rankLabel.Length + 1);

		for (int i = 0; i < rankLabel.Length; i++) {
			int idx = page * rankLabel.Length + i;
			BaseLeaderboardData.FameRank rank = (idx <= data.lastIndex) ? data.rankDataList[idx] : null;
			if (rank == null) {
				rankLabel[i].text = string.Empty;
				nameLabel[i].text = string.Empty;
				fameLabel[i].text = string.Empty;
				continue;
			}

			rankLabel[i].text = string.Format(Localization.Get("0000 General - Rank"), rank.rank);
			nameLabel[i].text = rank.name;
			fameLabel[i].text = UtilTextFormat.FormatNumber(rank.fame);

			Color rowColor = (rank.index == data.selfIndex) ? color.colorLabelSelf : color.colorLabelDefault;
			rankLabel[i].color = rowColor;
			nameLabel[i].color = rowColor;
			fameLabel[i].color = rowColor;
		}
	}
}
