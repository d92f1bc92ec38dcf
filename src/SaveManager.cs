using UnityEngine;

/// <summary>
/// Keeps the levels' records in PlayerPrefs, a key a level: "Level1" = "unlocked,stars,deaths,showedPath",
/// with 1 or 0 for the two flags.
/// </summary>
public class SaveManager
{
	public void AutoLoad()
	{
		for (int nr = 1; PlayerPrefs.HasKey("Level" + nr); nr++)
		{
			string[] values = PlayerPrefs.GetString("Level" + nr).Split(',');
			LevelManager.Level level = GameManager.LevelManager.GetLevel(nr);
			level.unlocked = values[0] == "1";
			level.stars = int.Parse(values[1]);
			level.deaths = int.Parse(values[2]);
			level.showedPath = values[3] == "1";
		}
		GameManager.NotificationManager.PostNotification(NotificationsKeyProvider.GAME_LOADED, GameManager.Instance);
	}

	public void AutoSave()
	{
		foreach (var pair in GameManager.LevelManager.levels)
		{
			LevelManager.Level level = pair.Value;
			PlayerPrefs.SetString("Level" + pair.Key, (level.unlocked ? 1 : 0) + "," + level.stars + "," + level.deaths + "," + (level.showedPath ? 1 : 0));
		}
		PlayerPrefs.Save();
	}
}
