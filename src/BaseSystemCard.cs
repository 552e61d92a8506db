/// <summary>
/// Holds a card definition: ids, name and description, element, rank, duration, cooldown, an evolve
/// string, and the stats and playstyle the card carries.
/// </summary>
public class BaseSystemCard
{
	private string _itemID;
	private int _cardNo;
	private string _name;
	private string _description;
	private string _element;
	private int _rank;
	private int _duration;
	private int _cooldown;
	private string _evolve;
	private BaseStats _stats;
	private BasePlaystyle _playstyle;

	// json parse
	public string item_id				{ set { _itemID = value; } }
	/// <summary>
	/// item_id and card_no can only be written and share backing fields with itemID and cardNo;
	/// reads go through the camelCase names.
	/// </summary>
	public string itemID				{ get { return _itemID; } set { _itemID = value; } }
	public int card_no					{ set { _cardNo = value; } }
	public int cardNo					{ get { return _cardNo; } set { _cardNo = value; } }
	public string name					{ get { return _name; } set { _name = value; } }
	public string description			{ get { return _description; } set { _description = value; } }
	public string element				{ get { return _element; } set { _element = value; } }
	public int rank						{ get { return _rank; } set { _rank = value; } }
	public int duration					{ get { return _duration; } set { _duration = value; } }
	public int cooldown					{ get { return _cooldown; } set { _cooldown = value; } }
	public string evolve				{ get { return _evolve; } set { _evolve = value; } }
	/// <summary>
	/// stats and playstyle stay null until they are set; passing null to their + operators throws,
	/// because the copy reads through the indexer.
	/// </summary>
	public BaseStats stats				{ get { return _stats; } set { _stats = value; } }
	public BasePlaystyle playstyle		{ get { return _playstyle; } set { _playstyle = value; } }
}
