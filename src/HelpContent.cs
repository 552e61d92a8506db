/*
 * Lays out a help page. initialize finds the content widget with its background and border, and
 * adds one ChangeHelpMenu button for each child entry of the given help index. It then grows the
 * three widgets to fit and enforces a minimum height.
 */
using System.Collections.Generic;
using UnityEngine;

public class HelpContent : UnityEngine.MonoBehaviour {

	private UIWidget contentContainer;
	private UISprite blockBackground;
	private UISprite blockBorder;

	public virtual void initialize(SubMenuMain main, SubMenuItem nextItem, int contentIndex) {
		contentContainer = transform.Find("Scroll View").Find("Container").Find("Content").GetComponent<UIWidget>();
		blockBackground = contentContainer.transform.Find("Block Background").GetComponent<UISprite>();
		blockBorder = contentContainer.transform.Find("Block Border").GetComponent<UISprite>();

		List<HelpData> childs = HelpData.GetChildrens(contentIndex);
		if (childs.Count > 0) {
			// Buttons start below the existing content and step down 62 each: with a height of
			// 300, the first one sits at y = -312.
			Vector3 newPos = new Vector3(-20f, 50 - contentContainer.height, 0f);
			foreach (HelpData child in childs) {
				newPos.y -= 62;
				ChangeHelpMenu changer = UtilGeneral.ShowPrefab(
					"00 Prefab/Block Content/Block Button Help", contentContainer.transform, newPos)
					.GetComponent<ChangeHelpMenu>();
				changer.changeToSubMenu = nextItem;
				changer.subMenuMain = main;
				changer.contentIndex = child.index;
				changer.setLabel(child.name);
			}
			// Adds 62 per button plus a 40 margin, so three children add 226.
			int increaseHeight = childs.Count * 62 + 40;
			contentContainer.height += increaseHeight;
			NGUITools.UpdateWidgetCollider(contentContainer.gameObject, true);
			blockBackground.height += increaseHeight;
			blockBorder.height += increaseHeight;
		}

		// Pages are never shorter than 470, and in both branches the border stays one unit shorter
		// than the background.
		if (contentContainer.height < 470) {
			contentContainer.height = 470;
			NGUITools.UpdateWidgetCollider(contentContainer.gameObject, true);
			blockBackground.height = 470;
			blockBorder.height = 469;
		} else {
			blockBorder.height -= 1;
		}
	}
}
