/*
 * Turns a scene ID set in the inspector into a scene name and asks the SceneManager singleton to
 * load it. The two fame entries load the same scene and only differ in the submenu index they
 * leave in FameScreen.SubmenuNext. The static Go skips the lookup and loads a scene by name.
 */
using UnityEngine;

public class ChangeScene : MonoBehaviour {

    public ConstScene.SceneID sceneID;
    /// <summary>
    /// Set by Go from sceneID. If sceneID matches no case, Go loads whatever this field already
    /// holds, such as the value set in the inspector.
    /// </summary>
    public string changeToScene;

	public void Go() {
        switch (this.sceneID)
        {
            case ConstScene.SceneID.HOME:
                changeToScene = "0201 Home Screen";
                break;
            case ConstScene.SceneID.QUEST:
                changeToScene = "0501 Quest Screen";
                break;
            case ConstScene.SceneID.TRAINING:
                changeToScene = "0301 Training Screen";
                break;
            case ConstScene.SceneID.CHALLENGE:
                changeToScene = "0401 Challenge Screen";
                break;
            case ConstScene.SceneID.CARD:
                changeToScene = "0801 Skill Card Screen";
                break;
            case ConstScene.SceneID.LOTTERY:
                changeToScene = "0601 Lottery Screen";
                break;
            case ConstScene.SceneID.EQUIPMENT:
                changeToScene = "0701 Equipment Screen";
                break;
            case ConstScene.SceneID.CONSUMABLES:
                changeToScene = "2401 Goods Screen";
                break;
            case ConstScene.SceneID.PREMIUM:
                changeToScene = "1901 Premiums";
                break;
            case ConstScene.SceneID.CLUB:
                changeToScene = "1101 Club Screen";
                break;
            case ConstScene.SceneID.MATCH:
                changeToScene = "1012 Match Screen";
                break;
            case ConstScene.SceneID.PREVIEW:
                changeToScene = "1014 Preview Match";
                break;
            case ConstScene.SceneID.COMPETITION:
                changeToScene = "1201 Competition Screen";
                break;
            case ConstScene.SceneID.CONTRACT:
                changeToScene = "1401 Contract Screen";
                break;
            case ConstScene.SceneID.GIFTBOX:
                changeToScene = "2301 Gift Box Screen";
                break;
            case ConstScene.SceneID.SHOP_EQUIP:
                changeToScene = "1301 Shop Equipment Screen";
                break;
            case ConstScene.SceneID.SIDEJOB:
                changeToScene = "1501 Sidejob Screen";
                break;
            case ConstScene.SceneID.PRESS_CONFERENCE:
                changeToScene = "1013 Press Conference";
                break;
            case ConstScene.SceneID.FAME_STATUS:
                // FameScreen.SubmenuNext is set before gotoScene so the index is already there
                // when the fame scene reads it. Status uses 0 and leaderboard uses 1.
                FameScreen.SubmenuNext = 0;
                changeToScene = "0901 Fame Screen";
                break;
            case ConstScene.SceneID.FAME_LEADERBOARD:
                FameScreen.SubmenuNext = 1;
                changeToScene = "0901 Fame Screen";
                break;
        }
        SceneManager.GetInstance().gotoScene(changeToScene);
    }

    /// <summary>
    /// Static overload for callers that already know the exact scene name; no ID mapping takes
    /// place.
    /// </summary>
    public static void Go(string scene)
    {
        SceneManager.GetInstance().gotoScene(scene);
    }
}
