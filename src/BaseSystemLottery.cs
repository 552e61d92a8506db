/*
 * Holds one lottery machine's display data and its draw cost, with snake_case setters and
 * camelCase accessors sharing each backing field.
 */
using UnityEngine;

public class BaseSystemLottery{
	/// <summary>
	/// Known costType values. Nothing in this class checks costType against them, so any string can
	/// be stored.
	/// </summary>
	public const string COST_TYPE_GOLD  = "gold";
	public const string COST_TYPE_TOKEN = "token";

	private string _machine;
	private string _name;
	private string _info;
	private string _texName;
	private string _category;
	private string _costType;
	private string _costID;
	private int _costQty;
	private bool _isNew;

	public string machine{
		set{ _machine = value; }
		get{ return _machine; }
	}
	public string name{
		set{ _name = value; }
		get{ return _name; }
	}
	public string info{
		set{ _info = value; }
		get{ return _info; }
	}
	public string tex_name{
		set{ _texName = value; }
	}
	public string texName{
		set{ _texName = value; }
		get{ return _texName; }
	}
	public string category{
		set{ _category = value; }
		get{ return _category; }
	}
	public string cost_type{
		set{ _costType = value; }
	}
	public string costType{
		set{ _costType = value; }
		get{ return _costType; }
	}
	public string cost_id{
		set{ _costID = value; }
	}
	public string costID{
		set{ _costID = value; }
		get{ return _costID; }
	}
	public int cost_qty{
		set{ _costQty = value; }
	}
	public int costQty{
		set{ _costQty = value; }
		get{ return _costQty; }
	}

	/// <summary>
	/// is_new and isNew write the same field, so whichever is set last wins.
	/// </summary>
	public bool is_new{
		set{ _isNew = value; }
	}
	public bool isNew{
		set{ _isNew = value; }
		get{ return _isNew; }
	}
}
