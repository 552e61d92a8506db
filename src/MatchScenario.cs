/*
 * Keeps a running match commentary: each new event is shown in the footer label, colored by side,
 * and queued as a pair of text and match time. Once bindView attaches a popup, a pool of row
 * objects is handed to UtilScrollViewCustom, which recycles them through fillContent and
 * releaseContent over processedReport. Each updateReport call first applies any pending scroll
 * offset and then, only while the scroll view has no vertical momentum, moves queued reports into
 * processedReport. The bottom flag decides whether new rows scroll the list. After releaseBind,
 * reports keep collecting in reportQueue until the next bindView.
 */
using System.Collections.Generic;
using UnityEngine;

public class MatchScenario {
	public const int TYPE_NONE = -1;
	public const int TYPE_HOME = 0;
	public const int TYPE_AWAY = 1;
	public const int TYPE_GENERAL = 2;
	public const int BLINKING_DELAY = 2;
	public const int SCENARIO_LIFE_TIME = 45;
	/// <summary>
	/// Turns between an event and its second line in endMatch; the second line is added only when
	/// the next event comes more than this many turns later.
	/// </summary>
	public const int CHAIN_DELAY = 10;

	/// <summary>
	/// Size of the row pool built in bindView: the template row plus 21 copies.
	/// </summary>
	private const int CONTENT_COUNT = 22;
	private const int CONTENT_MIDDLE_BOUND = 7;
	private const int CONTENT_UPPER_BOUND = 7;
	private const int CONTENT_LOWER_BOUND = 7;

	public string chainContent;
	public string chainColor;
	public int chainType;
	public int chainTurn;

	public int scenarioLifeEnd;

	public bool goalBlinking;
	public int goalType;
	public int goalTurn;

	private UILabel reportLabel;
	private UISprite reportBackground;
	private Transform containerReport;

	private List<GameObject> contentList;
	private UIScrollView scrollView;
	private UIPanel mainPanel;
	private UIWidget containerWidget;

	private int countReport;
	private MatchData data;
	/// <summary>
	/// Rows already given to the scroll control, indexed by fillContent; reportQueue holds {text,
	/// time} pairs not yet shown.
	/// </summary>
	private List<string[]> processedReport;
	private List<string[]> reportQueue;
	/// <summary>
	/// True while the list should follow new rows; processQueue scrolls only in this case.
	/// </summary>
	private bool bottom;
	private bool binded;
	/// <summary>
	/// Pending vertical scroll in pixels, applied and reset by the next updateReport.
	/// </summary>
	private int moveQueue;
	/// <summary>
	/// Set false during manualControl so that addedControl does not clear bottom for adjustments
	/// this class starts itself.
	/// </summary>
	private bool releaseBottom;
	private UtilScrollViewCustom scrollControl;

	/// <summary>
	/// The footer must carry a MatchFooterView. If scenario data exists, its first entry is shown
	/// at once as a general line at turn 0 and removed so that it is not reported again.
	/// </summary>
	public MatchScenario(MatchData mData, GameObject footer)
	{
		data = mData;
		processedReport = new List<string[]>();
		reportQueue = new List<string[]>();
		bottom = true;
		releaseBottom = true;
		chainContent = string.Empty;
		chainColor = string.Empty;
		chainType = TYPE_NONE;
		chainTurn = -1;
		goalBlinking = false;
		goalType = TYPE_NONE;
		goalTurn = -1;
		binded = false;

		MatchFooterView footerView = footer.GetComponent<MatchFooterView>();
		reportLabel = footerView.labelReport;
		reportBackground = footerView.backgroundReport;

		if (data.scenarioData.Count > 0)
		{
			string[] scenario = 
				MatchScenarioLang.GetScenario(data.scenarioData[0].code, data.scenarioData[0].data, data.scenarioData[0].rand);
			string addColor = MatchScenarioLang.GetAdditionalColor(data.scenarioData[0].code);
			scenarioLifeEnd = SCENARIO_LIFE_TIME;
			data.scenarioData.RemoveAt(0);
			addScenario(scenario[0], TYPE_GENERAL, 0, addColor);
		}
	}

