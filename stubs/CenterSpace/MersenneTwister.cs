// Stand-in for CenterSpace.Free's MersenneTwister: the MT19937 generator (Matsumoto and Nishimura), so that a seed and a
// draw count give the same sequence as the game's server.
using System;

namespace CenterSpace.Free {
	public class MersenneTwister : Random {
		const int N = 624;
		const int M = 397;
		readonly uint[] mt = new uint[N];
		int mti;

		public MersenneTwister() : this(Environment.TickCount) {}

		public MersenneTwister(int seed) {
			mt[0] = (uint)seed;
			for (mti = 1; mti < N; mti++) {
				mt[mti] = 1812433253u * (mt[mti - 1] ^ (mt[mti - 1] >> 30)) + (uint)mti;
			}
		}

		uint GenRandInt32() {
			if (mti >= N) {
				for (int k = 0; k < N; k++) {
					uint y = (mt[k] & 0x80000000u) | (mt[(k + 1) % N] & 0x7fffffffu);
					mt[k] = mt[(k + M) % N] ^ (y >> 1) ^ ((y & 1u) != 0 ? 0x9908b0dfu : 0u);
				}
				mti = 0;
			}
			uint x = mt[mti++];
			x ^= x >> 11;
			x ^= (x << 7) & 0x9d2c5680u;
			x ^= (x << 15) & 0xefc60000u;
			x ^= x >> 18;
			return x;
		}

		public override int Next() { return (int)(GenRandInt32() >> 1); }

		public override int Next(int maxValue) {
			if (maxValue < 0) { throw new ArgumentOutOfRangeException("maxValue"); }
			return (int)(NextDouble() * maxValue);
		}

		public override int Next(int minValue, int maxValue) {
			if (minValue > maxValue) { throw new ArgumentOutOfRangeException("minValue"); }
			return minValue + (int)(NextDouble() * ((long)maxValue - minValue));
		}

		public override double NextDouble() { return GenRandInt32() * (1.0 / 4294967296.0); }
	}
}
