/*
 * Holds the event and time labels of one commentary row.
 */
using UnityEngine;

public class MatchScenarioBlockReportView : MonoBehaviour
{
	public UILabel labelEvent;
	public UILabel labelTime;
}
