using UnityEngine;

/// <summary>
/// A chain of cubic bezier segments: points 0 to 3 make the first, 3 to 6 the next, and so on.
/// </summary>
[System.Serializable]
public class BezierComplex
{
	public Vector3[] points;

	/// <summary>
	/// The point at t from 0 (the first point) to 1 (the last), each segment taking an equal share.
	/// </summary>
	public Vector3 GetPointAtTime(float t)
	{
		int segments = (points.Length - 1) / 3;
		float along = Mathf.Clamp01(t) * segments;
		int i = Mathf.Min(Mathf.FloorToInt(along), segments - 1);
		float u = along - i;
		float v = 1 - u;
		return points[3 * i] * (v * v * v) + points[3 * i + 1] * (3 * v * v * u) + points[3 * i + 2] * (3 * v * u * u) + points[3 * i + 3] * (u * u * u);
	}
}
