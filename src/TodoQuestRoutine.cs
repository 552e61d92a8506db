using UnityEngine;
using System;

public class TodoQuestRoutine : TodoType
{
	private bool completed = false;
	private string sceneHotLink = "";
	
	public TodoQuestRoutine()
	{
		
	}
	
	public static bool IsLocked(string questid)
	{
		switch (questid)
		{
		case "DOPVPCHL":
		case "WINPVPCHL":
			return UserSelf.GetInstance().isFeatureLocked("challenge");
		default:
			return false;
		}
	}

	public void initialize(string questid, BaseUserSelf.QuestRoutine userQuest)
	{
		// progress.
		this.completed = userQuest.current >= userQuest.target;

		// display.
		string image = "todolist_icon_spesialquest_01";

		// Only the two challenge quests get a scene target; the prematch and club-match quests
		// turn the hot-link off, and other ids keep the inherited flag, false by default.
		switch (questid)
		{
		case "PREMATCH":
		case "WATCHCLUBMATCH":
			this.enableHotLink = false;
			break;
		case "DOPVPCHL": case "WINPVPCHL":
			this.enableHotLink = true;
			this.sceneHotLink = "0401 Challenge Screen";
			break;
		default:
			break;
		}

		string title = Localization.Get(string.Format("0000 ToDo - Routine Title {0}", questid));
		string desc = Localization.Get(string.Format("0000 ToDo - Routine Desc {0}", questid));
		string status;
		int statusColor;
		if (completed)
		{
			status = Localization.Get("0000 ToDo - Routine Status Completed");
			statusColor = TodoContent.COLOR_GRAY;
		}
		else
		{
			// Passes current as {0} and target as {1} into the localized progress text, e.g. 3 and
			// 5.
			status = string.Format(Localization.Get("0000 ToDo - Routine Status Progress"), userQuest.current, userQuest.target);
			statusColor = TodoContent.COLOR_GREEN;
		}
		string time = Localization.Get("0000 ToDo - Routine Time");

		// The content component is looked up on the same GameObject and stays null until
		// initialize runs.
		this.content = GetComponent<TodoContent>();
		TodoContent.State state = completed ? TodoContent.State.Success : TodoContent.State.Ongoing;
		this.content.setContent(image, title, desc, time, status, statusColor, state);
	}
	
	public override bool go()
	{
		// False means no scene change was started because the target scene is already loaded.
		if (Application.loadedLevelName.Equals(this.sceneHotLink))
		{
			// already on target.
			return false;
		}
		else
		{
			// go to target.
			ChangeScene.Go(this.sceneHotLink);
			return true;
		}
	}

	public override bool isCompleted()
	{
		return this.completed;
	}
}
