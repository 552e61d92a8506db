/// <summary>
/// Holds a reward: four currency amounts, plus arrays of token, consumable, card and equipment
/// entries, each keyed by an item id.
/// </summary>
public class BaseReward
{
	public class ItemReward
	{
		private string _itemId;

		/// <summary>
		/// item_id can only be written and shares its backing field with itemId, so data under
		/// either name is read back through itemId.
		/// </summary>
		public string item_id	{ set { _itemId = value; } }
		public string itemId	{ get { return _itemId; } set { _itemId = value; } }
		public int amount;
	}

	public class CardReward
	{
		private string _itemId;

		public string item_id	{ set { _itemId = value; } }
		public string itemId	{ get { return _itemId; } set { _itemId = value; } }
		public int level;
	}

	public class EquipmentReward
	{
		private string _itemId;

		public string item_id	{ set { _itemId = value; } }
		public string itemId	{ get { return _itemId; } set { _itemId = value; } }
		public int grade;
	}

	public int exp;
	public int cash;
	public int gold;
	public int reputation;
	/// <summary>
	/// The arrays start empty rather than null, so a reward without items can be iterated directly.
	/// </summary>
	public ItemReward[] tokens				= new ItemReward[0];
	public ItemReward[] consumables			= new ItemReward[0];
	public CardReward[] cards				= new CardReward[0];
	public EquipmentReward[] equipments		= new EquipmentReward[0];
}
