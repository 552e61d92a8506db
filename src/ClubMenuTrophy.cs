/*
 * Shows the club's trophies as a scrolling grid of four per row, with a details panel for the
 * chosen trophy. Only the pooled itemBlocks rows exist, and adjustView moves and refills them to
 * match the scroll position whenever the menu is enabled or a drag ends. When the club has no
 * trophies, only the empty-state block is shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClubMenuTrophy : MonoBehaviour {
	/// <summary>
	/// Height of one grid row of four trophies, in pixels.
	/// </summary>
	private const int ITEM_HEIGHT = 140;
	
	public ClubScreen screen;
	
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
	public GameObject blockTrophy;
	public GameObject blockNoTrophy;
	
	private UserSelf user;
	private bool isInit;

	// Use this for initialization
	private void Awake () {
		user = UserSelf.GetInstance();
		isInit = true;
	}
	
	private void OnEnable() {
		adjustTrophies();
	}
	
	// Use this for initialization
	private void Start () {
		scrollView.onDragFinished = onDragFinished;
	}
	
	private void onDragFinished() {
		adjustView();
	}
	
	private void adjustTrophies() {
		int numTrophies = user.clubData.trophies.Count;
		
		if(numTrophies == 0) {
			blockTrophy.SetActive(false);
			blockNoTrophy.SetActive(true);
		} else {
			blockTrophy.SetActive(true);
			blockNoTrophy.SetActive(false);
			
			// All rows are hidden first; adjustView then shows only the ones that have data.
			for(int a = 0; a < itemBlocks.Count; a++) {
				itemBlocks[a].gameObject.SetActive(false);
			}
			
			string content = Localization.Get("1101 Trophy - Label Title");
			content = string.Format(content, user.clubData.name);
			
			// The details panel stays hidden until a trophy is chosen in onTrophyChoose.
			trophyInfoObject.SetActive(false);
			contentLabel.text = content;
			
			adjustView();
			
			scrollView.ResetPosition();
			scrollView.UpdateScrollbars(true);
		}
	}
	
	/// <summary>
	/// Works out the first visible row from the panel's clip offset and reuses itemBlocks for
	/// consecutive rows starting there. For example, 10 trophies give 3 rows; with 5 blocks the
	/// upper limit is 3 - 5 = -2, so the first row is clamped to 0.
	/// </summary>
	private void adjustView() {
		if(!isInit) {
			return;
		}
		
		List<BaseClubData.ClubTrophy> trophies = user.clubData.trophies;
		int numItems = trophies.Count;
		int maxRows = Mathf.CeilToInt(numItems / 4f);
		
		// calculate range
		UIPanel panel = scrollView.GetComponent<UIPanel>();
		Vector2 clipOffset = panel.clipOffset;
		// The scroll offset is divided by the row height and then capped, so the pool does not run
		// past the last row. A float result such as 2.14 is truncated to row 2.
		int indexMin = (int)Mathf.Min(-clipOffset.y / ITEM_HEIGHT, maxRows - itemBlocks.Count);
		indexMin = Mathf.Max(indexMin, 0);
		
		// container height
		int height = maxRows * ITEM_HEIGHT;
		// The container spans all rows, not only the pooled ones, so the scroll view keeps the
		// full scroll range.
		itemContainer.height = height + 1;
		
		// item update
		for(int a = 0; a < itemBlocks.Count; a++) {
			int itemIndex = a + indexMin;
			int offset = itemIndex * 4;
			// The last row can be partial. For example, row 2 of 10 trophies takes offset 8 and
			// holds 2 trophies.
			int dataCount = Mathf.Min(numItems - offset, 4);
			
			Vector3 pos = new Vector3(0, itemIndex * -ITEM_HEIGHT);
			itemBlocks[a].transform.localPosition = pos;
			
			if(offset < numItems) {
				itemBlocks[a].gameObject.SetActive(true);
				itemBlocks[a].setTrophyData(trophies.GetRange(offset, dataCount));
				itemBlocks[a].setToggleSelect(onTrophyChoose);
				itemBlocks[a].refresh();
			} else {
				itemBlocks[a].gameObject.SetActive(false);
			}
		}
	}
	
	private void onTrophyChoose(BaseClubData.ClubTrophy trophy) {
		trophyInfoObject.SetActive(true);
		
		compLogoTexture.loadTexture(UtilMatch.GetCompBanner(trophy.compID));
		statusLabel.text = Localization.Get(trophy.name);
		compLabel.text = trophy.compFullname;
		seasonLabel.text = UtilTextFormat.GetSeasonString(trophy.seasonID);
		targetLabel.text = Localization.Get("1101 Trophy - Label Club Desc");
		nameLabel.text = user.clubData.name;
		dateLabel.text = UtilTime.GetFormattedLocalTime(trophy.stamp, 
			UtilTime.TimeFormat.DAY_DATE_MONTH_YEAR);
	}
}
