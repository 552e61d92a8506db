using UnityEngine;

// Watches the local player's training boost and calls onExpire once when its expiry time passes.
public class TrainingTimer : MonoBehaviour
{
	public EventDelegate.Callback onExpire;

	// expiry time being watched, 0 when no training is running
	private int expireTime;

	void OnEnable()
	{
		expireTime = 0;
		watchTraining(UtilTime.GetCurrentTimestamp());
	}

	void Update()
	{
		int currTime = UtilTime.GetCurrentTimestamp();
		if (expireTime > 0 && expireTime < currTime)
		{
			expireTime = 0;
			if (onExpire != null)
			{
				onExpire();
			}
		}
		watchTraining(currTime);
	}

	private void watchTraining(int currTime)
	{
		BaseUser.UserTraining training = UserSelf.GetInstance().training;
		if (training != null && training.trainExpire >= currTime)
		{
			expireTime = training.trainExpire;
		}
	}
}
