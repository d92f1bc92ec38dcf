using UnityEngine;

/// <summary>
/// Holds the curve that a map path follows, in the path's local space.
/// </summary>
public class PolyBezier : MonoBehaviour
{
	public BezierComplex bez;
}
