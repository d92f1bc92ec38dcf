/*
 * Resolution picker panel that steps through the screen manager's list and shows the current
 * entry. OnSubmit applies it with the fullscreen toggle, and both submit and cancel hide the
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResolutionLogic : MonoBehaviour
{
	// Fields
	public Text resolutionText;
	public Toggle fullscreenToggle;
	private int resolutionIndex;

	public void OnEnable()
	{
		// Each time the panel opens it reloads the saved settings, discarding any unsubmitted
		// choice.
		fullscreenToggle.isOn = GameManager.ScreenManager.Fullscreen;
		SelectResolution(GameManager.ScreenManager.ResolutionIndex);
	}

	public void SelectNextResolution()
	{
		SelectResolution(resolutionIndex + 1);
	}

	public void SelectPreviousResolution()
	{
		SelectResolution(resolutionIndex - 1);
	}

	private void SelectResolution(int index)
	{
		// Clamps instead of wrapping; with 3 entries, index 5 becomes 2 and -1 becomes 0.
		resolutionIndex = Mathf.Clamp(index, 0, GameManager.ScreenManager.availableResolutions.Count - 1);
		resolutionText.text = GameManager.ScreenManager.availableResolutions[resolutionIndex].ToString();
	}

	public void OnSubmit()
	{
		GameManager.ScreenManager.ChangeResolution(resolutionIndex, fullscreenToggle.isOn);
		gameObject.SetActive(false);
	}

	public void OnCancel()
	{
		gameObject.SetActive(false);
	}
}
