/*
 * Holds shop equipment content: a content id and a list of item entries, each with an id, a grade
 * and a hot flag. A nested type holds an event discount for an item, with a discount type, a
 * value, and start and end times.
 */
using System.Collections.Generic;

public class BaseShopEquipmentsData
{
	public class ItemData
	{
		private string _itemID;

		// json parse
		public string item_id	{ set { _itemID = value; } }
		/// <summary>
		/// The snake_case setters can only be written and share a backing field with the camelCase
		/// property, so a value set under either name is read back through the camelCase one.
		/// </summary>
		public string itemID	{ get { return _itemID; } set { _itemID = value; } }
		public int grade;
		public bool hot;
	}

	public class EventDiscountsData
	{
		private string _itemID;
		private string _discType;
		private int _discVal;
		private int _timeStart;
		private int _timeEnd;

		// json parse
		public string item_id		{ set { _itemID = value; } }
		public string itemID		{ get { return _itemID; } set { _itemID = value; } }
		public string disc_type		{ set { _discType = value; } }
		public string discType		{ get { return _discType; } set { _discType = value; } }
		public int disc_val			{ set { _discVal = value; } }
		public int discVal			{ get { return _discVal; } set { _discVal = value; } }
		public int time_start		{ set { _timeStart = value; } }
		public int timeStart		{ get { return _timeStart; } set { _timeStart = value; } }
		public int time_end			{ set { _timeEnd = value; } }
		public int timeEnd			{ get { return _timeEnd; } set { _timeEnd = value; } }
	}

	private string _contentID;
	/// <summary>
	/// The list starts empty, so content without items can still be iterated.
	/// </summary>
	public List<ItemData> items = new List<ItemData>();

	// json parse
	public string content_id		{ set { _contentID = value; } }
	public string contentID			{ get { return _contentID; } set { _contentID = value; } }
}
