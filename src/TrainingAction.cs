// Shared state for the training actions of the local player: the training section of the system
// config and the user, read when the instance is built. Destroy clears it so the next GetInstance
// reads them again (done at relogin).
public class TrainingAction
{
	static TrainingAction Instance;

	BaseSystemConfig.ActivityTraining confTraining;
	UserSelf user;

	public TrainingAction()
	{
		confTraining = SystemConfig.GetInstance().config.confActivity.training;
		user = UserSelf.GetInstance();
	}

	public static TrainingAction GetInstance()
	{
		if (Instance == null)
			Instance = new TrainingAction();
		return Instance;
	}

	public static void Destroy()
	{
		Instance = null;
	}
}
