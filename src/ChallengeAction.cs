// Shared state for the challenge actions of the local player: the challenge section of the system
// config and the user, read when the instance is built. Destroy clears it so the next GetInstance
// reads them again (done at relogin).
public class ChallengeAction
{
	static ChallengeAction Instance;

	BaseSystemConfig.ActivityChallenge confChallenge;
	UserSelf user;

	public ChallengeAction()
	{
		confChallenge = SystemConfig.GetInstance().config.confActivity.challenge;
		user = UserSelf.GetInstance();
	}

	public static ChallengeAction GetInstance()
	{
		if (Instance == null)
			Instance = new ChallengeAction();
		return Instance;
	}

	public static void Destroy()
	{
		Instance = null;
	}
}
