/*
 * Shows the user's combined playstyle across six categories. Each category gets a label, and its
 * option toggles get sprites, where only the current option lacks the "_empty" suffix. One of
 * pospatotbObject is shown, chosen from the position, pattern and otb indices, and its aggressive
 * and tackling icons are set to the current options. Everything is recomputed on every enable.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillCardPlaystyleMenu : MonoBehaviour
{
    public SkillCardScreen screen;

    public UILabel posLabel;
    public UILabel agrLabel;
    public UILabel patLabel;
    public UILabel tckLabel;
    public UILabel mndLabel;
    public UILabel otbLabel;

    public List <UISprite> posToggle;
    public List <UISprite> agrToggle;
    public List <UISprite> patToggle;
    public List <UISprite> tckToggle;
    public List <UISprite> mndToggle;
    public List <UISprite> otbToggle;

    public UISprite mndSprite;

    public List <GameObject> pospatotbObject;
    UISprite agrSprite;
    UISprite tckSprite;

    UserSelf user;

    private void Awake()
    {
        user = UserSelf.GetInstance();
    }

    /// <summary>
    /// The footer's info area is shown and its currency hidden while this menu is enabled;
    /// OnDisable turns the info off again.
    /// </summary>
    private void OnEnable()
    {
        refresh();
        screen.setFooterInfo(true);
        screen.footer.hideCurrency();
    }

    private void OnDisable()
    {
        screen.setFooterInfo(false);
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    private void adjustPlaystyle(){
        string[] playstyleName = BasePlaystyle.PlaystyleString;
        string[][] playstyleOption = BasePlaystyle.PlaystyleOption;

        BasePlaystyle userPs = user.getTotalPlaystyle();
        string[] labels = userPs.getCurrentPlaystyleName();
        int[] currPs = userPs.getCurrentPlaystyleIndex();

        posLabel.text = labels[0];
        agrLabel.text = labels[1];
        patLabel.text = labels[2];
        tckLabel.text = labels[3];
        mndLabel.text = labels[4];
        otbLabel.text = labels[5];

        // Fixed category order: position, aggression, pattern, tackling, mind, otb. This matches
        // the label order above and the order of the PlaystyleString entries.
        List <UISprite> [] psToggle = new List<UISprite>[] {posToggle, agrToggle, patToggle, tckToggle, mndToggle, otbToggle};
        for (int i=0; i<6; i++) {
            string psCatName = playstyleName[i];
            for (int j=0; j<playstyleOption[i].Length; j++) {
                string toggleText = playstyleOption[i][j];
                // Example: for the aggression toggles with current index 1, option 1 gets
                // "general_ps_<name>_<option>" and every other option gets the same name plus
                // "_empty".
                string emptyText = (j == currPs[i]) ? string.Empty : "_empty";
                string spriteName = string.Format("general_ps_{0}_{1}{2}", psCatName, toggleText, emptyText);
                psToggle[i][j].spriteName = spriteName;
            }
        }

        // Treats the position, pattern and otb indices as base-3 digits. Example: 1, 2 and 0 give
        // 9 + 6 + 0 = 15, so only the object at index 15 is activated.
        int activeGO = currPs[0]*9+currPs[2]*3+currPs[5];
        for (int i=0; i<pospatotbObject.Count; i++) {
            if (i == activeGO) {
                pospatotbObject[i].SetActive(true);
                agrSprite = pospatotbObject[i].transform.Find("Icon Aggressive").GetComponent<UISprite>();
                tckSprite = pospatotbObject[i].transform.Find("Icon Tackling").GetComponent<UISprite>();
                agrSprite.spriteName = string.Format("card_icon_ps_{0}_{1}", playstyleName[1], playstyleOption[1][currPs[1]]);
                tckSprite.spriteName = string.Format("card_icon_ps_{0}_{1}", playstyleName[3], playstyleOption[3][currPs[3]]);
            } else {
                pospatotbObject[i].SetActive(false);
            }
        }
    }

    public void refresh()
    {
        adjustPlaystyle();
    }
}
