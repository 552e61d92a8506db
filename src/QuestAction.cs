// Shared state for the quest actions of the local player: the quest tables and the user, read when
// the instance is built. Destroy clears it so the next GetInstance reads them again (done at relogin).
public class QuestAction
{
	static QuestAction Instance;

	SystemQuest systemQuest;
	UserSelf user;

	public QuestAction()
	{
		systemQuest = SystemQuest.GetInstance();
		user = UserSelf.GetInstance();
	}

	public static QuestAction GetInstance()
	{
		if (Instance == null)
			Instance = new QuestAction();
		return Instance;
	}

	public static void Destroy()
	{
		Instance = null;
	}
}
