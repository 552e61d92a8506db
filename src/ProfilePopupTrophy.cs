/*
 * Lists a user's trophies in a scrolling grid of four per row, reusing a fixed pool of row blocks
 * instead of one object per row. Enabling the component rebuilds the view for either the signed-in
 * user or the profile's loaded user, and each drag end re-places the pool around the scroll
 * position. Picking a trophy in a row fills the detail panel with its competition, season, holder
 * and date.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProfilePopupTrophy : MonoBehaviour
{
	/// <summary>
	/// Height in pixels of one row of four trophies, used for block positions, container height and
	/// the conversion from scroll offset to row.
	/// </summary>
	private const int ITEM_HEIGHT = 140;
	public ProfilePopup popup;
	public UnityEngine.GameObject trophyInfoObject;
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

	private void OnEnable ()
	{
		refresh();
	}

	private void Start()
	{
		scrollView.onDragFinished = onDragFinished;
	}

	private void onDragFinished()
	{
		adjustView();
	}

	private void adjustView()
	{
		ProfilePopup.PROFILE_TYPE type = this.popup.getType();
		BaseUser user;
		if (type == ProfilePopup.PROFILE_TYPE.Self)
		{
			user = UserSelf.GetInstance();
		} else
		{
			user = this.popup.getUser();
			// Another user's profile that hasn't loaded yet leaves the view as it is.
			if (user == null)
			{
				return;
			}
		}

		List<BaseUser.UserTrophy> trophies = user.trophies;
		int totalTrophy = trophies.Count;
		// Rows needed, rounded up: 10 trophies give 3.
		int maxPage = Mathf.CeilToInt((float)totalTrophy / 4f);

		UIPanel panel = scrollView.GetComponent<UIPanel>();
		Vector2 clippingOffset = panel.clipOffset;
		// The first row to show comes from the clip offset, capped so the pool never runs past the
		// last row and floored at 0. Example: 10 trophies, 2 blocks and offset y -300 give
		// min(2.14, 1), so row 1; the blocks then show rows 1 and 2.
		int startIndex = (int)Mathf.Min(-clippingOffset.y / ITEM_HEIGHT, maxPage - itemBlocks.Count);
		startIndex = Mathf.Max(startIndex, 0);

		int containerHeight = maxPage * ITEM_HEIGHT;
		// The container spans every row, so the scroll view covers the full list even though only
		// the pool of blocks is placed.
		itemContainer.height = containerHeight + 1;

		for (int i = 0; i < itemBlocks.Count; i++)
		{
			int blockStartIndex = i + startIndex;
			int trophyStartIndex = blockStartIndex * 4;
			// The last row may be short: with 10 trophies, row 2 starts at index 8 and takes 2.
			int amount = Mathf.Min(totalTrophy - trophyStartIndex, 4);
			Vector3 blockPos = new Vector3(0, blockStartIndex * (-ITEM_HEIGHT));
			itemBlocks[i].transform.localPosition = blockPos;
			if (trophyStartIndex < totalTrophy)
			{
				itemBlocks[i].gameObject.SetActive(true);
				itemBlocks[i].setTrophyData(trophies.GetRange(trophyStartIndex, amount));
				itemBlocks[i].setToggleSelect(onTrophyChoose);
				itemBlocks[i].refresh();
			}
			else
			{
				itemBlocks[i].gameObject.SetActive(false);
			}
		}
	}

	private void adjustTrophies()
	{
		ProfilePopup.PROFILE_TYPE type = this.popup.getType();
		BaseUser user;
		if (type == ProfilePopup.PROFILE_TYPE.Self)
		{
			user = UserSelf.GetInstance();
		}
		else
		{
			user = this.popup.getUser();
			if (user == null) {
				return;
			}
		}

		// disable old trophy
		for (int i = 0; i < itemBlocks.Count; i++)
		{
			itemBlocks[i].gameObject.SetActive(false);
		}

		// hide info
		trophyInfoObject.SetActive(false);

		// set content label
		contentLabel.text = string.Format(Localization.Get("1101 Trophy - Label Title"), user.getFullName());

		// adjust
		adjustView();
		// Position reset and scrollbar update run after adjustView has resized the container and
		// placed the blocks.
		scrollView.ResetPosition();
		scrollView.UpdateScrollbars(true);
	}

	/// <summary>
	/// Toggle callback handed to each row block; it resolves the user the same way as adjustView,
	/// so the holder name is that of the profile being viewed.
	/// </summary>
	private void onTrophyChoose(BaseUser.UserTrophy trophy)
	{
		ProfilePopup.PROFILE_TYPE type = this.popup.getType();
		BaseUser user;
		if (type == ProfilePopup.PROFILE_TYPE.Self)
		{
			user = UserSelf.GetInstance();
		}
		else
		{
			user = this.popup.getUser();
			if (user == null) {
				return;
			}
		}

		// show container info
		trophyInfoObject.SetActive(true);

		// set comp banner
		compLogoTexture.loadTexture(UtilMatch.GetCompBanner(trophy.compID));

		// set message
		statusLabel.text = Localization.Get(trophy.name);
		compLabel.text = trophy.compFullname;
		seasonLabel.text = UtilTextFormat.GetSeasonString(trophy.seasonID);
		targetLabel.text = Localization.Get("1101 Trophy - Label Player Desc");
		nameLabel.text = user.getFullName();
		dateLabel.text = UtilTime.GetFormattedLocalTime(trophy.stamp, UtilTime.TimeFormat.DAY_DATE_MONTH_YEAR);

	}	

	public void refresh()
	{
		adjustTrophies();
	}
}
