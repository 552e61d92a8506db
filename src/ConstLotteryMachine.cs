/// <summary>
/// Category strings that tell lottery consumables, equipment and skill cards apart.
/// </summary>
public class ConstLotteryMachine
{
    public const string CAT_CONS = "consumables";
    public const string CAT_EQUIP = "equipments";
    public const string CAT_CARD = "cards";
}
