/*
 * Describes cutscene sequences. BaseData holds the sequence index, scene indexes and the positions
 * of user and club values in a scene's string array. Data2D adds component edits, and
 * ConvertData3D adds a map from scene index to role name. isValid and the two ConvertData3D
 * methods read these positions against a caller's sceneData or the role map. BaseData3D and
 * PlayerData list players for a 3D sequence. Fields are written through snake_case setters and
 * read through camelCase getters.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public class BaseCutsceneData
{
    /// <summary>
    /// Per-sequence settings. An index of -1 means no user entry: isValid skips the user check and
    /// getCoreRole returns empty.
    /// </summary>
    public class BaseData
    {
        private int _sequenceIndex;
        private List<int> _sceneIndexes;
        private int _userDataIndex;
        private int _clubDataIndex;
        private string _clubDataType;
        private bool _general;

        /// <summary>
        /// Most fields here have a write-only snake_case setter and a getter-only camelCase
        /// partner. general is the exception and has both on one name.
        /// </summary>
        public int sequence_index
        {
            set { _sequenceIndex = value; }
        }
        public int sequenceIndex
        {
            get { return _sequenceIndex; }
        }
        public List<int> scene_indexes
        {
            set { _sceneIndexes = value; }
        }
        public List<int> sceneIndexes
        {
            get { return _sceneIndexes; }
        }
        public int user_data_index
        {
            set { _userDataIndex = value; }
        }
        public int userDataIndex
        {
            get { return _userDataIndex; }
        }
        public int club_data_index
        {
            set { _clubDataIndex = value; }
        }
        public int clubDataIndex
        {
            get { return _clubDataIndex; }
        }
        public string club_data_type
        {
            set { _clubDataType = value; }
        }
        public string clubDataType
        {
            get { return _clubDataType; }
        }
        public bool general
        {
            get { return _general; }
            set { _general = value; }
        }

        /// <summary>
        /// Only HOME and AWAY club types are checked. Any other type returns true. Equals is called
        /// on clubDataType, so it must be non-null. Both index fields must also fall inside
        /// sceneData whenever they are read.
        /// </summary>
        public bool isValid(string[] sceneData, string userID)
        {
            //HOME and AWAY 
            if (this.clubDataType.Equals("HOME") || this.clubDataType.Equals("AWAY"))
            {
                //scene exist userID
                if (!this.general 
					&& this.userDataIndex != -1 
					&& !sceneData[this.userDataIndex].Equals (userID))
                {
                    // A sequence that is not general and has a user index fails when the user slot
                    // holds a different user. For example, sceneData ["x","u7","HOME"] with
                    // userDataIndex 1 fails for userID "u9".
                    return false;
                }
                //scene valid if sub match sceneData[CLUB];
                else
                {
                    // Otherwise the club slot must hold the same HOME or AWAY text. For example,
                    // with clubDataIndex 2 and sceneData ["x","u7","HOME"], a HOME sequence passes
                    // and an AWAY sequence fails.
                    return sceneData[this.clubDataIndex].Equals(this.clubDataType);
                }
            }
            return true;
        }
    }
    /// <summary>
    /// 2D variant with a sub-scene flag and a list of component edits, both set only through
    /// snake_case names.
    /// </summary>
    public class Data2D : BaseData
    {
        private bool _subScene;
        private List<DataModify> _dataModify;
        public bool subScene { get { return _subScene; } }
        public bool sub_scene
        {
            set { _subScene = value; }
        }
        public List<DataModify> dataModify { get { return _dataModify; } }
        public List<DataModify> data_modify
        {
            set { _dataModify = value; }
        }
    }
    /// <summary>
    /// One edit: a tree path string, a component type, content text and an int data index, stored
    /// as given.
    /// </summary>
    public class DataModify
    {
        private string _treeString;
        private string _componentType;
        private string _dataContent;
        private int _indexData;
        public string treeString { get { return _treeString; } }
        public string tree_string
        {
            set { _treeString = value; }
        }
        public string componentType { get { return _componentType; } }
        public string component_type
        {
            set { _componentType = value; }
        }
        public string dataContent { get { return _dataContent; } }
        public string data_content
        {
            set { _dataContent = value; }
        }
        public int indexData { get { return _indexData; } }
        public int index_data
        {
            set { _indexData = value; }
        }
    }
    /// <summary>
    /// 3D variant. It maps scene indexes to role names, and the two methods below search that map
    /// in both directions.
    /// </summary>
    public class ConvertData3D : BaseData
    {
        private Dictionary<int, string> _sceneAssignment;
        public Dictionary<int, string> scene_assignment
        {
            set { _sceneAssignment = value; }
        }
        public Dictionary<int, string> sceneAssignment
        {
            get { return _sceneAssignment; }
        }
        /// <summary>
        /// Returns the first key whose role equals the argument, or -1 when none matches. If
        /// several keys share a role, the key returned depends on the dictionary's enumeration
        /// order.
        /// </summary>
        public int getSceneDataIndex(string role)
        {
            // Writes the whole map and every visited key and value to the Unity log on each call.
            Debug.Log(JsonConvert.SerializeObject(this._sceneAssignment));
            foreach (KeyValuePair<int, string> item in _sceneAssignment)
            {
                Debug.Log(item.Key);
                Debug.Log(item.Value);
                // Equals is called on each stored value, so a null role in the map throws once
                // reached.
                if (item.Value.Equals(role))
                {
                    return item.Key;
                }
            }
            return -1;
        }
        /// <summary>
        /// Returns the role stored under userDataIndex, or an empty string when the index is -1.
        /// </summary>
        public string getCoreRole()
        {
            if (this.userDataIndex != -1)
            {
                // Dictionary indexing throws when the key is absent, so a user index that is not
                // -1 must be a key in the map.
                return this._sceneAssignment[this.userDataIndex];
            }
            return string.Empty;
        }
    }
    /// <summary>
    /// Player list and per-key string lists for one 3D sequence. stats is a public field.
    /// </summary>
    public class BaseData3D
    {
        private int _sequenceIndex;
        private List<PlayerData> _playerList;
        public int sequence_index
        {
            set { _sequenceIndex = value; }
        }
        public int sequenceIndex
        {
            get { return _sequenceIndex; }
        }
        public List<PlayerData> player_list
        {
            set { _playerList = value; }
        }
        public List<PlayerData> playerList
        {
            get { return _playerList; }
        }
        public Dictionary<string, List<string>> stats;
    }
    /// <summary>
    /// One player's index, side and code, each read-only outside its snake_case setter.
    /// </summary>
    public class PlayerData
    {
        private int _playerIndex;
        private int _playerSide;
        private string _playerCode;
        public int player_index
        {
            set { _playerIndex = value; }
        }
        public int playerIndex
        {
            get { return _playerIndex; }
        }
        public int player_side
        {
            set { _playerSide = value; }
        }
        public int playerSide
        {
            get { return _playerSide; }
        }
        public string player_code
        {
            set { _playerCode = value; }
        }
        public string playerCode
        {
            get { return _playerCode; }
        }
    }
}
