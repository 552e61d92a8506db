/*
 * Holds one card's display data in a CardData record built from one of three sources: a
 * player-owned card, an equipped slot card or a plain system card. Each setCard overload creates a
 * new record and copies the source fields, leaving defaults where a source has no value. The
 * colour getters then look up border, header and background colours by the card's element. The
 * setters are virtual so subclasses can extend them.
 */
using UnityEngine;

public class SkillCardDetailBase : MonoBehaviour
{

    /// <summary>
    /// A flattened view shared by all sources; fields a source lacks keep their defaults, such as
    /// uidx, duration, cooldown and availTime for system cards.
    /// </summary>
    public class CardData
    {
        public int cardType;

        // BaseSystemCard
        public string itemID;
        public string element;
        public string name;
        public int cardNo;
        
        public int rank;
        // BaseUserSelf.UserCard
        public int level;
        public int experience;
        public BasePlaystyle playstyle;
        public BaseStats totalStats;
        public string uidx;
        // BaseUserSelf.CardFloat
        public int duration;
        public int cooldown;
        public int availTime;
    }

    /// <summary>
    /// Values for CardData.cardType that tell which source filled the record.
    /// </summary>
    public const int CARD_USER = 0;
    public const int CARD_ACTIVE = 1;
    public const int CARD_SYSTEM = 2;

    /// <summary>
    /// Null until a setCard overload runs and again after setCardNull; the colour getters need it
    /// set.
    /// </summary>
    protected CardData card;



    public virtual void setCardNull()
    {
        card = null;
    }
    
    public virtual void setCard(BaseUserSelf.UserCard userCard)
    {
        // The owned card supplies most fields; only cardNo is read from the system definition.
        BaseSystemCard systemCard = SystemCard.GetInstance().getCardById(userCard.itemID);
        
        card = new CardData();
        card.cardType = CARD_USER;
        card.itemID = userCard.itemID;
        card.element = userCard.element;
        card.name = userCard.name;
        card.cardNo = systemCard.cardNo;
        
        card.rank = userCard.rank;
        card.level = userCard.level;
        card.experience = userCard.experience;
        card.playstyle = userCard.playstyle;
        card.totalStats = userCard.totalStats;
        card.uidx = userCard.uidx;
        card.duration = userCard.duration;
        card.cooldown = userCard.cooldown;
        card.availTime = userCard.availTime;
    }
    
    public virtual void setCard(BaseUser.UserCardSlotsDetail activeCard)
    {
        BaseSystemCard systemCard = SystemCard.GetInstance().getCardById(activeCard.itemID);
        
        // Reuses the level-and-stats overload, which marks the card CARD_USER, so the type is
        // overwritten afterwards; swapping these two lines would leave it as CARD_USER.
        setCard(systemCard, activeCard.level, activeCard.effStats);
        card.cardType = CARD_ACTIVE;
    }

    public virtual void setCard(BaseSystemCard sysCard)
    {
        card = new CardData();
        card.cardType = CARD_SYSTEM;
        card.itemID = sysCard.itemID;
        card.element = sysCard.element;
        card.name = sysCard.name;
        card.cardNo = sysCard.cardNo;

        card.rank = sysCard.rank;
        // A system card has no owner progress, so it is shown at level 1 with no experience and
        // its base stats.
        card.level = 1;
        card.experience = 0;
        card.playstyle = sysCard.playstyle;
        card.totalStats = sysCard.stats;
    }

    /// <summary>
    /// Used for cards known only by definition, level and stats; experience is zeroed.
    /// </summary>
    public virtual void setCard(BaseSystemCard sysCard, int level, BaseStats stats)
    {
        card = new CardData();
        card.cardType = CARD_USER;
        card.itemID = sysCard.itemID;
        card.element = sysCard.element;
        card.name = sysCard.name;
        card.cardNo = sysCard.cardNo;
        
        card.rank = sysCard.rank;
        card.level = level;
        card.experience = 0;
        card.playstyle = sysCard.playstyle;
        card.totalStats = stats;
    }

    /// <summary>
    /// Falls back to white and logs a warning when the element has no border colour; the header and
    /// background getters follow the same rule with their own tables.
    /// </summary>
    public Color getBorderColor()
    {
        Color cardBorderColor = Color.white;
        
        UtilColor utilColor = UtilColor.GetInstance();
        
        if (utilColor.colorCardBorder.ContainsKey(card.element))
        {
            cardBorderColor = utilColor.colorCardBorder[card.element];
        }
        else
        {
            Debug.LogWarning("Unknown Card Element: " + card.element);
        }
        
        return cardBorderColor;
    }
    
    public Color getHeaderColor()
    {
        Color cardHeaderColor = Color.white;
        
        UtilColor utilColor = UtilColor.GetInstance();
        
        if (utilColor.colorCardHeader.ContainsKey(card.element))
        {
            cardHeaderColor = utilColor.colorCardHeader[card.element];
        }
        else
        {
            Debug.LogWarning("Unknown Card Element: " + card.element);
        }
        
        return cardHeaderColor;
    }
    
    public Color getBackgroundColor()
    {
        Color cardBackgroundColor = Color.white;
        
        UtilColor utilColor = UtilColor.GetInstance();

        if (utilColor.colorCardBackground.ContainsKey(card.element))
        {
            cardBackgroundColor = utilColor.colorCardBackground[card.element];
        }
        else
        {
            Debug.LogWarning("Unknown Card Element: " + card.element);
        }
        
        return cardBackgroundColor;
    }
}
