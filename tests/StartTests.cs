/*
 * Checks booting into the menu, how saved progress unlocks levels and draws paths, and that the
 * GameManager survives scene changes while the menu objects and their listeners do not.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void NewGameOpensTheMenuWithLevelOneUnlockedAndItsPathDrawnGroupByGroup()
	{
		NewGame();

		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.False(Child("LevelButton1", "Lock").activeSelf);
		Assert.True(Child("LevelButton2", "Lock").activeSelf);
		Assert.True(Child("LevelButton3", "Lock").activeSelf);
		Assert.Equal(1920, Screen.width);
		Assert.True(Music.isPlaying);
		// A fresh path starts with 4 dots and reaches 112 within four seconds, while the Level2
		// path gets none.
		Assert.Equal(4, Placed(1));
		Run("wait 4");
		Assert.Equal(112, Placed(1));
		Assert.Equal(0, Placed(2));
	}

	[Fact]
	public void SavedProgressIsReadBackOntoTheMap()
	{
		// The path flag on Level1 draws its path at once, Level2 unlocks, and Level3 stays locked.
		NewGame("Level1=1,3,0,1", "Level2=1,2,5,0");

		Assert.Equal(5, GameManager.LevelManager.GetLevel(2).deaths);
		Assert.False(Child("LevelButton2", "Lock").activeSelf);
		Assert.True(Child("LevelButton3", "Lock").activeSelf);
		Assert.Equal(112, Placed(1));
	}

	[Fact]
	public void TheGameManagerOutlivesScenesWhoseObjectsAndListenersGo()
	{
		NewGame();
		GameManager manager = GameManager.Instance;
		MenuLogic menu = Object.FindObjectOfType<MenuLogic>();

		Run("scene Level1", "show");
		// Relies on Unity's overloaded == and bool conversion: the manager is the same live
		// object, and the menu has been destroyed.
		Assert.True(manager == GameManager.Instance && manager);
		Assert.True(menu == null);
		// The menu's level buttons listened to ZOOM_CHANGE; called now, they would fail on no sender.
		Run("post ZOOM_CHANGE");

		Run("scene Menu return", "show");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.NotNull(Object.FindObjectOfType<MenuLogic>());
	}
}
