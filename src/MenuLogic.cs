using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets up the menu map: each level button gets its record, a path never shown is drawn with
/// animation, map zoom is turned on and a touch stops the map from following the path.
/// </summary>
public class MenuLogic : MonoBehaviour
{
	LevelButtonLogic[] levelButtons;

	void Start()
	{
		levelButtons = FindObjectsOfType<LevelButtonLogic>();
		foreach (LevelButtonLogic button in levelButtons)
		{
			LevelManager.Level level = GameManager.LevelManager.GetLevel(button.LevelNr);
			// setData draws a path shown before at once.
			button.setData(level.unlocked, level.stars, level.deaths, level.showedPath);
			if (level.unlocked && !level.showedPath)
				button.DrawPath();
		}
		FindObjectOfType<MapController>().ZoomEnabled = true;
		FindObjectOfType<ScrollCenter>().RegisterTouch();
	}

	public void EnableClickButtons()
	{
		SetClickButtons(true);
	}

	public void DisableClickButtons()
	{
		SetClickButtons(false);
	}

	void SetClickButtons(bool interactable)
	{
		foreach (LevelButtonLogic button in levelButtons)
			button.GetComponent<Button>().interactable = interactable;
	}
}
