/// <summary>
/// Holds one club contract offer, whose type is one of the string constants. The snake_case
/// properties (club_id, comp_id, comp_fullname, total_rep) are set-only and write the same backing
/// fields as their camelCase counterparts. A value assigned under either spelling is therefore read
/// back through the camelCase getter.
/// </summary>
public class BaseClubContractOffer {
  public const string TYPE_PRO_CLUBID = "pro_clubid";
  public const string TYPE_AMT_CLUBID = "amt_tier";
  public const string TYPE_PRO_RANDOM = "pro_random";

  #region DATA

  private string _type;
  public string type {
    get { return this._type; }
    set { this._type = value; }
  }

  public string club_id {
    set { this._clubID = value;}
  }

  private string _clubID;
  public string clubID {
    get { return this._clubID; }
    set { this._clubID = value; }
  }

  private string _name;
  public string name {
    get { return this._name; }
    set { this._name = value; }
  }

  public string comp_id {
    set { this._compID = value;}
  }

  private string _compID;
  public string compID {
    get { return this._compID; }
    set { this._compID = value; }
  }

  public string comp_fullname {
    set { this._compFullname = value;}
  }

  private string _compFullname;
  public string compFullname {
    get { return this._compFullname; }
    set { this._compFullname = value; }
  }

    private string _state;
    public string state {
        get { return this._state; }
        set { this._state = value; }
    }

    public int total_rep {
        set { this._totalRep = value; }
    }

    private int _totalRep;
    public int totalRep {
        get { return this._totalRep; }
        set { this._totalRep = value; }
    }
    #endregion
}
