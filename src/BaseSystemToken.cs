/*
 * Holds a token item's id, name and description, with item_id and itemID writing the same field.
 */
using UnityEngine;

public class BaseSystemToken{
	private string _itemID;
	private string _name;
	private string _description;
	
	public string item_id{
		set{ _itemID = value; }
	}
	public string itemID{
		set{ _itemID = value; }
		get{ return _itemID; }
	}
	public string name{
		set{ _name = value; }
		get{ return _name; }
	}
	public string description{
		set{ _description = value; }
		get{ return _description; }
	}
}
