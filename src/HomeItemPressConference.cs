/*
 * Shows the press conference panel of the match card. The owner switches it on or off and fills it
 * with answer counts per side for the held match, and the scene opens only while the active panel
 * is visible.
 */
using UnityEngine;

public class HomeItemPressConference:MonoBehaviour
{
	public GameObject containerPressConfActive;
	public GameObject containerPressConfDisabled;
	public UILabel labelAnswersHome;
	public UILabel labelAnswersAway;

	public void activatePressConference(bool value)
	{
		containerPressConfActive.SetActive(value);
		containerPressConfDisabled.SetActive(!value);
		this.GetComponent<UIButtonScale>().enabled = value;
	}

	public void updateData(string matchID)
	{
		int homeCount = 0;
		int awayCount = 0;

		BaseCompetitionData.PressConference pressConf = PressConferenceGetter.GetInstance().dataPressConf;
		// Both counts stay zero unless the stored press conference belongs to this match. Any side
		// other than HOME counts as away.
		if(pressConf.match_id == matchID && pressConf.answers != null) {
			foreach(BaseCompetitionData.PressConference.AnswerData answer in pressConf.answers) {
				if(answer.side == "HOME") {
					homeCount++;
				} else {
					awayCount++;
				}
			}
		}

		labelAnswersHome.text = UtilTextFormat.FormatNumber(homeCount);
		labelAnswersAway.text = UtilTextFormat.FormatNumber(awayCount);
	}

	public void openPressConference()
	{
		if(!containerPressConfActive.activeSelf) {
			return;
		}

		SceneManager.GetInstance().gotoScene("1013 Press Conference");
	}
}
