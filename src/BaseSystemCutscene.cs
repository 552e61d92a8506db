/*
 * Builds a cutscene definition from a parsed JSON object. The constructor copies four header
 * strings, then walks event_list in source order. For each entry it reads the integer event_type
 * and uses Newtonsoft's ToObject to convert the entry into one of the nested event classes. Most
 * event classes pair a write-only snake_case property, which matches the JSON key so ToObject can
 * fill it, with a get-only camelCase property that callers read, both backed by one private field.
 * BaseEvent carries the type code, so a consumer can switch on eventType and downcast each list
 * element.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class BaseSystemCutscene{
    /// <summary>
    /// Event type codes read from each entry's event_type. The constructor's switch maps each code
    /// to a class, and codes 8 and 9 share one class, so eventType is the only thing that separates
    /// a music switch from a sound effect.
    /// </summary>
    public const int EVENT_CHAR_ANIM     = 0;
    public const int EVENT_CHAR_SWITCH   = 1;
    public const int EVENT_TEXT_SHOW     = 2;
    public const int EVENT_TEXT_ANIM     = 3;
    public const int EVENT_TEXT_CLEAR    = 4;
    public const int EVENT_INSET_ANIM    = 5;
    public const int EVENT_BG_CHANGE     = 6;
    public const int EVENT_TIME_DELAY    = 7;
    public const int EVENT_BGM_SWITCH    = 8;
    public const int EVENT_SFX_PLAY      = 9;

	public string cutsceneId;
    public string title;
    public string startBg;
    public string startBgm;

    /// <summary>
    /// Events in the order they appear in event_list. An entry whose event_type matches none of the
    /// codes is stored as null, so positions still line up with the JSON and readers must skip
    /// nulls.
    /// </summary>
    public List<BaseEvent> eventList;

    /// <summary>
    /// The header values are read by explicit string casts and the list by a JArray cast, so
    /// event_list must be a JSON array of objects, each carrying an integer event_type.
    /// </summary>
    public BaseSystemCutscene(JObject jData){
        this.cutsceneId = (string) jData["cutscene_id"];
        this.title      = (string) jData["title"];
        this.startBg    = (string) jData["start_bg"];
        this.startBgm   = (string) jData["start_bgm"];

        this.eventList  = new List<BaseEvent>();
        foreach(JToken jEventData in (JArray) jData["event_list"]){
            BaseEvent eventObj = null;
            // The type code picks the target class before any other field is read. ToObject then
            // fills every matching member of that class, including event_type itself through
            // BaseEvent, so eventType on the result equals the code switched on here. Example: an
            // entry with event_type 3 becomes an EventTextAnim whose eventType is 3.
            switch((int) jEventData["event_type"]){
                case EVENT_CHAR_ANIM:
                    eventObj = jEventData.ToObject<EventCharAnim>();
                    break;
                case EVENT_CHAR_SWITCH:
                    eventObj = jEventData.ToObject<EventCharSwitch>();
                    break;
                case EVENT_TEXT_SHOW:
                    eventObj = jEventData.ToObject<EventTextShow>();
                    break;
                case EVENT_TEXT_ANIM:
                    eventObj = jEventData.ToObject<EventTextAnim>();
                    break;
                case EVENT_TEXT_CLEAR:
                    eventObj = jEventData.ToObject<EventTextClear>();
                    break;
                case EVENT_INSET_ANIM:
                    eventObj = jEventData.ToObject<EventInsetAnim>();
                    break;
                case EVENT_BG_CHANGE:
                    eventObj = jEventData.ToObject<EventBgChange>();
                    break;
                case EVENT_TIME_DELAY:
                    eventObj = jEventData.ToObject<EventTimeDelay>();
                    break;
                // Both sound codes deserialize into EventSound. An entry with event_type 9 yields
                // an EventSound whose eventType is 9, and that value is the only field telling it
                // apart from a music switch.
                case EVENT_BGM_SWITCH:
                case EVENT_SFX_PLAY:
                    eventObj = jEventData.ToObject<EventSound>();
                    break;
            }
            eventList.Add(eventObj);
        }
    }

    /// <summary>
    /// Common base of all event classes. It holds only the type code, which ToObject writes through
    /// event_type and callers read back through eventType.
    /// </summary>
    public class BaseEvent{
        private int _eventType;

        public int event_type{
            set { _eventType = value; }
        }
        public int eventType{
            get{ return _eventType; }
        }
    }

    /// <summary>
    /// Character animation step: a character slot number, name and face, an animation name, speed
    /// and wait flag, position and size arrays for body and face, and a mirror flag. The int arrays
    /// are stored exactly as given, with no length or null check.
    /// </summary>
    public class EventCharAnim : BaseEvent{
        private int _charNumber;
        private string _charName;
        private string _charFace;
        private string _animName;
        private double _animSpeed;
        private bool _animWait;
        private int[] _charPos;
        private int[] _facePos;
        private int[] _charSize;
        private int[] _faceSize;
        private bool _mirror;

        public int char_number{
            set{ _charNumber = value; }
        }
        public int charNumber{
            get{ return _charNumber; }
        }
        public string char_name{
            set{ _charName = value; }
        }
        public string charName{
            get{ return _charName; }
        }
        public string char_face{
            set{ _charFace = value; }
        }
        public string charFace{
            get{ return _charFace; }
        }
        public string anim_name{
            set{ _animName = value; }
        }
        public string animName{
            get{ return _animName; }
        }
        public double anim_speed{
            set{ _animSpeed = value; }
        }
        public double animSpeed{
            get{ return _animSpeed; }
        }
        public bool anim_wait{
            set{ _animWait = value; }
        }
        public bool animWait{
            get{ return _animWait; }
        }
        public int[] char_pos{
            set{ _charPos = value; }
        }
        public int[] charPos{
            get{ return _charPos; }
        }
        public int[] face_pos{
            set{ _facePos = value; }
        }
        public int[] facePos{
            get{ return _facePos; }
        }
        public int[] char_size{
            set{ _charSize = value; }
        }
        public int[] charSize{
            get{ return _charSize; }
        }
        public int[] face_size{
            set{ _faceSize = value; }
        }
        public int[] faceSize{
            get{ return _faceSize; }
        }
		/// <summary>
		/// Unlike the other members, mirror has both accessors under one name, so the JSON key and
		/// the name callers read are the same.
		/// </summary>
		public bool mirror {
			get{ return _mirror; }
			set{ _mirror = value; }
        }
    }

    /// <summary>
    /// Carries the same character, face, position, size and mirror data as EventCharAnim but no
    /// animation fields. The two classes share nothing beyond BaseEvent, so a change to one is not
    /// reflected in the other.
    /// </summary>
    public class EventCharSwitch : BaseEvent{
        private int _charNumber;
        private string _charName;
        private string _charFace;
        private int[] _charPos;
        private int[] _facePos;
        private int[] _charSize;
        private int[] _faceSize;
        private bool _mirror;

        public int char_number{
            set{ _charNumber = value; }
        }
        public int charNumber{
            get{ return _charNumber; }
        }
        public string char_name{
            set{ _charName = value; }
        }
        public string charName{
            get{ return _charName; }
        }
        public string char_face{
            set{ _charFace = value; }
        }
        public string charFace{
            get{ return _charFace; }
        }
        public int[] char_pos{
            set{ _charPos = value; }
        }
        public int[] charPos{
            get{ return _charPos; }
        }
        public int[] face_pos{
            set{ _facePos = value; }
        }
        public int[] facePos{
            get{ return _facePos; }
        }
        public int[] char_size{
            set{ _charSize = value; }
        }
        public int[] charSize{
            get{ return _charSize; }
        }
        public int[] face_size{
            set{ _faceSize = value; }
        }
        public int[] faceSize{
            get{ return _faceSize; }
        }
        public bool mirror {
            get{ return _mirror; }
            set{ _mirror = value; }
        }
    }

    /// <summary>
    /// Text display step: a title, body text and two double timing values, all passed through
    /// unchanged from the JSON.
    /// </summary>
    public class EventTextShow : BaseEvent{
        private string _shownTitle;
        private string _shownText;
        private double _textSpeed;
        private double _dotDelay;

        public string shown_title{
            set{ _shownTitle = value; }
        }
        public string shownTitle{
            get{ return _shownTitle; }
        }
        public string shown_text{
            set{ _shownText = value; }
        }
        public string shownText{
            get{ return _shownText; }
        }
        public double text_speed{
            set{ _textSpeed = value; }
        }
        public double textSpeed{
            get{ return _textSpeed; }
        }
        public double dot_delay{
            set{ _dotDelay = value; }
        }
        public double dotDelay{
            get{ return _dotDelay; }
        }
    }

    /// <summary>
    /// Holds the same animation name, speed and wait trio that EventCharAnim, EventInsetAnim and
    /// EventBgChange each declare separately.
    /// </summary>
    public class EventTextAnim : BaseEvent{
        private string _animName;
        private double _animSpeed;
        private bool _animWait;

        public string anim_name{
            set{ _animName = value; }
        }
        public string animName{
            get{ return _animName; }
        }
        public double anim_speed{
            set{ _animSpeed = value; }
        }
        public double animSpeed{
            get{ return _animSpeed; }
        }
        public bool anim_wait{
            set{ _animWait = value; }
        }
        public bool animWait{
            get{ return _animWait; }
        }
    }

    /// <summary>
    /// A single flag. When the JSON omits clear_title, it stays at the bool default of false.
    /// </summary>
    public class EventTextClear : BaseEvent{
        private bool _clearTitle;

        public bool clear_title{
            set{ _clearTitle = value; }
        }
        public bool clearTitle{
            get{ return _clearTitle; }
        }
    }

    /// <summary>
    /// Inset step: names an inset and an integer position, followed by the animation name, speed
    /// and wait values.
    /// </summary>
    public class EventInsetAnim : BaseEvent{
        private string _insetName;
        private int _insetPosition;
        private string _animName;
        private double _animSpeed;
        private bool _animWait;

        public string inset_name{
            set{ _insetName = value; }
        }
        public string insetName{
            get{ return _insetName; }
        }
        public int inset_position{
            set{ _insetPosition = value; }
        }
        public int insetPosition{
            get{ return _insetPosition; }
        }
        public string anim_name{
            set{ _animName = value; }
        }
        public string animName{
            get{ return _animName; }
        }
        public double anim_speed{
            set{ _animSpeed = value; }
        }
        public double animSpeed{
            get{ return _animSpeed; }
        }
        public bool anim_wait{
            set{ _animWait = value; }
        }
        public bool animWait{
            get{ return _animWait; }
        }
    }

    /// <summary>
    /// Background change: the next background name, a fade flag, and the animation speed and wait
    /// values.
    /// </summary>
    public class EventBgChange : BaseEvent{
        private string _bgNext;
        private bool _bgFade;
        private double _animSpeed;
        private bool _animWait;

        public string bg_next{
            set{ _bgNext = value; }
        }
        public string bgNext{
            get{ return _bgNext; }
        }
        public bool bg_fade{
            set{ _bgFade = value; }
        }
        public bool bgFade{
            get{ return _bgFade; }
        }
        public double anim_speed{
            set{ _animSpeed = value; }
        }
        public double animSpeed{
            get{ return _animSpeed; }
        }
        public bool anim_wait{
            set{ _animWait = value; }
        }
        public bool animWait{
            get{ return _animWait; }
        }
    }

    /// <summary>
    /// Uses a plain public field rather than a property pair; ToObject fills it from the delay key
    /// just the same.
    /// </summary>
    public class EventTimeDelay : BaseEvent{
        public double delay;
    }

    /// <summary>
    /// Shared by the BGM switch and SFX play codes; only the clip name is stored.
    /// </summary>
    public class EventSound : BaseEvent{
        private string _audioClip;

        public string audio_clip{
            set{ _audioClip = value; }
        }
        public string audioClip{
            get{ return _audioClip; }
        }
    }
}
