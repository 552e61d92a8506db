/*
 * Fills the profile side view with data from the UserSelf singleton: avatar, name, injury marker,
 * club name and logo, level and generation, fame, condition, stat values with boost or reduction
 * colors, six skill-card blocks and six equipment blocks. Awake creates the blocks once and caches
 * the stat labels. adjustInfo redraws everything, and runs on enable and whenever the training
 * timer expires. Nothing is drawn until Awake has finished.
 */
using UnityEngine;
using System.Collections.Generic;

public class CompactMenuProfile : MonoBehaviour
{
    //========================
    // Public Variable
    //========================
    public AvatarItem userAvatar;
    public UILabel userName;
    public GameObject injuryObject;

    public UILabel clubNameLabel;
    public UtilUITextureSwitcher clubLogoTexture;

    public UILabel levelGenLabel;
    public UILabel fameLabel;
    public UILabel condLabel;

    public List<GameObject> statsList;

    public UIGrid containerCard;
    public UIGrid containerEquip;

    public TrainingTimer timer;

    //========================
    // Private Variable
    //========================
    private List<SkillCardDetailMedium> cardsList;
    private List<EquipmentDetailMedium> equipList;
    private UserSelf user;

    private bool isInit;

    private UILabel[] statTitleLabelList;
    private UILabel[] statCurrLabelList;
    private UILabel[] statCapLabelList;

    private void Awake()
    {
        user = UserSelf.GetInstance();
        cardsList = new List<SkillCardDetailMedium>();
        equipList = new List<EquipmentDetailMedium>();

        // Blocks are created at half scale inside their grids.
        Vector3 size = new Vector3(0.5f, 0.5f, 1);

        for (int i = 0; i < 6; i++)
        {
            SkillCardDetailMedium card = ((GameObject)GameObject.Instantiate(Resources.Load("00 Prefab/Item/Block Item Card Medium"))).GetComponent<SkillCardDetailMedium>();
            EquipmentDetailMedium equip = ((GameObject)GameObject.Instantiate(Resources.Load("00 Prefab/Item/Block Item Equip Medium"))).GetComponent<EquipmentDetailMedium>();

            // The layer is copied from the grid so the new blocks are drawn by the same UI camera
            // as their container.
            UtilGeneral.SetLayer(card.transform, containerCard.gameObject.layer);
            card.transform.parent = containerCard.transform;
            card.transform.localRotation = Quaternion.identity;
            card.transform.localScale = size;

            UtilGeneral.SetLayer(equip.transform, containerEquip.gameObject.layer);
            equip.transform.parent = containerEquip.transform;
            equip.transform.localRotation = Quaternion.identity;
            equip.transform.localScale = size;

            int val = i + 1;
            card.name = string.Format("Card - Block Medium {0}", val);
            equip.name = string.Format("Equipment - Block Icon {0}", val);

            // Each equipment block gets the placeholder icon for its index, matching the category
            // order used in adjustInfo.
            equip.setIconEquipment(UtilGeneral.GetIconEquipment(i));

            cardsList.Add(card);
            equipList.Add(equip);
        }

        containerCard.Reposition();
        containerEquip.Reposition();

        int count = statsList.Count;
        statTitleLabelList = new UILabel[count];
        statCurrLabelList = new UILabel[count];
        statCapLabelList = new UILabel[count];

        for (int i = 0; i < count; i++)
        {
            // Each stat entry must have children named exactly as below. Entry order has to match
            // BaseStats.StatString, because adjustInfo looks up stats by the same index.
            statTitleLabelList[i] = statsList[i].transform.Find("Label Stats Title").GetComponent<UILabel>();
            statCurrLabelList[i] = statsList[i].transform.Find("Label Stats Current").GetComponent<UILabel>();
            statCapLabelList[i] = statsList[i].transform.Find("Label Stats Cap").GetComponent<UILabel>();
        }
        // When the training timer expires, the view is redrawn.
        timer.onExpire = refresh;

        isInit = true;
    }

    private void OnEnable()
    {
        this.refresh();
    }

