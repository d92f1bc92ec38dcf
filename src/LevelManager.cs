using System.Collections.Generic;

/// <summary>
/// The player's record of each level by number; level 1 is unlocked on a new game.
/// </summary>
public class LevelManager
{
	public class Level
	{
		public bool unlocked;
		public int stars;
		// -1 until the level has been played.
		public int deaths = -1;
		public bool showedPath;
	}

	public Dictionary<int, Level> levels = new Dictionary<int, Level>();

	public Level GetLevel(int nr)
	{
		if (!levels.ContainsKey(nr))
			levels[nr] = new Level { unlocked = nr == 1 };
		return levels[nr];
	}
}