	public void bindView(GameObject popupContent)
	{
		moveQueue = 0;
		MatchScenarioView view = popupContent.GetComponent<MatchStatisticsPopupObject>().scenarioView;
		containerReport = view.containerReport;
		containerWidget = containerReport.GetComponent<UIWidget>();
		scrollView = view.scrollView;
		mainPanel = view.scrollViewPanel;

		view.labelCompetition.text = data.compDetail.compFullname;
		view.labelGroup.text = UtilMatch.GetCompRound(data.compDetail);
		view.logoCompetition.loadTexture(UtilMatch.GetCompLogo(data.compDetail.compId));

		EventDelegate.Add(view.btnDown.onClick, new EventDelegate.Callback(scrollBottom));
		EventDelegate.Add(view.btnUp.onClick, new EventDelegate.Callback(scrollTop));
		
		// The template is hidden and reused as the first pooled row.
		view.blockReportView.gameObject.SetActive(false);
		contentList = new List<GameObject>();
		contentList.Add(view.blockReportView.gameObject);
		for (int i = 1; i < CONTENT_COUNT; ++i)
		{
			GameObject blockObject = UtilGeneral.ShowPrefab(view.blockReportView.gameObject, containerReport);
			contentList.Add(blockObject);
		}
		binded = true;
		// Reports shown before plus queued ones are moved back into reportQueue and
		// processedReport is emptied, because the new scroll control starts with no content; e.g.
		// 10 shown and 2 queued give a 12-entry queue and countReport 0, and the next processQueue
		// adds all 12 again.
		processedReport.AddRange(reportQueue);
		reportQueue = processedReport;
		processedReport = new List<string[]>();
		countReport = 0;

		// A row height of 50 matches the spacing in fillContent and readjustCollider.
		scrollControl = new UtilScrollViewCustom(mainPanel, 0, CONTENT_UPPER_BOUND, 
		    50, contentList,
			new UtilScrollViewCustom.ContentFunction(releaseContent),
			new UtilScrollViewCustom.ContentFunction(fillContent));

		scrollControl.setAddedFunction(new UtilScrollViewCustom.AddedFunction(addedControl));
		scrollView.onDragFinished = new UIScrollView.OnDragNotification(scrollControl.adjustView);
	}

	/// <summary>
	/// Only the view references are dropped; addScenario keeps queueing, and updateReport does
	/// nothing until bindView runs again.
	/// </summary>
	public void releaseBind()
	{
		binded = false;
		containerReport = null;
		scrollView = null;
		mainPanel = null;
		contentList = null;
		containerWidget = null;
	}

	/// <summary>
	/// The 30000-pixel move goes far past any list, and RestrictWithinBounds then clamps back to
	/// the edge; drag effects are turned off during the jump and restored afterwards.
	/// </summary>
	private void scrollTop()
	{
		scrollView.Press(true);
		scrollView.Press(false);
		scrollView.dragEffect = UIScrollView.DragEffect.None;
		scrollView.MoveRelative(new Vector3(0, -30000, 0));
		scrollView.RestrictWithinBounds(true, false, true);
		scrollView.dragEffect = UIScrollView.DragEffect.MomentumAndSpring;
		bottom = false;
		manualControl();
	}

	private void scrollBottom()
	{
		scrollView.Press(true);
		scrollView.Press(false);
		scrollView.dragEffect = UIScrollView.DragEffect.None;
		scrollView.MoveRelative(new Vector3(0, 30000, 0));
		scrollView.RestrictWithinBounds(true, false, true);
		scrollView.dragEffect = UIScrollView.DragEffect.MomentumAndSpring;
		bottom = true;
		manualControl();
	}

	/// <summary>
	/// processQueue waits on this, so rows are never added while a fling is still moving the list.
	/// </summary>
	public bool isNormalized()
	{
		return binded && scrollView.currentMomentum.y == 0;
	}

