// Singleton of the lottery actions of the local player; the game's code only clears it (at relogin).
public class LotteryAction
{
	public static void Destroy()
	{
	}
}
