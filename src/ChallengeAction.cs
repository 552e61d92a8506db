// Singleton of the challenge actions of the local player; the game's code only clears it (at relogin).
public class ChallengeAction
{
	public static void Destroy()
	{
	}
}