    private void adjustInfo()
    {
        if (!isInit)
        {
            return;
        }
        
        // Updates regenerated condition and the card slot states before anything is read, so the
        // view shows current values.
        user.checkEnergyCondRegen();
        user.checkCardSlots();

        // avatar
        userAvatar.setAvatar(user.avatar);
        userAvatar.refresh();

        userName.text = user.getShortName();

        // injury
        if(user.injury.state > -1){
            injuryObject.SetActive(true);
        }else{
            injuryObject.SetActive(false);
        }

        // club
        clubNameLabel.text = user.clubDetails.name;

        string logo = string.Empty;
        if (string.IsNullOrEmpty(user.clubDetails.clubID))
        {
            logo = "logo_FreeAgent";
        }
        else
        {
            logo = "logo_" + user.clubDetails.clubID;
        }

        // general
        int level = user.level;
        int generation = user.generation;

        int reputation = user.reputation;

        int condition = user.condition;

        BaseStats stats = user.getBaseStats();
        BaseStats realStat = user.getTotalStats(false);

        int statsLimit = user.getBaseStatsLimit();

        // This local list shadows the block field: it holds the cards in active slots, in slot
        // order.
        List<BaseUserSelf.UserCard> cardsList = new List<BaseUserSelf.UserCard>();
        for (int i = 0; i < user.cardSlots.Count; i++)
        {
            if (user.cardSlots[i].active)
            {
                cardsList.Add(user.getCard(user.cardSlots[i].details.uidx));
            }
        }

        clubLogoTexture.loadTexture(logo);

        levelGenLabel.text = string.Format(Localization.Get("0000 General - Level Gen"), level, generation);
        fameLabel.text = UtilTextFormat.FormatNumber(reputation);
        condLabel.text = string.Format(Localization.Get("0000 General - Condition"), condition);
        condLabel.color = UtilColor.GetInstance().getColorCondition(condition);

        UtilColor util = UtilColor.GetInstance();
        string[] statsName = BaseStats.StatString;
        for (int i = 0; i < statsList.Count; i++)
        {
            UILabel titleLabel = statTitleLabelList[i];
            UILabel currLabel = statCurrLabelList[i];
            UILabel limitLabel = statCapLabelList[i];

            string key = statsName[i];
            string color = string.Empty;

            // Base stats are compared with total stats. A base of 50 and a total of 55 shows the
            // boosted color followed by 55, while equal values get no color prefix.
            if (stats[key] < realStat[key])
            {
                color = util.colorStatBoosted;
            }
            else if (stats[key] > realStat[key])
            {
                color = util.colorStatReduced;
            }

            titleLabel.text = key.ToUpper();
            currLabel.text = color + realStat[key];
            limitLabel.text = string.Format(Localization.Get("0000 General - Value Limit"), util.colorStatCap, statsLimit);
        }

        for (int i = 0; i < this.cardsList.Count; i++)
        {
            SkillCardDetailMedium item = this.cardsList[i];
            // The first blocks show the active cards. Each remaining block is empty if slot i is
            // available and locked otherwise. With two active cards, slot 3 available and slots 4
            // to 6 unavailable, the blocks are card, card, empty, locked, locked, locked.
            if (i < cardsList.Count)
            {
                item.setCard(cardsList[i]);
            }
            else if (user.cardSlots[i].available)
            {
                item.setCardNull();
            }
            else
            {
                item.setType(SkillCardDetailMedium.CardDetailType.Locked);
            }
            item.refresh();
        }

        string[] equipCategories = EquipmentAction.CategoryList;
        // The equipment block index follows the order of EquipmentAction.CategoryList; a category
        // with nothing equipped shows an empty block.
        for (int i = 0; i < equipCategories.Length; i++)
        {
            string category = equipCategories[i];
            if (user.equipEquipments[category] != null)
            {
                BaseUser.UserEquipEquipment equip = user.equipEquipments[category];
                BaseUserSelf.UserEquipment userEquip = user.getEquipment(equip.itemID, equip.uidx);
                equipList[i].setEquipment(userEquip);
            }
            else
            {
                equipList[i].setEquipmentNull();
            }
            equipList[i].refresh();
        }
    }

    public void refresh()
    {
        this.adjustInfo();
    }
}
