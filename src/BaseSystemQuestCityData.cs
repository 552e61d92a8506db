/*
 * Holds one city's quest data. Values come in only through the snake_case setters and are read
 * through get-only camelCase properties, except difficulty, which has both accessors under one
 * name.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaseSystemQuestCityData{
	private string _cityID;
	private string _cityName;
	private int _unlockGen;
	private int _transferCost;
	private int _difficulty;
	private Dictionary<string, SpotData> _spotsData;

	public string cityID{ get{ return _cityID; } }
	public string city_id{
		set{ _cityID = value; }
	}
	public string cityName{ get{ return _cityName; } }
	public string city_name{
		set{ _cityName = value; }
	}
	public int unlockGen{ get{ return _unlockGen; } }
	public int unlock_gen{
		set{ _unlockGen = value; }
	}
	public int transferCost{ get{ return _transferCost; } }
	public int transfer_cost{
		set{ _transferCost = value; }
	}
	public int difficulty{
		set{ _difficulty = value; }
		get{ return _difficulty; }
	}
	public Dictionary<string, SpotData> spotsData{ get{ return _spotsData; } }
	public Dictionary<string, SpotData> spots_data{
		set{ _spotsData = value; }
	}

	/// <summary>
	/// Per spot, two lists of string ids named linear and side; spotsData maps a spot key to one of
	/// these.
	/// </summary>
	public class SpotData{
		public List<string> linear;
		public List<string> side;
	}
}
