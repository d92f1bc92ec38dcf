/*
 * Drives one button on a level-select map. Awake caches child objects by name, hides the detail
 * widgets and subscribes to zoom-change notifications. setData stores the level's progress, sets
 * the lock icon and recolours the parent terrain. ZoomChange then switches between a number-only
 * view and a detail view around zoomToPresentDetails. DrawPath and HidePath look up the path
 * object named after the level number and turn it on or off.
 */
using UnityEngine;
using UnityEngine.UI; 

public class LevelButtonLogic : MonoBehaviour
{

	[HideInInspector]
	public MapPathRenderer pathRenderer;
    GameObject star1, star2, star3;
    Text DeathCount;
    GameObject perfectObjects; 

	GameObject lockImg;
	GameObject numer;
	GameObject levelName;
	Button _button;

	public int LevelNr
	{
		get {
			// The level number is parsed from the "numer" label's text, so that label must hold an
			// integer or Convert.ToInt32 throws.
			return System.Convert.ToInt32(numer.GetComponent<Text>().text);
		}
	}

	bool initialised = false;
	bool _unlocked;

	bool detailsEnabled;

	Ferr2DT_PathTerrain ferr;

    void Awake()
    {
		_button = GetComponent<Button>();

        numer = transform.FindChild("numer").gameObject;
        star1 = transform.FindChild("Star1").gameObject;
        star2 = transform.FindChild("Star2").gameObject;
        star3 = transform.FindChild("Star3").gameObject;
		DeathCount = transform.FindChild("DeathCountText").GetComponent<Text>();
		perfectObjects = transform.FindChild("level_master").gameObject;

		//lock icon
		lockImg = transform.FindChild("Lock").gameObject;

		levelName = transform.FindChild("LevelName").gameObject;

		ferr = this.transform.parent.GetComponent<Ferr2DT_PathTerrain>();

		DisableDetails();

		GameManager.NotificationManager.AddListener(NotificationsKeyProvider.ZOOM_CHANGE, ZoomChange);

		scrollCenterer = FindObjectOfType<ScrollCenter>();
	}

	private void ZoomChange(Component sender)
	{
		var zoom = ((MapController)sender).Zoom;

		// With the default threshold of 0.5, a zoom of 0.6 shows details and 0.4 hides them; the
		// early returns skip work when the state has not changed.
		if(zoom >= zoomToPresentDetails)
		{
			if(detailsEnabled)return;
			EnableDetails();
		}
		else
		{
			if(detailsEnabled == false)return;
			DisableDetails();
		}

	}

	/// <summary>
	/// -1 marks data not yet supplied by setData; EnableDetails treats negative deaths as unknown
	/// and hides both the death count and the perfect marker.
	/// </summary>
	int _numStars = -1;
	int _numDeaths = -1;
	bool _showedPath;

	public float zoomToPresentDetails = 0.5f;

	public void setData(bool unlocked, int numStars, int numDeaths, bool showedPath)
	{
		_unlocked = unlocked;
		_numStars = numStars;
		_numDeaths = numDeaths;
		_showedPath = showedPath;

		if(_button)_button.enabled = unlocked;

		if (unlocked)
		{
			lockImg.SetActive(false);

			// The terrain is blackened and rebuilt unless the level is perfect, meaning 3 stars
			// and 0 deaths.
			if(numStars < 3 || numDeaths != 0)
			{
				ferr.vertexColor = Color.black;
				ferr.Build(false);
			}

			if(showedPath)DrawPath();

		} else {
			lockImg.SetActive(true);
			numer.SetActive(true);

			ferr.vertexColor = Color.black;
			ferr.Build(false);
		}

	}

	private void EnableDetails()
	{
		detailsEnabled = true;

		// The flag is set even for locked buttons so ZoomChange does not call this again; locked
		// buttons keep the number and lock visible.
		if(_unlocked == false)return;

		numer.SetActive(false);
		levelName.SetActive(true);

		star1.SetActive(_numStars >= 1);
		star2.SetActive(_numStars >= 2);
		star3.SetActive(_numStars >= 3);
		
		if (_numDeaths < 0)
		{	
			DeathCount.gameObject.SetActive(false);
			perfectObjects.SetActive(false);
		}
		else
		if (_numStars >= 3 && _numDeaths == 0)
		{	
			DeathCount.gameObject.SetActive(false);
			perfectObjects.SetActive(true);	
		}
		else
		{
			DeathCount.gameObject.SetActive(true);
			DeathCount.text = "" + (_numDeaths);
			perfectObjects.SetActive(false);
		}

	}

	private void DisableDetails()
	{
		detailsEnabled = false;

		star1.SetActive(false);
		star2.SetActive(false);
		star3.SetActive(false);
		DeathCount.gameObject.SetActive(false);
		perfectObjects.SetActive(false);

		numer.SetActive(true);
		levelName.SetActive(false);
	}

	ScrollCenter scrollCenterer;
	bool _drawPath;

	public void DrawPath()
	{
		if(_unlocked == false)return;
		// _drawPath stops a second enable until HidePath clears it.
		if(_drawPath)return; 

		// The path object sits two levels up, named e.g. "MapPath7" for level 7.
		var pathTransform = transform.parent.parent.FindChild("MapPath" + LevelNr);
		if(pathTransform == null)return;
		pathRenderer = pathTransform.GetComponent<MapPathRenderer>();

		// On the first reveal the flag is recorded without saving and EnablePath gets true;
		// afterwards _showedPath is true, so later calls pass false.
		if(_showedPath == false) SetDraw(false);
		pathRenderer.EnablePath(!_showedPath);
		_showedPath = true;

		_drawPath = true;
		
	}

	public void HidePath()
	{
		_drawPath = false;

		var pathTransform = transform.parent.parent.FindChild("MapPath" + LevelNr);
		if(pathTransform == null)return;
		pathRenderer = pathTransform.GetComponent<MapPathRenderer>();
		if(pathRenderer != null) pathRenderer.DisablePath();

	}

	public void SetDraw(bool withSave)
	{
		// The flag is written to the level manager's record; saving happens only when withSave is
		// true.
		GameManager.LevelManager.GetLevel(LevelNr).showedPath = true;
		if(withSave)GameManager.SaveManager.AutoSave();
	}
    
    public void OnSelected()
    {
        scrollCenterer.CenterOnItem(GetComponent<RectTransform>(), 0.2f);
    }

}