	public bool isBottom()
	{
		if (!binded)
		{
			return false;
		}
		return bottom;
	}

	public void resetChainScenario()
	{
		chainContent = string.Empty;
		chainColor = string.Empty;
		chainType = TYPE_NONE;
		chainTurn = -1;
	}

	/// <summary>
	/// The footer label is always overwritten, even with empty text; a type outside the three
	/// constants keeps the previous colors, and only non-empty text goes into the report queue.
	/// </summary>
	public void addScenario(string text, int type, int turn, string addColor)
	{
		reportLabel.text = text;
		switch (type)
		{
			case TYPE_GENERAL:
				reportBackground.color = data.colorGeneral;
				reportLabel.color = data.colorGeneralNumber;
				break;
			case TYPE_HOME:
				reportBackground.color = data.colorShirtHome;
				reportLabel.color = data.colorNumberHome;
				break;
			case TYPE_AWAY:
				reportBackground.color = data.colorShirtAway;
				reportLabel.color = data.colorNumberAway;
				break;
		}
		if (!string.IsNullOrEmpty(text))
		{
			addReport(text, turn, addColor);
		}
	}

	/// <summary>
	/// A non-empty addColor is put before the text and closed with the default color; the match
	/// time string is computed when the report is queued, not when it is shown.
	/// </summary>
	private void addReport(string text, int turn, string addColor)
	{
		if (!string.IsNullOrEmpty(addColor))
		{
			text = addColor + text + UtilColor.GetInstance().colorDefault;
		}
		reportQueue.Add(new string[]{ text, UtilMatch.GetMatchTime(data, turn, true) });
	}

	/// <summary>
	/// Row i is placed at y = -50·i, so index 3 sits at -150.
	/// </summary>
	private void fillContent(GameObject content, int index)
	{
		string[] report = processedReport[index];
		content.SetActive(true);
		content.transform.localPosition = new Vector3(-2, 0 - index * 50, 0);
		MatchScenarioBlockReportView view = content.GetComponent<MatchScenarioBlockReportView>();
		view.labelEvent.text = report[0];
		view.labelTime.text = report[1];
	}

	private void releaseContent(GameObject content, int index)
	{
		content.SetActive(false);
		MatchScenarioBlockReportView view = content.GetComponent<MatchScenarioBlockReportView>();
		view.labelEvent.text = string.Empty;
		view.labelTime.text = string.Empty;
	}

	/// <summary>
	/// Example with bottom set: oldCount 3 plus 5 new gives countReport 8, so the view moves
	/// 50·(8−6) = 100; oldCount 8 plus 2 new moves 100 as well; with 6 or fewer rows in total no
	/// move is queued and the view is only readjusted.
	/// </summary>
	private void processQueue()
	{
		mainPanel.Refresh();
		int addCount = reportQueue.Count;
		int oldCount = countReport;
		foreach (string[] push in reportQueue)
		{
			++countReport;
			processedReport.Add(push);
		}
		scrollControl.expandContentCount(addCount, false);
		reportQueue.Clear();
		readjustCollider();
		mainPanel.Refresh();
		if (bottom)
		{
			if (oldCount > 5)
			{
				moveQueue += 50 * addCount;
			}
			else if (countReport > 6)
			{
				moveQueue += 50 * (countReport - 6);
			}
			else
			{
				manualControl();
			}
		}
		else
		{
			manualControl();
		}
	}

	/// <summary>
	/// Shifting the panel transform while subtracting the same amount from clipOffset keeps the
	/// clip area fixed on screen, so only the content appears to scroll.
	/// </summary>
	private void moveRelative(Vector3 relative)
	{
		scrollView.transform.localPosition += relative;
		Vector2 clip = mainPanel.clipOffset;
		clip.x -= relative.x;
		clip.y -= relative.y;
		mainPanel.clipOffset = clip;
	}

