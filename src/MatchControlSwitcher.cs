// Tells the match screen whether it plays the introduction match (set when the coach-talk cutscene ends)
// instead of the match chosen with MatchController.SetUpMatch.
public class MatchControlSwitcher
{
	public static bool IsIntroMatch;

	public static void Reset()
	{
		IsIntroMatch = false;
	}
}
