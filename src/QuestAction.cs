// Singleton of the quest actions of the local player; the game's code only clears it (at relogin).
public class QuestAction
{
	public static void Destroy()
	{
	}
}
