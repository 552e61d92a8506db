/*
 * A to-do entry for one ongoing quest. initialize looks up the quest definition and shows the
 * quest title, the current city, a linear or side label, and either a percentage or a claimable
 * status. The entry is marked completed only at full progress, and go opens that quest on the
 * quest screen.
 */
using UnityEngine;

public class TodoQuestGeneral : TodoType
{
	private string questId;
	private bool completed;

	public void initialize (BaseUserSelf.QuestActive active)
	{
		UserSelf user = UserSelf.GetInstance();

		questId = active.questID;

		// Get data from system
		BaseSystemQuestData questData = SystemQuest.GetInstance().getSystemQuestDataById(questId);

		// Construct todo content
		string iconName = string.Empty;
		// Quest types other than the three listed leave the icon name empty.
		switch (questData.type)
		{
		case "activity":
			iconName = "todolist_icon_regularquest_01";
			break;
		case "challenge":
			iconName = "todolist_icon_regularquest_01";
			break;
		case "match":
			iconName = "todolist_icon_regularquest_01";
			break;
		}
		string location = user.currCityName;
		string name = questData.title;
		// The linear or side label goes in the card's time slot; other types leave it blank.
		string type = string.Empty; 
		switch (active.type)
		{
		case "linear":
			type = Localization.Get("0000 ToDo - Quest Linear");
			break;
		case "side":
			type = Localization.Get("0000 ToDo - Quest Side");
			break;
		}
		float progress = user.getQuestCompletion(active.conditions);
		string status = string.Empty;
		int statusColor = TodoContent.COLOR_WHITE;
		// Only exactly 1 counts as claimable; any value below 1 stays in progress.
		if (progress == 1f) {
			// Quest can be claim
			status = Localization.Get("0000 ToDo - Quest End");
			statusColor = TodoContent.COLOR_BLUE;
		} else {
			// Quest is in progress
			string tempProgress = UtilTextFormat.FormatNumber((int)Mathf.Floor(progress * 100f));
			status = string.Format(Localization.Get("0000 ToDo - Quest Start"), tempProgress);
			statusColor = TodoContent.COLOR_GREEN;
		}

		completed = (progress == 1f);

		// set content
		content = GetComponent<TodoContent>();
		TodoContent.State state = (!completed) ? TodoContent.State.Ongoing : TodoContent.State.Success;
		content.setContent(iconName, location, name, type, status, statusColor, state);
		enableHotLink = true;
	}
	
	public override bool go()
	{
		QuestMenuDetails.SetQuest(questId);
		if (!Application.loadedLevelName.Equals("0501 Quest Screen"))
		{
			ChangeScene.Go("0501 Quest Screen");
			return true;
		}
		return false;
	}

	public override bool isCompleted()
	{
		return completed;
	}
}
