using UnityEngine;

/// <summary>
/// Loads scenes by name and remembers the scene before, whether the player returns to the menu,
/// and the stars and kills of the current level.
/// </summary>
public class SceneManager
{
	public string currentSceneName = "";
	public string previousSceneName = "";
	public bool returnToMenu;
	public int starsCount;
	public int kills;

	public void LoadScene(string sceneName, bool returnToMenu)
	{
		previousSceneName = currentSceneName;
		currentSceneName = sceneName;
		this.returnToMenu = returnToMenu;
		// A restart after a death keeps the level's stars and kills.
		if (!IsRestart())
		{
			kills = 0;
			starsCount = 0;
		}
		Application.LoadLevel(sceneName);
		if (returnToMenu)
			GameManager.NotificationManager.PostNotification(NotificationsKeyProvider.RETURN_MENU, GameManager.Instance);
		GameManager.NotificationManager.PostNotification(NotificationsKeyProvider.LEVEL_START, GameManager.Instance);
	}

	public bool IsRestart()
	{
		return currentSceneName == previousSceneName;
	}
}
