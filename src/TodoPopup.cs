/*
 * Builds the to-do popup once, on Start: routine quests, today's fixtures and ongoing quests, each
 * under a header and laid out top to bottom. currentY is a running downward offset shared by the
 * three generators and instancePrefab, so they must run in that order after it is reset. Each
 * card's toggle reports to changeToggle, which tracks the selected card for the hotlink button and
 * for go.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

public class TodoPopup : MonoBehaviour
{
	/// <summary>
	/// Layout in pixels: header height, card row height, gap after a section, card width and cards
	/// per row.
	/// </summary>
	private const int HEADER_HEIGHT = 26;
	private const int CONTENT_HEIGHT = 211;
	private const int ADDED_HEIGHT = 10;
	private const int CONTENT_WIDTH = 213;
	private const int CONTENT_COUNT = 4;

	public Transform container;
	public UIButton buttonHotlink;
	public UIPlayTween tweenClose;

	public Transform headerRoutine;
	public Transform headerMatch;
	public Transform headerQuest;

	public UILabel labelRoutine;
	public UILabel labelMatch;
	public UILabel labelQuest;

	private List<TodoType> contentList;
	private TodoType activeContent;

	private bool ready;

	private UserSelf user;
	private ClubFixtureGetter fixtureGetter;
	private int currentY;

	private void Start ()
	{
		user = UserSelf.GetInstance();
		fixtureGetter = ClubFixtureGetter.GetInstance();

		// ready stays false while cards are built, so toggle events fired during creation are
		// ignored.
		ready = false;

		contentList = new List<TodoType>();
		currentY = 0;

		// generate routine and quest
		generateRoutineContent();
		generateMatchContent();
		generateQuestContent();

		// The height covers everything placed, with 388 as the minimum.
		container.GetComponent<UIWidget>().height = Mathf.Max(-currentY, 388);

		activeContent = null;
		updateHotlinkButton();

		ready = true;
	}

	/// <summary>
	/// count is 1-based within a section. The column is (count-1) mod 4 at 213 px each, and after
	/// every fourth card the row moves down 211. Example: card 5 goes to x 0, one row lower.
	/// </summary>
	private GameObject instancePrefab(int count)
	{
		int startX = ((count - 1) % CONTENT_COUNT) * CONTENT_WIDTH;
		GameObject block = UtilGeneral.ShowPrefab("00 Prefab/Block Content/Block Todo List", container, new Vector3(startX, currentY, 0));
		block.SetActive(true);
		block.GetComponent<UIToggle>().onChange.Add(new EventDelegate(changeToggle));
		if (count % CONTENT_COUNT == 0)
		{
			currentY -= CONTENT_HEIGHT;
		}
		return block;
	}

	private void generateRoutineContent()
	{
		headerRoutine.transform.localPosition = new Vector3(0, currentY, 0);
		currentY -= HEADER_HEIGHT;

		int count = 0;
		int countSuccess = 0;

		List<BaseSystemConfig.RoutineQuestData> questConfList = SystemConfig.GetInstance().config.confRoutineQuests.questList;
		foreach (BaseSystemConfig.RoutineQuestData questConf in questConfList)
		{
			string questId = questConf.questid;
			if (!TodoQuestRoutine.IsLocked(questId))
			{
				BaseUserSelf.QuestRoutine quest = user.getRoutineQuests()[questId];
				GameObject block = instancePrefab(++count);
				TodoQuestRoutine content = block.AddComponent<TodoQuestRoutine>();
				content.initialize(questId, quest);
				contentList.Add(content);				
				if (content.isCompleted())
				{
					countSuccess++;
				}
			}
		}
		string countText = string.Empty;
		// This closes the section: a partly filled last row still needs its row height, and then a
		// 10 px gap is added. Example: 6 cards move down 211 after card 4, 211 more here, then 10.
		if (count > 0)
		{
			if (count % CONTENT_COUNT != 0)
			{
				currentY -= CONTENT_HEIGHT;
			}
			currentY -= ADDED_HEIGHT;
			// The header shows successes out of the total; an empty section shows the none text
			// instead.
			countText = string.Format(Localization.Get("0000 ToDo - Header Count"), countSuccess, count);
		}
		else
		{
			countText = Localization.Get("0000 ToDo - Header None");
		}
		labelRoutine.text = string.Format(Localization.Get("0000 ToDo - Header Routine"), countText);
	}

	private void generateMatchContent()
	{
		headerMatch.transform.localPosition = new Vector3(0, currentY, 0);
		currentY -= HEADER_HEIGHT;

		int count = 0;
		int countSuccess = 0;

		// Players without a club get no match entries, only the header with the none text.
		if (!string.IsNullOrEmpty(user.clubDetails.clubID))
		{
			DateTime now = UtilTime.GetServerDateTime();
			List<BaseCompetitionData.ClubFixturesData> fixtures = fixtureGetter.getFixtures();
			foreach (BaseCompetitionData.ClubFixturesData fixture in fixtures)
			{
				DateTime matchDate = UtilTime.GetServerDateTime(fixture.timestamp);
				// Only fixtures on the same server date as now are listed. Each card gets the
				// local kick-off hour for its slot and the server times for its state.
				if (now.Date == matchDate.Date)
				{
					DateTime matchTime = UtilTime.GetLocalDateTime(fixture.timestamp);
					GameObject block = instancePrefab(++count);
					TodoMatchView content = block.AddComponent<TodoMatchView>();
					content.initialize(fixture, matchTime.Hour, matchDate, now);
					contentList.Add(content);
					if (content.isCompleted())
					{
						countSuccess++;
					}
				}
			}
		}

		string countText = string.Empty;
		if (count > 0)
		{
			if (count % CONTENT_COUNT != 0)
			{
				currentY -= CONTENT_HEIGHT;
			}
			currentY -= ADDED_HEIGHT;
			countText = string.Format(Localization.Get("0000 ToDo - Header Count"), countSuccess, count);
		}
		else
		{
			countText = Localization.Get("0000 ToDo - Header None");
		}
		labelMatch.text = string.Format(Localization.Get("0000 ToDo - Header Match"), countText);
	}

	private void generateQuestContent()
	{
		headerQuest.transform.localPosition = new Vector3(0, currentY, 0);
		currentY -= HEADER_HEIGHT;

		int count = 0;
		int countSuccess = 0;

		List<BaseUserSelf.QuestActive> questList = user.getOngoingQuestData();
		foreach (BaseUserSelf.QuestActive quest in questList)
		{
			GameObject block = instancePrefab(++count);
			TodoQuestGeneral content = block.AddComponent<TodoQuestGeneral>();
			content.initialize(quest);
			contentList.Add(content);
			if (content.isCompleted())
			{
				countSuccess++;
			}
		}

		string countText = string.Empty;
		if (count > 0)
		{
			if (count % CONTENT_COUNT != 0)
			{
				currentY -= CONTENT_HEIGHT;
			}
			currentY -= ADDED_HEIGHT;
			countText = string.Format(Localization.Get("0000 ToDo - Header Count"), countSuccess, count);
		}
		else
		{
			countText = Localization.Get("0000 ToDo - Header None");
		}
		labelQuest.text = string.Format(Localization.Get("0000 ToDo - Header Quest"), countText);
	}

	private void updateHotlinkButton()
	{
		// The hotlink is usable only when a card is selected and that card allows it.
		buttonHotlink.isEnabled = (activeContent != null && activeContent.enableHotLink);
	}

	public void changeToggle()
	{
		if (ready)
		{
			// The first active card becomes the selection; if none is active, the previous
			// selection is kept.
			foreach (TodoType type in contentList)
			{
				if (type.isActive())
				{
					activeContent = type;
					updateHotlinkButton();
					break;
				}
			}
		}
	}

	public void go()
	{
		if (activeContent != null)
		{
			// A card's go returns false when it didn't change scene, and the popup then closes
			// itself with the tween.
			if (activeContent.enableHotLink && !activeContent.go())
			{
				tweenClose.Play(true);
			}
		}
	}
}