	/// <summary>
	/// The pending move is applied before new rows are processed; new rows wait while bound and
	/// while the list still has momentum.
	/// </summary>
	public void updateReport()
	{
		if (binded && moveQueue > 0)
		{
			processMoveQueue();
		}
		if (binded && reportQueue.Count > 0 && isNormalized())
		{
			processQueue();
		}
	}

	private void processMoveQueue()
	{
		moveRelative(new Vector3(0, moveQueue, 0));
		// Offsets of 30000 or more in either direction are clamped back inside the content bounds.
		if (moveQueue > 29999 || moveQueue < -29999)
		{
			scrollView.RestrictWithinBounds(true);		
		}
		moveQueue = 0;
		manualControl();
	}

	private void readjustCollider()
	{
		// The container is at least 295 tall, so the collider covers the panel even with few rows;
		// e.g. 4 reports give 295 and 10 give 500.
		containerWidget.height = Mathf.Max(295, countReport * 50);
		NGUITools.UpdateWidgetCollider(containerWidget.GetComponent<BoxCollider>(), true);
		scrollView.UpdateScrollbars(true);
	}

	/// <summary>
	/// Swaps between the shirt and shorts colors of whichever side the background shows; any other
	/// color, such as the general one, is left as it is.
	/// </summary>
	public void toggleColor()
	{
		if (reportBackground.color == data.colorShirtHome)
		{
			reportBackground.color = data.colorShortHome;
		}
		else if (reportBackground.color == data.colorShortHome)
		{
			reportBackground.color = data.colorShirtHome;
		}
		else if (reportBackground.color == data.colorShirtAway)
		{
			reportBackground.color = data.colorShortAway;
		}
		else if (reportBackground.color == data.colorShortAway)
		{
			reportBackground.color = data.colorShirtAway;
		}
	}

	private void manualControl()
	{
		releaseBottom = false;
		scrollControl.adjustView();
		releaseBottom = true;
	}

	/// <summary>
	/// Callback registered with the scroll control: outside manualControl and with more than 6
	/// reports, it clears bottom, so new reports stop scrolling the list.
	/// </summary>
	private void addedControl()
	{
		if (countReport > 6 && releaseBottom)
		{
			bottom = false;
		}
	}

	/// <summary>
	/// data.scenarioData must hold at least one entry, since index 0 is read after the loop.
	/// Example: an event at turn 40 with a second line and the next event at 55 adds that line at
	/// turn 50; with the next event at 48 it is skipped. The last entry has no following event, so
	/// it gets no second line.
	/// </summary>
	public void endMatch()
	{
		BaseMatchData.MatchScenarioData endScenario = data.endData.lastScenario;
		string[] scenario = MatchScenarioLang.GetScenario(endScenario.code, endScenario.data, endScenario.rand);
		reportLabel.text = scenario[0];
		reportBackground.color = data.colorGeneral;
		reportLabel.color = data.colorGeneralNumber;

		while (data.scenarioData.Count > 1)
		{
			endScenario = data.scenarioData[0];
			scenario = MatchScenarioLang.GetScenario(endScenario.code, endScenario.data, endScenario.rand);
			string addColor = MatchScenarioLang.GetAdditionalColor(endScenario.code);
			addReport(scenario[0], endScenario.turn, addColor);
			// scenario[1] is null when no second-line key exists for the chosen variant.
			if (!string.IsNullOrEmpty(scenario[1]) && data.scenarioData[1].turn > endScenario.turn + CHAIN_DELAY)
			{
				addReport(scenario[1], endScenario.turn + CHAIN_DELAY, addColor);
			}
			data.scenarioData.RemoveAt(0);
		}

		endScenario = data.scenarioData[0];
		scenario = MatchScenarioLang.GetScenario(endScenario.code, endScenario.data, endScenario.rand);
		string addColor2 = MatchScenarioLang.GetAdditionalColor(endScenario.code);
		addReport(scenario[0], endScenario.turn, addColor2);
	}
}
