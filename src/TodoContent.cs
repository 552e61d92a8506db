/*
 * One card in the to-do list. setContent fills its icon and text, colours the status text by one
 * of the COLOR_ indices, and colours the base and title highlights by state. It shows a tick or a
 * cross only for finished or failed entries. setContentFail is the same call with the Failed
 * state.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

public class TodoContent : MonoBehaviour
{
	public enum State
	{
		Ongoing,
		Success,
		Failed
	}

	/// <summary>
	/// Indices passed to UtilColor.GetTodoColor to colour the status text.
	/// </summary>
	public const int COLOR_WHITE = 0;
	public const int COLOR_GREEN = 1;
	public const int COLOR_GRAY = 2;
	public const int COLOR_BLUE = 3;

	public UISprite sprBase;
	public UISprite sprTitleHighlight;
	public UISprite todoIcon;
	public UILabel locationLabel;
	public UILabel nameLabel;
	public UILabel timeLabel;
	public UILabel statusLabel;
	public UISprite check;

	public void setContent (string iconName, string location, string name, string time, string status, int statusColor, State state)
	{
		todoIcon.spriteName = iconName;
		locationLabel.text = location;
		nameLabel.text = name;
		timeLabel.text = time;
		statusLabel.text = status;
		statusLabel.color = UtilColor.GetTodoColor(statusColor);

		sprBase.color = UtilColor.GetTodoColor(state, "highlightBase");
		sprTitleHighlight.color = UtilColor.GetTodoColor(state, "highlightTitle");

		switch (state)
		{
		case State.Ongoing:
			// Ongoing entries hide the check, and its sprite name is left as it was.
			check.enabled = false;
			break;
		case State.Success:
			check.spriteName = "general_icon_checklist_true_02";
			check.enabled = true;
			break;
		case State.Failed:
			check.spriteName = "general_icon_checklist_false_01";
			check.enabled = true;
			break;
		}
	}

	public void setContentFail(string iconName, string location, string name, string time, string status, int statusColor)
	{
		setContent(iconName, location, name, time, status, statusColor, State.Failed);
	}
}
