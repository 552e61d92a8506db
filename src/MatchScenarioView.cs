/*
 * Scene references of the scenario popup: the scroll list parts, row template, header labels,
 * competition logo and scroll buttons.
 */
using UnityEngine;

public class MatchScenarioView : MonoBehaviour
{
	public Transform containerReport;
	public MatchScenarioBlockReportView blockReportView;
	public UIScrollView scrollView;
	public UIPanel scrollViewPanel;

	public UILabel labelCompetition;
	public UILabel labelGroup;
	public UtilUITextureSwitcher logoCompetition;
	public UIButton btnUp;
	public UIButton btnDown;
}
