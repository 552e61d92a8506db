/*
 * Builds UI item blocks under a container transform to display the contents of a BaseReward.
 * SetSingleReward displays one block for one reward type and returns its amount. That type is
 * either given or picked by GetRewardType's priority order. SetMultiReward adds one block per
 * equipment, card, consumable and token entry. It also adds one block each for positive gold,
 * cash, exp and reputation unless skipCurrency is set, and returns the created objects in that
 * order. Both paths go through SetRewardBase, which switches on the type string, loads the
 * matching prefab, configures its detail component and reports the amount through an out
 * parameter.
 */
using System.Collections.Generic;
using UnityEngine;
public class UtilReward
{
    public const string TYPE_EXP = "exp";
    public const string TYPE_CASH = "cash";
    public const string TYPE_GOLD = "gold";
    public const string TYPE_FAME = "reputation";
    public const string TYPE_TOKEN = "tokens";
    public const string TYPE_CONS = "consumables";
    public const string TYPE_CARD = "cards";
    public const string TYPE_EQUIP = "equipments";

    public static int SetSingleReward(string rwdType, BaseReward reward, Transform container)
    {
        int value;
        // Index 0 means only the first entry of an array-backed type is shown. With setQuantity
        // false the block gets no quantity label, so the caller receives the amount as the return
        // value instead. An unrecognised type, including the empty string from GetRewardType, hits
        // the default case and returns 0.
        SetRewardBase(container, reward, rwdType, 0, false, out value);

        return value;
    }

    public static int SetSingleReward(BaseReward reward, Transform container)
    {
        // When several kinds are present, only the highest-priority one is shown. For example,
        // cash 0 with exp 50 and three cards yields the exp block alone.
        string rwdType = GetRewardType(reward);

        return SetSingleReward(rwdType, reward, container);
    }

    public static List<GameObject> SetMultiReward(BaseReward reward, Transform container)
    {
        // Shows currencies as well as items.
        return SetMultiReward(reward, container, false);
    }

    /// <summary>
    /// The blocks are created in a fixed sequence: equipments, cards, consumables, gold, tokens,
    /// cash, exp, reputation. The returned list follows that sequence. For example, two cards plus
    /// gold 100 with skipCurrency true returns just the two card blocks.
    /// </summary>
    public static List<GameObject> SetMultiReward(BaseReward reward, Transform container, bool skipCurrency)
    {
        List<GameObject> listResult = new List<GameObject>();
        // Receives each amount only because SetRewardBase requires the out argument. The value is
        // never used here.
        int value;

        #region Set Equipments
        // Each array is read through Length, so all four arrays on the reward must be non-null or
        // this throws.
        if (reward.equipments.Length > 0)
        {
            for (int i = 0; i < reward.equipments.Length; i++)
                listResult.Add(SetRewardBase(container, reward, TYPE_EQUIP, i, true, out value));
        }
        #endregion

        #region Set Cards
        if (reward.cards.Length > 0)
        {
            for (int i = 0; i < reward.cards.Length; i++)
                listResult.Add(SetRewardBase(container, reward, TYPE_CARD, i, true, out value));
        }
        #endregion

        #region Set Consumables
        if (reward.consumables.Length > 0)
        {
            for (int i = 0; i < reward.consumables.Length; i++)
                listResult.Add(SetRewardBase(container, reward, TYPE_CONS, i, true, out value));
        }
        #endregion

        #region Set Gold
        if (!skipCurrency && reward.gold > 0)
            listResult.Add(SetRewardBase(container, reward, TYPE_GOLD, 0, true, out value));
        #endregion

        #region Set Tokens
        // Tokens are not gated by skipCurrency, so they are shown even when gold, cash, exp and
        // reputation are skipped.
        if (reward.tokens.Length > 0)
        {
            for (int i = 0; i < reward.tokens.Length; i++)
                listResult.Add(SetRewardBase(container, reward, TYPE_TOKEN, i, true, out value));
        }
        #endregion

        #region Set Cash
        if (!skipCurrency && reward.cash > 0)
            listResult.Add(SetRewardBase(container, reward, TYPE_CASH, 0, true, out value));
        #endregion

        #region Set Exp
        if (!skipCurrency && reward.exp > 0)
            listResult.Add(SetRewardBase(container, reward, TYPE_EXP, 0, true, out value));
        #endregion

        #region Set Reputation
        if (!skipCurrency && reward.reputation > 0)
            listResult.Add(SetRewardBase(container, reward, TYPE_FAME, 0, true, out value));
        #endregion

        return listResult;
    }

