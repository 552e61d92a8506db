/*
 * Lists a club's trophies four to a line in a scroll view that reuses a fixed pool of line blocks,
 * and shows details of the trophy picked. adjustTrophies resets the view. adjustView also runs
 * after each drag: it works out from the panel's clip offset which lines are in view, then moves
 * and refills the blocks. Choosing a trophy in a block calls onTrophyChoose, which fills the info
 * panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClubMiniPopupTrophy : MonoBehaviour {

	private const int ITEM_HEIGHT = 140;

	public ClubMiniPopup popup;

	public GameObject trophyInfoObject;
	public UtilUITextureSwitcher compLogoTexture;
	public UILabel statusLabel;
	public UILabel compLabel;
	public UILabel seasonLabel;
	public UILabel targetLabel;
	public UILabel nameLabel;
	public UILabel dateLabel;
	public UILabel contentLabel;
	public UIScrollView scrollView;
	public UIWidget itemContainer;
	public List<ClubItemTrophy> itemBlocks;

	void OnEnable() {
		refresh();
	}

	void Start() {
		scrollView.onDragFinished = onDragFinished;
	}

	private void onDragFinished() {
		adjustView();
	}

	private void adjustView() {
		BaseClubData clubData = popup.getClub();
		if (clubData == null) {
			return;
		}

		List<BaseClubData.ClubTrophy> datas = clubData.trophies;
		int itemCount = datas.Count;
		int numLine = Mathf.CeilToInt(itemCount / 4f);

		UIPanel panel = scrollView.GetComponent<UIPanel>();
		Vector2 clipOffset = panel.clipOffset;
		// This is the first visible line. It is capped so the pool never runs past the last line,
		// and floored at 0 when there are fewer lines than blocks. For example, 30 trophies make 8
		// lines; with 5 blocks and clipOffset.y = -300 this gives min(2.14, 3), cast to 2.
		int startLine = (int)Mathf.Min(-clipOffset.y / ITEM_HEIGHT, numLine - itemBlocks.Count);
		startLine = Mathf.Max(startLine, 0);

		// container height
		int heightContainer = numLine * ITEM_HEIGHT;
		// The container is sized for every line although only the pooled blocks exist; 10 trophies
		// give 3 lines and a height of 421.
		itemContainer.height = heightContainer + 1;

		for (int i = 0; i < itemBlocks.Count; i++) {
			int line = i + startLine;
			int headIndex = line * 4;
			int tailIndex = Mathf.Min(itemCount - headIndex, 4);

			Vector3 newPos = new Vector3(0f, (float)line * -ITEM_HEIGHT);
			itemBlocks[i].transform.localPosition = newPos;

			if (headIndex < itemCount) {
				itemBlocks[i].gameObject.SetActive(true);
				itemBlocks[i].setTrophyData(datas.GetRange(headIndex, tailIndex));
				itemBlocks[i].setToggleSelect(onTrophyChoose);
				itemBlocks[i].refresh();
			} else {
				itemBlocks[i].gameObject.SetActive(false);
			}
		}
	}

	private void adjustTrophies() {
		BaseClubData clubData = popup.getClub();
		if (clubData == null) {
			return;
		}

		for (int j = 0; j < itemBlocks.Count; j++) {
			itemBlocks[j].gameObject.SetActive(false);
		}
		trophyInfoObject.SetActive(false);

		string text = Localization.Get("1101 Trophy - Label Title");
		contentLabel.text = string.Format(text, clubData.name);

		adjustView();
		scrollView.ResetPosition();
		scrollView.UpdateScrollbars(true);
	}

	private void onTrophyChoose(BaseClubData.ClubTrophy trophy) {
		BaseClubData clubData = popup.getClub();
		if (clubData == null) {
			return;
		}

		trophyInfoObject.SetActive(true);
		compLogoTexture.loadTexture(UtilMatch.GetCompBanner(trophy.compID));
		statusLabel.text = Localization.Get(trophy.name);
		compLabel.text = trophy.compFullname;
		seasonLabel.text = UtilTextFormat.GetSeasonString(trophy.seasonID);
		targetLabel.text = Localization.Get("1101 Trophy - Label Club Desc");
		nameLabel.text = clubData.name;
		dateLabel.text = UtilTime.GetFormattedLocalTime(trophy.stamp, UtilTime.TimeFormat.DAY_DATE_MONTH_YEAR);
	}

	public void refresh() {
		adjustTrophies();
	}
}
