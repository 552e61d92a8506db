/// <summary>
/// Keeps one lazily created shared instance, whose mainRandomizer stays null until initialize
/// passes a seed and count.
/// </summary>
public class UtilRandomizer
{
	private static UtilRandomizer Instance;

	public FSRandom mainRandomizer;

    public UtilRandomizer()
	{

	}

	public static UtilRandomizer GetInstance()
	{
		if (Instance == null)
			Instance = new UtilRandomizer();
		return Instance;
	}

	public static void Destroy()
	{
		// After this, GetInstance builds a fresh instance, so initialize must run again before
		// mainRandomizer is used.
		Instance = null;
	}

	public static FSRandom GetNewFSRandomInstance(int seed, int count = 0)
	{
		return new FSRandom(seed, count);
	}

    public void initialize(int seed, int count)
    {
        mainRandomizer = GetNewFSRandomInstance(seed, count);
    }
}
