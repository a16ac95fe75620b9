// Stand-in for UnityEngine.Mathf: Unity's float maths helpers, computed with System.Math.
using System;

namespace UnityEngine;

public static class Mathf {
	public const float PI = 3.14159274f;
	public const float Deg2Rad = PI / 180f;
	public const float Rad2Deg = 180f / PI;

	public static float Abs(float f) { return Math.Abs(f); }
	public static int FloorToInt(float f) { return (int)Math.Floor(f); }
	public static float Sin(float f) { return (float)Math.Sin(f); }
	public static float Min(float a, float b) { return a < b ? a : b; }
	public static int Min(int a, int b) { return a < b ? a : b; }
	public static int Max(int a, int b) { return a > b ? a : b; }

	public static float Clamp01(float value) {
		if (value < 0f) return 0f;
		if (value > 1f) return 1f;
		return value;
	}

	// Unity's Lerp clamps t to 0..1.
	public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
}
