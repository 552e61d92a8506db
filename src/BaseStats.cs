/// <summary>
/// Holds twelve stat values addressed by short key through an indexer. Copying and adding both walk
/// StatString, so that array is the full list of keys.
/// </summary>
public class BaseStats
{
	public static readonly string[] StatString = new string[] { "aer", "con", "drb", "han", "mar", "pas", "phy", "rfx", "sho", "spc", "spd", "tac" };

	public int aer;
	public int con;
	public int drb;
	public int han;
	public int mar;
	public int pas;
	public int phy;
	public int rfx;
	public int sho;
	public int spc;
	public int spd;
	public int tac;

	public BaseStats()
	{
	}

	/// <summary>
	/// Copies each listed stat through the indexer, so the new instance shares nothing with the
	/// source.
	/// </summary>
	public BaseStats(BaseStats clone)
	{
		foreach (string stat in StatString)
		{
			this[stat] = clone[stat];
		}
	}

	/// <summary>
	/// An unlisted key reads as 0 and writing to it does nothing, so a wrong key raises no error.
	/// </summary>
	public int this[string stat]
	{
		get
		{
			switch (stat)
			{
				case "aer": return aer;
				case "con": return con;
				case "drb": return drb;
				case "han": return han;
				case "mar": return mar;
				case "pas": return pas;
				case "phy": return phy;
				case "rfx": return rfx;
				case "sho": return sho;
				case "spc": return spc;
				case "spd": return spd;
				case "tac": return tac;
			}
			return 0;
		}
		set
		{
			switch (stat)
			{
				case "aer": aer = value; break;
				case "con": con = value; break;
				case "drb": drb = value; break;
				case "han": han = value; break;
				case "mar": mar = value; break;
				case "pas": pas = value; break;
				case "phy": phy = value; break;
				case "rfx": rfx = value; break;
				case "sho": sho = value; break;
				case "spc": spc = value; break;
				case "spd": spd = value; break;
				case "tac": tac = value; break;
			}
		}
	}

	/// <summary>
	/// Adds stat by stat into a copy of a, leaving a and b untouched; spd 4 plus spd -1 gives spd
	/// 3.
	/// </summary>
	public static BaseStats operator +(BaseStats a, BaseStats b)
	{
		BaseStats result = new BaseStats(a);
		foreach (string stat in StatString)
		{
			result[stat] += b[stat];
		}
		return result;
	}
}
