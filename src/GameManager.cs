/*
 * Sets the static Instance and manager fields in Awake, where the object is also marked to outlive
 * scene loads. Four managers are created anew, and three are fetched from components on the same
 * object. Pause and resume reach other scripts only as notifications.
 */
using UnityEngine;

/// <summary>
/// Kept across every scene load; gives the scripts their managers through its static fields.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static GameManager Instance;
	public static NotificationManager NotificationManager;
	public static InputManager InputManager;
	public static SceneManager SceneManager;
	public static SaveManager SaveManager;
	public static LevelManager LevelManager;
	public static AudioManager AudioManager;
	public static ScreenManager ScreenManager;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
		NotificationManager = new NotificationManager();
		SceneManager = new SceneManager();
		SaveManager = new SaveManager();
		LevelManager = new LevelManager();
		InputManager = GetComponent<InputManager>();
		AudioManager = GetComponent<AudioManager>();
		// GetComponent gives null for a manager that the object lacks.
		ScreenManager = GetComponent<ScreenManager>();
	}

	void OnApplicationPause(bool paused)
	{
		// Resuming posts RETURN_APPLICATION, not RESUME_GAME.
		NotificationManager.PostNotification(paused ? NotificationsKeyProvider.PAUSE_GAME : NotificationsKeyProvider.RETURN_APPLICATION, this);
	}
}
