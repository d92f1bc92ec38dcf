/// <summary>
/// The keys that scripts post and listen to through the NotificationManager.
/// </summary>
public static class NotificationsKeyProvider
{
	/// <summary>
	/// Each value equals its name, so a Game "post" command can post any key by typing it.
	/// GAME_LOADED is posted by SaveManager.AutoLoad after it reads the records.
	/// </summary>
	public const string GAME_LOADED = "GAME_LOADED";
	/// <summary>
	/// Posted by every SceneManager.LoadScene call, after RETURN_MENU when the player returns to
	/// the menu.
	/// </summary>
	public const string LEVEL_START = "LEVEL_START";
	/// <summary>
	/// Posted by FlyLogic.Kill just before the level reloads.
	/// </summary>
	public const string LEVEL_END = "LEVEL_END";
	public const string RETURN_MENU = "RETURN_MENU";
	public const string SHOW_RESULT = "SHOW_RESULT";
	public const string RESTART_STATS = "RESTART_STATS";
	public const string PAUSE_GAME = "PAUSE_GAME";
	public const string RESUME_GAME = "RESUME_GAME";
	public const string RETURN_APPLICATION = "RETURN_APPLICATION";
	/// <summary>
	/// InputManager posts TOUCH_SCREEN, TOUCH_UP and MANY_FINGERS.
	/// </summary>
	public const string TOUCH_SCREEN = "TOUCH_SCREEN";
	public const string TOUCH_UP = "TOUCH_UP";
	public const string MANY_FINGERS = "MANY_FINGERS";
	public const string KASZTAN_TOUCH_STATE = "KASZTAN_TOUCH_STATE";
	public const string KASZTAN_CLOSE_TOUCH_STATE = "KASZTAN_CLOSE_TOUCH_STATE";
	public const string ZOOM_CHANGE = "ZOOM_CHANGE";
	public const string PATH_DRAW_START = "PATH_DRAW_START";
	public const string PATH_DRAW_UPDATE = "PATH_DRAW_UPDATE";
	public const string PATH_DRAW_COMPLETE = "PATH_DRAW_COMPLETE";
	public const string CENTER_ANIMATION_START = "CENTER_ANIMATION_START";
	public const string CENTER_ANIMATION_COMPLETE = "CENTER_ANIMATION_COMPLETE";
	public const string DISABLE_SOUND = "DISABLE_SOUND";
	public const string ENABLE_SOUND = "ENABLE_SOUND";
}
