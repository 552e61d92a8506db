// Singleton of the training actions of the local player; the game's code only clears it (at relogin).
public class TrainingAction
{
	public static void Destroy()
	{
	}
}
