// Stand-in for UnityEngine.Random: one System.Random behind Unity's static random numbers.
using System;

namespace UnityEngine;

public static class Random {
	static int currentSeed = Environment.TickCount;
	static System.Random rng = new System.Random(currentSeed);

	// Setting the seed starts the sequence over from that seed.
	public static int seed {
		get { return currentSeed; }
		set { currentSeed = value; rng = new System.Random(value); }
	}

	// 0..1, both ends included.
	public static float value { get { return (float)(rng.Next() / (double)(int.MaxValue - 1)); } }

	// min..max, both ends included.
	public static float Range(float min, float max) {
		double t = rng.Next() / (double)(int.MaxValue - 1);
		return (float)(min + ((double)max - min) * t);
	}

	// min..max-1: the top is never returned; min when max <= min.
	public static int Range(int min, int max) {
		if (max <= min) return min;
		return rng.Next(min, max);
	}
}
