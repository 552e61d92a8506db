/*
 * Shows the quest map for the player's current city. Each time the object is enabled, it keeps or
 * loads one city content prefab under spotContainer and hides its seven lettered spots and the
 * special spot. It then hands each active quest to the QuestSpot under its key and wires any
 * returned button. buttonLink maps those buttons back to quest IDs for viewDetail, which stores
 * the chosen quest, switches submenu and plays the quest's start cutscene.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuestMenuMain : MonoBehaviour {
    private const string PREFIX_CITY = "Quest City - ";

    public QuestScreen screen;
    public Transform spotContainer;
    public UILabel completionLabel;

    private UserSelf user;
    /// <summary>
    /// Set in Awake, which Unity runs before OnEnable, so the first refresh already sees it true.
    /// </summary>
    private bool isInit = false;
    /// <summary>
    /// Rebuilt on every adjustSpot, so buttons from an earlier refresh no longer resolve.
    /// </summary>
    private Dictionary<UIButton, string> buttonLink;

    private void Awake() {
        this.user = UserSelf.GetInstance();
        this.isInit = true;
    }

    private void OnEnable() {
        this.refresh();
    }

    private void Update() {
        // Checked every frame, so the submenu change repeats while QuestMenuDetails reports a
        // forward.
        if (this.isInit && QuestMenuDetails.IsForwarded()) {
            this.GetComponent<ChangeSubMenu>().Go();
        }
    }

    private void adjustSpot() {
        if (!this.isInit) {
            return;
        }
        this.buttonLink = new Dictionary<UIButton, string>();

        string cityPrefabName = PREFIX_CITY + user.currCityID;
        GameObject cityContentObject = null;

        // Destroy other city's contents, only use one city contents.
        foreach (Transform child in this.spotContainer) {
            if (!child.name.Equals(cityPrefabName)) {
                Destroy(child.gameObject);
            } else {
                cityContentObject = child.gameObject;
            }
        }

        // Create the city contents if it doesn't exist.
        if (cityContentObject == null) {
            string cityQuestPrefabPath = "00 Prefab/Quest Contents/" + cityPrefabName;
            cityContentObject = UtilGeneral.ShowPrefab(cityQuestPrefabPath, this.spotContainer, Vector3.zero);
            cityContentObject.name = cityPrefabName;
            this.screen.sfxAttacher.attachButtonSound(cityContentObject);
        }
        
        // Add QuestSpot component on the spot.
        Dictionary<string, QuestSpot> spotByKey = new Dictionary<string, QuestSpot>();
        // The city prefab must contain children Spot A to Spot G and Spot Special; Find returns
        // null for a missing one, and the .gameObject access then throws.
        string[] spotKeys = { "A", "B", "C", "D", "E", "F", "G" };
        foreach (string spotKey in spotKeys) {
            GameObject spotObj = cityContentObject.transform.Find("Spot " + spotKey).gameObject;
            
            QuestSpot spot = spotObj.GetComponent<QuestSpot>();
            if (spot == null) {
                spot = spotObj.AddComponent<QuestSpot>();
            }

            spotByKey[spotKey] = spot;

            // Hide the button first, we'll enable it later if needed.
            spotObj.SetActive(false);
        }
        cityContentObject.transform.Find("Spot Special").gameObject.SetActive(false);
    
        // Use the QuestSpot component to adjust the button's position.
        foreach (KeyValuePair<string, BaseUserSelf.QuestActive> pair in user.getUserQuestData()) {
            string spotKey = pair.Key;
            BaseUserSelf.QuestActive questActive = pair.Value;

            // Quest data keys must be one of these seven letters or the lookup throws; a null
            // button leaves the spot unwired.
            UIButton button = spotByKey[spotKey].setQuest(questActive);
            if (button != null) {
                EventDelegate.Set(button.onClick, viewDetail);
                this.buttonLink.Add(button, questActive.questID);
            }
        }

        // Adjust the completion.
        UtilColor col = UtilColor.GetInstance();
        float totalCompletion = user.getQuestCityCompletion(user.currCityID);
        // Floored, not rounded: 0.756 becomes 75.6 and shows as 75.
        int intCompletion = Mathf.FloorToInt(totalCompletion * 100);
        string labelPercent = col.colorQuestCompletion + string.Format(Localization.Get("0000 General - Percent"), intCompletion);
        this.completionLabel.text = string.Format(Localization.Get("0501 Main - Completion"), labelPercent);
    }

    public void refresh() {
        this.adjustSpot();
    }

    public void viewDetail() {
        if (UIButton.current != null) {
            // The clicked button must be one wired in the latest refresh. The quest is stored
            // before the submenu change so the details menu can read it.
            string questID = this.buttonLink[UIButton.current];
            string sceneStart = SystemQuest.GetInstance().getSystemQuestDataById(questID).sceneStart;
            UIButton.current = null;
            QuestMenuDetails.SetQuest(questID);
            
            this.GetComponent<ChangeSubMenu>().Go();
            screen.showCutscene(sceneStart, null);
        }
    }
}