    /// <summary>
    /// Every case looks up or builds the data to display, shows a prefab under the container and
    /// calls refresh. It sets value and, when setQuantity is true, writes the localized quantity
    /// text formatted with that value. rwdIndex is read only by the token, consumable, card and
    /// equipment cases.
    /// </summary>
    private static GameObject SetRewardBase(Transform container, BaseReward reward, string rwdType, int rwdIndex, bool setQuantity, out int value)
    {
        GameObject uiItem;

        switch (rwdType)
        {
            case TYPE_EXP:
                // The four scalar currencies share the consumables block prefab and differ only in
                // the GOODS_TYPE passed to setGoods. Their amount comes straight from the matching
                // reward field.
                GoodsDetailMedium exp = UtilGeneral.ShowPrefab("00 Prefab/Item/Block Item Consumables", container).GetComponent<GoodsDetailMedium>();
                exp.setGoods(GoodsDetailMedium.GOODS_TYPE.EXP);
                exp.refresh();
                value = reward.exp;
                uiItem = exp.gameObject;
                if (setQuantity)
                    exp.setQuantity(string.Format(Localization.Get("0000 General - Quantity"), value));
                break;

            case TYPE_CASH:
                GoodsDetailMedium cash = UtilGeneral.ShowPrefab("00 Prefab/Item/Block Item Consumables", container).GetComponent<GoodsDetailMedium>();
                cash.setGoods(GoodsDetailMedium.GOODS_TYPE.CASH);
                cash.refresh();
                value = reward.cash;
                uiItem = cash.gameObject;
                if (setQuantity)
                    cash.setQuantity(string.Format(Localization.Get("0000 General - Quantity"), value));
                break;

            case TYPE_GOLD:
                GoodsDetailMedium gold = UtilGeneral.ShowPrefab("00 Prefab/Item/Block Item Consumables", container).GetComponent<GoodsDetailMedium>();
                gold.setGoods(GoodsDetailMedium.GOODS_TYPE.GOLD);
                gold.refresh();
                value = reward.gold;
                uiItem = gold.gameObject;
                if (setQuantity)
                    gold.setQuantity(string.Format(Localization.Get("0000 General - Quantity"), value));
                break;

            case TYPE_FAME:
                GoodsDetailMedium fame = UtilGeneral.ShowPrefab("00 Prefab/Item/Block Item Consumables", container).GetComponent<GoodsDetailMedium>();
                fame.setGoods(GoodsDetailMedium.GOODS_TYPE.FAME);
                fame.refresh();
                value = reward.reputation;
                uiItem = fame.gameObject;
                if (setQuantity)
                    fame.setQuantity(string.Format(Localization.Get("0000 General - Quantity"), value));
                break;

            case TYPE_TOKEN:
                // The reward entry carries only an item id and an amount, so the displayable token
                // definition is fetched from the SystemToken singleton by that id.
                BaseSystemToken baseToken = SystemToken.GetInstance().getKeyById(reward.tokens[rwdIndex].itemId);
                GoodsDetailMedium token = UtilGeneral.ShowPrefab("00 Prefab/Item/Block Item Consumables", container).GetComponent<GoodsDetailMedium>();
                token.setGoods(baseToken);
                token.refresh();
                value = reward.tokens[rwdIndex].amount;
                uiItem = token.gameObject;
                if (setQuantity)
                    token.setQuantity(string.Format(Localization.Get("0000 General - Quantity"), value));
                break;

            case TYPE_CONS:
                BaseSystemConsumable baseConsumable = SystemConsumable.GetInstance().getConsumableById(reward.consumables[rwdIndex].itemId);
                GoodsDetailMedium cons = UtilGeneral.ShowPrefab("00 Prefab/Item/Block Item Consumables", container).GetComponent<GoodsDetailMedium>();
                cons.setGoods(baseConsumable);
                cons.refresh();
                value = reward.consumables[rwdIndex].amount;
                uiItem = cons.gameObject;
                if (setQuantity)
                    cons.setQuantity(string.Format(Localization.Get("0000 General - Quantity"), value));
                break;

            case TYPE_CARD:
                // A temporary UserCard is built from the card definition and given the reward's
                // level, so the medium card block can show the level being granted.
                BaseReward.CardReward rewardCard = reward.cards[rwdIndex];
                BaseSystemCard baseSkill = SystemCard.GetInstance().getCardById(rewardCard.itemId);
                BaseUserSelf.UserCard userCard = new BaseUserSelf.UserCard(baseSkill);
                userCard.level = rewardCard.level;
                SkillCardDetailMedium card = UtilGeneral.ShowPrefab("00 Prefab/Item/Block Item Card Medium", container).GetComponent<SkillCardDetailMedium>();
                card.setCard(userCard);
                card.refresh();
                // Each card entry counts as one item, so its quantity label always reads 1.
                value = 1;
                uiItem = card.gameObject;
                if (setQuantity)
                    card.setQuantity(string.Format(Localization.Get("0000 General - Quantity"), value));
                break;

            case TYPE_EQUIP:
                BaseReward.EquipmentReward rewardEquip = reward.equipments[rwdIndex];
                BaseSystemEquipment baseEquip = SystemEquipment.GetInstance().getEquipmentById(rewardEquip.itemId);
                // Equipment follows the card pattern: a throwaway UserEquipment carries the
                // reward's grade into the equipment block.
                BaseUserSelf.UserEquipment userEquip = new BaseUserSelf.UserEquipment(baseEquip);
                userEquip.grade = rewardEquip.grade;
                EquipmentDetailMedium equip = UtilGeneral.ShowPrefab("00 Prefab/Item/Block Item Equip Medium", container).GetComponent<EquipmentDetailMedium>();
                equip.setEquipment(userEquip);
                equip.refresh();
                value = 1;
                uiItem = equip.gameObject;
                if (setQuantity)
                    equip.setQuantity(string.Format(Localization.Get("0000 General - Quantity"), value));
                break;

            // No block is created, so the returned object is null and the amount is 0.
            default:
                uiItem = null;
                value = 0;
                break;
        }

        return uiItem;
    }

    /// <summary>
    /// The priority order is cash, exp, gold, reputation, cards, consumables, equipments, tokens,
    /// and the first present kind wins. Scalars count when above zero and arrays when non-empty.
    /// When nothing qualifies, the empty string is returned and SetRewardBase falls through to its
    /// default case.
    /// </summary>
    private static string GetRewardType(BaseReward reward)
    {
        if (reward.cash > 0)
            return TYPE_CASH;
        else if (reward.exp > 0)
            return TYPE_EXP;
        else if (reward.gold > 0)
            return TYPE_GOLD;
        else if (reward.reputation > 0)
            return TYPE_FAME;
        else if (reward.cards.Length > 0)
            return TYPE_CARD;
        else if (reward.consumables.Length > 0)
            return TYPE_CONS;
        else if (reward.equipments.Length > 0)
            return TYPE_EQUIP;
        else if (reward.tokens.Length > 0)
            return TYPE_TOKEN;
        else
            return string.Empty;
    }
}
