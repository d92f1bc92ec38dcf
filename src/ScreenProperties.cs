/// <summary>
/// The part of the viewport, from 0 to 1 on each axis, where aiming may end.
/// </summary>
public static class ScreenProperties
{
	public static float GetMinX() { return 0f; }
	public static float GetMaxX() { return 1f; }
	public static float GetMinY() { return 0f; }
	public static float GetMaxY() { return 1f; }
}
