// Shared state for the lottery actions of the local player: the lottery tables and the user, read when
// the instance is built. Destroy clears it so the next GetInstance reads them again (done at relogin).
public class LotteryAction
{
	static LotteryAction Instance;

	SystemLottery systemLottery;
	UserSelf user;

	public LotteryAction()
	{
		systemLottery = SystemLottery.GetInstance();
		user = UserSelf.GetInstance();
	}

	public static LotteryAction GetInstance()
	{
		if (Instance == null)
			Instance = new LotteryAction();
		return Instance;
	}

	public static void Destroy()
	{
		Instance = null;
	}
}
