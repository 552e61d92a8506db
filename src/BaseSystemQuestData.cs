/*
 * Holds one quest definition: identity and display strings, energy cost, minimum level,
 * recommended positions, a list of conditions, a reward object, and start and end scene names. As
 * in the other data classes, snake_case setters and camelCase accessors share each backing field.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaseSystemQuestData {
	private string _questID;
	private string _title;
	private string _type;
	private string _texName;
	private string _description;
	private int _costEnergy;
	private int _minLevel;
	private List<string> _recPos;
    private List<QuestCondition> _conditions;
    private BaseReward _rewards;
	private string _sceneStart;
	private string _sceneEnd;

	public string quest_id{
		set{ _questID = value; }
	}
	public string questID{
		set{ _questID = value; }
		get{ return _questID; }
	}
	public string title{
		set{ _title = value; }
		get{ return _title; }
	}
	public string type{
		set{ _type = value; }
		get{ return _type; }
	}
	public string tex_name{
		set{ _texName = value; }
	}
	public string texName{
		set{ _texName = value; }
		get{ return _texName; }
	}
    public string description{
        set{ _description = value; }
        get{ return _description; }
    }
    public int cost_energy{
		set{ _costEnergy = value; }
	}
	public int costEnergy{
		set{ _costEnergy = value; }
		get{ return _costEnergy; }
	}
	public int min_level{
		set{ _minLevel = value; }
	}
	public int minLevel{
		set{ _minLevel = value; }
		get{ return _minLevel; }
	}
    /// <summary>
    /// rec_pos and recPos store the list reference as given, so later changes to that list are seen
    /// through either name.
    /// </summary>
    public List<string> rec_pos {
        set{ _recPos = value; }
    }
    public List<string> recPos {
        set{ _recPos = value; }
        get{ return _recPos; }
    }
    public List<QuestCondition> conditions{
        set{ _conditions = value; }
        get{ return _conditions; }
    }
    public BaseReward rewards{
        set{ _rewards = value; }
        get{ return _rewards; }
    }
    public string scene_start{
		set{ _sceneStart = value; }
	}
	public string sceneStart{
		set{ _sceneStart = value; }
		get{ return _sceneStart; }
	}
	public string scene_end{
		set{ _sceneEnd = value; }
	}
	public string sceneEnd{
		set{ _sceneEnd = value; }
		get{ return _sceneEnd; }
	}

    /// <summary>
    /// One condition of the quest: a numeric target, task, category and tracking strings, and a
    /// subcond map.
    /// </summary>
    public class QuestCondition{
        private int _target;
        private string _task;
        private string _category;
        private string _tracking;
        private Dictionary<string, object> _subcond;

        public int target{
            set{ _target = value; }
            get{ return _target; }
        }
        public string task{
            set{ _task = value; }
            get{ return _task; }
        }
        public string category{
            set{ _category = value; }
            get{ return _category; }
        }
        public string tracking{
            set{ _tracking = value; }
            get{ return _tracking; }
        }
        /// <summary>
        /// Values are typed object, so whoever reads subcond must cast each entry to the type it
        /// expects.
        /// </summary>
        public Dictionary<string, object> subcond{
            set{ _subcond = value; }
            get{ return _subcond; }
        }
    }
}
