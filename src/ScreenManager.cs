/*
 * Builds a list of the screen's supported resolutions with repeated width/height pairs removed,
 * then restores the saved width, height and fullscreen choice from PlayerPrefs. Loading,
 * ChangeResolution, SetFullscreen and scene loads all go through SelectResolution, which clamps
 * the index, applies the resolution with Screen.SetResolution and saves it. Start must fill the
 * list before any selection, because selection indexes into it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ScreenManager : MonoBehaviour 
{
	/// <summary>
	/// Equality looks only at width and height, so modes that differ in refresh rate count as the
	/// same resolution.
	/// </summary>
	public struct SimpleResolution
	{
		public int width;
		public int height;
		
		public SimpleResolution(int aWidth, int aHeight)
		{
			width = aWidth;
			height = aHeight;
		}

		public SimpleResolution(Resolution resolution)
		{
			width = resolution.width;
			height = resolution.height;
		}

		public bool Equals(Resolution resolution)
		{
			return width == resolution.width && height == resolution.height;
		}

		public bool Equals(int aWidth, int aHeight)
		{
			return width == aWidth && height == aHeight;
		}

		public override string ToString()
		{
			return width + " x " + height;
		}

		
	}

    private const string WIDTH_KEY = "resolution_width";
    private const string HEIGHT_KEY = "resolution_height";
    private const string FULLSCREEN_KEY = "resolution_fullscreen";
    
    [HideInInspector]
    public List<SimpleResolution> availableResolutions;

    private int resolutionIndex;

    private bool fullscreen;

    // Use this for initialization
	void Start () 
    {
        // Filter resolutions by removing duplicate width and height pairs
        availableResolutions = new List<SimpleResolution>();

        // For example, 1920 x 1080 listed at 60 Hz and at 144 Hz becomes one entry. The first
        // occurrence keeps its place in the order.
        for (int i = 0; i < Screen.resolutions.Length; i++)
        {
            Resolution resolution = Screen.resolutions[i];      
            bool exists = false;

            for (int j = 0; j < availableResolutions.Count; j++)
            {
                if (availableResolutions[j].Equals(resolution))
                {
                    exists = true;
                    break;
                }
            }

            if (!exists)
            {
                availableResolutions.Add(new SimpleResolution(resolution));
            }
        }

        DebugLogger.Log("ScreenManager.Start(), num available resolutions: " + availableResolutions.Count);

        LoadResolution();
	}

    private void LoadResolution()
    {
        fullscreen = true;

        // If no saved pair matches, the last entry is used.
        int index = availableResolutions.Count - 1;
        
        // All three keys must be present. If any is missing, the saved values are ignored and
        // fullscreen stays true.
        if (PlayerPrefs.HasKey(WIDTH_KEY) && PlayerPrefs.HasKey(HEIGHT_KEY) && PlayerPrefs.HasKey(FULLSCREEN_KEY))
        {
            fullscreen = PlayerPrefs.GetInt(FULLSCREEN_KEY, 1) == 1;
            int width = PlayerPrefs.GetInt(WIDTH_KEY, 0);
            int height = PlayerPrefs.GetInt(HEIGHT_KEY, 0);

            // A zero width or height means nothing was stored. A saved pair that is no longer in
            // the list also leaves the default index.
            if (width != 0 && height != 0)
            {
                for (int i = 0; i < availableResolutions.Count; i++)
                {
                    if (availableResolutions[i].Equals(width, height))
                    {
                        index = i;
                        break;
                    }
                }
            }
        }

        SelectResolution(index);
    }

    private void SaveResolution()
    {
        PlayerPrefs.SetInt(FULLSCREEN_KEY, fullscreen ? 1 : 0);
        PlayerPrefs.SetInt(WIDTH_KEY, availableResolutions[resolutionIndex].width);
        PlayerPrefs.SetInt(HEIGHT_KEY, availableResolutions[resolutionIndex].height);
        PlayerPrefs.Save();
    }

    // Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Applies the new mode to the current resolution.
    /// </summary>
    private void SetFullscreen(bool aFullscreen)
    {
        fullscreen = aFullscreen;
        SelectResolution(resolutionIndex);
    }

    /// <summary>
    /// Applies the current selection again after each scene load.
    /// </summary>
    public void OnLevelWasLoaded(int level)
    {
        DebugLogger.Log("ScreenManager.OnLevelWasLoaded()");
        SelectResolution(resolutionIndex);
    }

    private void SelectResolution(int index)
    {
        // Keeps the index inside the list. For example, 7 with five entries becomes 4, and -2
        // becomes 0.
        resolutionIndex = Mathf.Clamp(index, 0, availableResolutions.Count - 1);
        SimpleResolution resolution = availableResolutions[resolutionIndex];
        DebugLogger.Log("SelectResolution(), index: " + resolutionIndex + ", width: " + resolution.width + ", height: " + resolution.height);
        Screen.SetResolution(resolution.width, resolution.height, fullscreen);
        // Saves after every selection, including the one made during loading, so the stored values
        // match the last applied resolution.
        SaveResolution();
    }

    public void ChangeResolution(int aResolutionIndex, bool aFullscreen)
    {
        fullscreen = aFullscreen;
        SelectResolution(aResolutionIndex);
    }

    public int ResolutionIndex 
    {
        get
        {
            return resolutionIndex;
        }

    }

    public bool Fullscreen 
    {
        get
        {
            return fullscreen;
        }
    }
}
