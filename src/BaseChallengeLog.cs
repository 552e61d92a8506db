/*
 * Record of one past challenge: participant ids and names, the initiator, the challenge, the win
 * flag, the initiator's and opponent's gains, and a timestamp. The snake_case write-only
 * properties user_ids, init_gains and opp_gains store into the same fields as userIDs, initGains
 * and oppGains, so a value set under either name reads back through the camelCase getter.
 */
using System.Collections.Generic;

public class BaseChallengeLog
{
	private List<string> 				_userIDs;
	private Dictionary<string,string> 	_usernames;
	private string 						_initiator;
	private string 						_challenge;
	private bool 						_winresult;
	private InitGain 					_initGains;
	private OppGain 					_oppGains;
	private int 						_timestamp;

	/// <summary>
	/// The setter keeps the list by reference, so later changes to the caller's list show up here.
	/// </summary>
	public List<string> user_ids {
		set
		{
			_userIDs = value;
		}
	}

	public List<string> userIDs {
		get
		{
			return _userIDs;
		}
		set
		{
			_userIDs = value;
		}
	}

	public Dictionary<string,string> usernames {
		get
		{
			return _usernames;
		}
		set
		{
			_usernames = value;
		}
	}

	public string initiator {
		get
		{
			return _initiator;
		}
		set
		{
			_initiator = value;
		}
	}

	public string challenge {
		get
		{
			return _challenge;
		}
		set
		{
			_challenge = value;
		}
	}

	public bool winresult {
		get
		{
			return _winresult;
		}
		set
		{
			_winresult = value;
		}
	}

	public InitGain init_gains
	{
		set { _initGains = value; }
	}

	public InitGain initGains
	{
		get { return _initGains; }
		set { _initGains = value; }
	}

	public OppGain opp_gains
	{
		set { _oppGains = value; }
	}

	public OppGain oppGains
	{
		get { return _oppGains; }
		set { _oppGains = value; }
	}

	public int timestamp {
		get
		{
			return _timestamp;
		}
		set
		{
			_timestamp = value;
		}
	}

	/// <summary>
	/// InitGain holds exp, reputation and condition amounts.
	/// </summary>
	public class InitGain {
		private int _exp;
		private int _reputation;
		private int _condition;

		public int exp {
			get
			{
				return _exp;
			}
			set
			{
				_exp = value;
			}
		}

		public int reputation {
			get
			{
				return _reputation;
			}
			set
			{
				_reputation = value;
			}
		}

		public int condition {
			get
			{
				return _condition;
			}
			set
			{
				_condition = value;
			}
		}
	}

	/// <summary>
	/// OppGain holds only a condition amount, with no exp or reputation.
	/// </summary>
	public class OppGain {
		private int _condition;

		public int condition {
			get
			{
				return _condition;
			}
			set
			{
				_condition = value;
			}
		}
	}
}
