/// <summary>
/// Pairs a numbered feature enum with a lower-case string for each feature; every enum member
/// except CUSTOM has a string constant of the same name.
/// </summary>
public class ConstFeature
{
	/// <summary>
	/// Only CUSTOM and CARD have explicit values; the rest count up from 1, so QUEST_CHANGECITY is
	/// 12, and inserting a member mid-list renumbers every member after it.
	/// </summary>
	public enum FeatureID { CUSTOM = 0, CARD = 1, CARD_LEVELUP, CARD_EVOLVE, CLUB, EQUIPMENTS, EQUIPMENTS_FUSE, CONSUMABLES, CHALLENGE, COMPETITION, SIDEJOBS, SHOPEQUIPMENTS, QUEST_CHANGECITY };
	public const string CARD							= "card";
	public const string CARD_LEVELUP					= "card_levelup";
	public const string CARD_EVOLVE					= "card_evolve";
	public const string CLUB							= "club";
	public const string EQUIPMENTS					= "equipments";
	public const string EQUIPMENTS_FUSE				= "equipment_fuse";
	public const string CONSUMABLES					= "consumables";
	public const string CHALLENGE						= "challenge";
	public const string COMPETITION					= "competition";
	public const string SIDEJOBS						= "sidejobs";
	public const string SHOPEQUIPMENTS				= "shop_equipments";
	public const string QUEST_CHANGECITY				= "quest_changecity";
}
