/*
 * Holds a consumable item's id, name, category, description and a string-to-int map of effects.
 * Each value sits in a private backing field. itemID also has a write-only item_id alias that
 * stores into the same field.
 */
using System.Collections.Generic;

public class BaseSystemConsumable {
	private string _itemID;
	public string item_id {set{_itemID = value;}}
	public string itemID{
		get {return _itemID;}
		set {_itemID = value;}
	}
	
	private string _name;
	public string name{
		get {return _name;}
		set {_name = value;}
	}
	
	private string _category;
	public string category{
		get {return _category;}
		set {_category = value;}
	}
		
	private string _description;
	public string description{
		get {return _description;}
		set {_description = value;}
	}
	
	/// <summary>
	/// Initialized to an empty dictionary, so effect is never null unless null is assigned to it.
	/// </summary>
	private Dictionary<string, int> _effects = new Dictionary<string,int>();
	public Dictionary<string, int> effect{
		get {return _effects;}
		set {_effects = value;}
	}
}
