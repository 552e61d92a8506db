using System.Collections.Generic;
using UnityEngine;

// The change of city popup (QuestPopupConfirmation.popupChangeCity): a row cloned from the template for each
// city of the system data, with its name and transfer cost; a city above the user's generation shows its lock.
// Tapping an unlocked city other than the current one changes to it (QuestScreen.changeCity).
public class QuestPopupChangeCity : MonoBehaviour {
	private const int ROW_HEIGHT = 100;

	public QuestScreen screen;
	public Transform container;
	public GameObject blockCity;

	private List<GameObject> rows = new List<GameObject>();

	void Awake() {
		blockCity.SetActive(false);
	}

	void OnEnable() {
		foreach (GameObject row in rows) Destroy(row);
		rows.Clear();

		UserSelf user = UserSelf.GetInstance();
		List<BaseSystemQuestCityData> cities = SystemQuest.GetInstance().getSystemQuestCityData();
		for (int i = 0; i < cities.Count; i++) {
			BaseSystemQuestCityData city = cities[i];
			bool locked = user.generation < city.unlockGen;
			GameObject row = (GameObject)Instantiate(blockCity);
			row.transform.parent = container;
			row.transform.localScale = Vector3.one;
			row.transform.localPosition = new Vector3(0, -i * ROW_HEIGHT, 0);

			row.transform.Find("Label City").GetComponent<UILabel>().text = city.cityName;
			row.transform.Find("Label Cost").GetComponent<UILabel>().text = UtilTextFormat.FormatNumber(city.transferCost);
			UILabel lockLabel = row.transform.Find("Label Lock").GetComponent<UILabel>();
			lockLabel.text = string.Format(Localization.Get(ConstLocalization.QUEST_GENERATION), city.unlockGen);
			lockLabel.gameObject.SetActive(locked);
			UIButton button = row.GetComponent<UIButton>();
			button.isEnabled = !locked && city.cityID != user.currCityID;
			EventDelegate.Set(button.onClick, () => screen.changeCity(city.cityID));

			row.SetActive(true);
			rows.Add(row);
		}
	}
}
