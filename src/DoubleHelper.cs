/*
 * Double-precision versions of the lerp and move-towards helpers.
 */
using System;
using UnityEngine;

public static class DoubleHelper {
	public static double Lerp (double a, double b, float t) {
		// t is clamped, so the result never passes a or b.
		t = Mathf.Clamp01 (t);
		return ((b - a) * t) + a;
	}

	public static double MoveTowards (double current, double target, double maxDelta) {
		var absDelta = Math.Abs (current - target);
		// The step is capped at maxDelta, so the target is never overshot. For example, 10 toward
		// 3 with a delta of 4 gives 6.
		absDelta = Math.Min (absDelta, maxDelta);
		if (target > current)
			return current + absDelta;
		else
			return current - absDelta;
	}
}
