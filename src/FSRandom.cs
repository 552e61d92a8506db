/*
 * Mersenne Twister whose lowercase next methods count each draw in randCount. The seed-and-count
 * constructor makes count draws first, so the generator continues from that point in its sequence.
 */
using UnityEngine;
using CenterSpace.Free;

public class FSRandom : MersenneTwister {
	public int randCount;

	public FSRandom() : base()
	{
		randCount = 0;
	}
	public FSRandom (int seed) : base(seed)
	{
		randCount = 0;
	}

	public FSRandom (int seed, int count) : base(seed)
	{
		for (int i = 0; i < count; ++i) {
			Next();
		}

		randCount = count;
	}

	public int next()
	{
		randCount++;
		// Calling the base Next directly does not change randCount.
		return Next();
	}

	public int next(int maxVal)
	{
		randCount++;
		return Next(maxVal);
	}

	public virtual int next(int minVal, int maxVal)
	{
		randCount++;
		return Next(minVal, maxVal);
	}
}
