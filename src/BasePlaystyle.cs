/// <summary>
/// Holds six playstyle values that are read and written by their short key, added key by key, and
/// turned into an option index and a localized name for each axis. PlaystyleString and
/// PlaystyleOption are parallel arrays: entry i of PlaystyleString names the field whose sign picks
/// one of the three strings in PlaystyleOption[i].
/// </summary>
public class BasePlaystyle
{
	public static readonly string[] PlaystyleString = new string[] { "pos", "agr", "pat", "tck", "mnd", "otb" };
	public static readonly string[][] PlaystyleOption = new string[][] {
		new string[] { "def", "bal", "att" },
		new string[] { "calm", "bal", "hard" },
		new string[] { "short", "bal", "long" },
		new string[] { "stand", "bal", "slide" },
		new string[] { "safe", "bal", "risk" },
		new string[] { "stay", "bal", "run" }
	};

	public int pos;
	public int agr;
	public int pat;
	public int tck;
	public int mnd;
	public int otb;

	public BasePlaystyle()
	{
	}

	/// <summary>
	/// Copies each listed field through the indexer, so the new instance does not depend on the
	/// source; a null source throws on the first read.
	/// </summary>
	public BasePlaystyle(BasePlaystyle clone)
	{
		foreach (string key in PlaystyleString)
		{
			this[key] = clone[key];
		}
	}

	/// <summary>
	/// An unknown key reads as 0 and writing to it changes nothing, so a misspelt key fails
	/// silently.
	/// </summary>
	public int this[string key]
	{
		get
		{
			switch (key)
			{
				case "pos": return pos;
				case "agr": return agr;
				case "pat": return pat;
				case "tck": return tck;
				case "mnd": return mnd;
				case "otb": return otb;
			}
			return 0;
		}
		set
		{
			switch (key)
			{
				case "pos": pos = value; break;
				case "agr": agr = value; break;
				case "pat": pat = value; break;
				case "tck": tck = value; break;
				case "mnd": mnd = value; break;
				case "otb": otb = value; break;
			}
		}
	}

	/// <summary>
	/// Builds a new instance and leaves both operands unchanged; for example pos -1 plus pos 3
	/// gives pos 2, which getCurrentPlaystyleIndex maps to the last option.
	/// </summary>
	public static BasePlaystyle operator +(BasePlaystyle a, BasePlaystyle b)
	{
		BasePlaystyle result = new BasePlaystyle(a);
		foreach (string key in PlaystyleString)
		{
			result[key] += b[key];
		}
		return result;
	}

	// a negative sum picks the first option, zero the middle (default) one, a positive sum the last
	public int[] getCurrentPlaystyleIndex()
	{
		int[] indexes = new int[PlaystyleString.Length];
		for (int i = 0; i < PlaystyleString.Length; i++)
		{
			int value = this[PlaystyleString[i]];
			indexes[i] = (value < 0) ? 0 : (value > 0 ? 2 : 1);
		}
		return indexes;
	}

	public string[] getCurrentPlaystyleName()
	{
		int[] indexes = getCurrentPlaystyleIndex();
		string[] names = new string[PlaystyleString.Length];
		for (int i = 0; i < PlaystyleString.Length; i++)
		{
			// The axis key and the option string picked by the index fill the
			// ConstLocalization.PLAYSTYLE_NAME pattern, and that key is then localized; for
			// example agr with index 2 uses agr and hard.
			names[i] = Localization.Get(string.Format(ConstLocalization.PLAYSTYLE_NAME, PlaystyleString[i], PlaystyleOption[i][indexes[i]]));
		}
		return names;
	}
}
