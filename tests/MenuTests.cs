/*
 * Checks the level map menu: swiping between panels, pinch zoom and the record details each zoom
 * shows, scroll locking with two fingers, paths drawn along Bezier curves, camera follow,
 * selection and tilt. Saved progress is given as prefs lines. By these assertions, the second
 * field is the star count, the third the death count, and the fourth marks a path as already
 * shown. Perfect gives Level1 three stars and no deaths; TwoStars gives Level2 two stars and five
 * deaths.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	const string Perfect = "Level1=1,3,0,1", TwoStars = "Level2=1,2,5,1";

	static float SwipeX
	{
		get { return Find<RectTransform>("SwipeMenu").anchoredPosition.x; }
	}

	[Fact]
	public void SwipeMovesOnePanelAndLocksTheButtonsWhileDragging()
	{
		NewGame();

		// A 600-pixel drag left disables the level buttons until the finger lifts. The menu then
		// settles one panel over at x 852 and the second indicator lights.
		Run("touch 1500 540", "touch 900 540");
		Assert.False(Find<Button>("LevelButton1").interactable);
		Run("release", "wait 1");
		Assert.True(Find<Button>("LevelButton1").interactable);
		Assert.Equal(852, SwipeX);
		Assert.True(Find("raczkaA2").activeSelf);
		Assert.False(Find("raczka2").activeSelf);

		// A drag back right moves the menu by another 852, to 1704, and a further 400-pixel drag
		// right leaves it there.
		Run("touch 900 540", "touch 1500 540", "release", "wait 1");
		Assert.Equal(1704, SwipeX);
		Run("touch 900 540", "touch 1300 540", "release", "wait 1");
		Assert.Equal(1704, SwipeX);
		Assert.True(Find("raczkaA1").activeSelf);
	}

	[Fact]
	public void ReturningFromLevelFourteenOpensTheSecondPanel()
	{
		NewGame();

		Run("scene Level14", "scene Menu return", "wait 1");

		Assert.Equal(852, SwipeX);
	}

	[Fact]
	public void SpreadingFingersZoomsInAndShowsTheRecordsDetails()
	{
		NewGame(Perfect, TwoStars);

		// Fingers 300 pixels apart spread to 900 apart zoom the camera to z -10 and enlarge
		// Content. At that depth the buttons show stars and the master badge, Level2 shows its
		// five deaths, and the locked Level3 hides its name.
		Run("touch 800 540 1100 540", "touch 500 540 1400 540");
		Assert.Equal(-10, Camera.main.transform.position.z, 3);
		Assert.Equal(new Vector2(1500, 900), Find<RectTransform>("Content").sizeDelta);
		Assert.True(Child("LevelButton1", "level_master").activeSelf);
		Assert.False(Child("LevelButton1", "DeathCountText").activeSelf);
		Assert.True(Child("LevelButton2", "Star2").activeSelf);
		Assert.False(Child("LevelButton2", "Star3").activeSelf);
		Assert.Equal("5", Child("LevelButton2", "DeathCountText").GetComponent<Text>().text);
		Assert.False(Child("LevelButton3", "LevelName").activeSelf);

		// Pinching to 100 pixels apart zooms out to z -20, where the badge hides and the level
		// number shows.
		Run("touch 900 540 1000 540");
		Assert.Equal(-20, Camera.main.transform.position.z);
		Assert.False(Child("LevelButton1", "level_master").activeSelf);
		Assert.True(Child("LevelButton2", "numer").activeSelf);
	}

	[Fact]
	public void ASecondFingerLocksScrollingUntilTheLastFingerLifts()
	{
		NewGame();
		var scroll = Find<ScrollRect>("MapScrollContainer");

		// Horizontal scrolling stays off while one of two fingers remains and returns only after
		// release; vertical scrolling stays off throughout.
		Run("touch 800 540 1100 540");
		Assert.False(scroll.horizontal);
		Run("touch 800 540");
		Assert.False(scroll.horizontal);
		Run("release");
		Assert.True(scroll.horizontal);
		Assert.False(scroll.vertical);
	}

	[Fact]
	public void LevelButtonsShowTheirRecordAndPathsAreDrawnOnTheirCurve()
	{
		NewGame(Perfect, TwoStars);

		// Island1 is white and later islands are black, while Level3 shows its lock and its button
		// is disabled.
		Assert.Equal(Color.white, Find<Ferr2DT_PathTerrain>("Island1").vertexColor);
		Assert.Equal(Color.black, Find<Ferr2DT_PathTerrain>("Island2").vertexColor);
		Assert.Equal(Color.black, Find<Ferr2DT_PathTerrain>("Island3").vertexColor);
		Assert.True(Child("LevelButton3", "Lock").activeSelf);
		Assert.False(Find<Button>("LevelButton3").enabled);
		Assert.Equal(112, Placed(2));
		// The second particle of the Level2 path sits at time 1/450 along its curve, compared in x
		// and y only.
		BezierComplex curve = Find("MapPath2").GetComponentInChildren<PolyBezier>().bez;
		Particle[] dots = Find("MapPath2").GetComponentInChildren<ParticleEmitter>().particles;
		Vector3 expected = curve.GetPointAtTime(1f / 450);
		Assert.Equal(new Vector2(expected.x, expected.y), (Vector2)dots[1].position);

		// HidePath on LevelButton2 removes every placed dot of that path.
		Run("click LevelButton2 HidePath");
		Assert.Equal(0, Placed(2));
	}

	[Fact]
	public void ANewPathIsDrawnGroupByGroupAndRecordedOnItsLevel()
	{
		NewGame(Perfect, TwoStars, "Level3=1,0,-1,0");
		int updates = 0, completes = 0;
		GameManager.NotificationManager.AddListener(NotificationsKeyProvider.PATH_DRAW_UPDATE, s => updates++);
		GameManager.NotificationManager.AddListener(NotificationsKeyProvider.PATH_DRAW_COMPLETE, s => completes++);

		// Level3 saved with flag 0 starts at 4 dots and is marked shown at once. Within a second
		// it reaches 40, and later 36 update notifications and a single completion have been
		// posted.
		Assert.Equal(4, Placed(3));
		Assert.True(GameManager.LevelManager.GetLevel(3).showedPath);
		Run("wait 1");
		Assert.Equal(40, Placed(3));
		Run("wait 4");
		Assert.Equal(36, updates);
		Assert.Equal(1, completes);
	}

	[Fact]
	public void TheMapFollowsThePathUntilTouched()
	{
		NewGame();
		var parallax = Object.FindObjectOfType<AccelerometerParallax>();
		var content = Find<RectTransform>("Content");
		// With maxZ at -10, following the path brings the camera to z -12 and moves Content right,
		// and parallax stays off while following.
		Camera.main.GetComponent<MapController>().maxZ = -10;

		Assert.False(parallax.enabled);
		Run("wait 1");
		Vector2 followed = content.anchoredPosition;
		Assert.True(followed.x > 0.5f);
		Assert.Equal(-12, Camera.main.transform.position.z, 3);
		// A tap ends the follow: parallax turns on and Content stays where the follow left it.
		Run("touch 960 540", "release", "wait 2");
		Assert.True(parallax.enabled);
		Assert.Equal(followed, content.anchoredPosition);
	}

	[Fact]
	public void SelectingALevelButtonCentresTheMapOnIt()
	{
		NewGame(Perfect, TwoStars);

		// Parallax is off while the map moves to the selected button. After 6 seconds it is back
		// on, with the button near x 1 and the camera at z -4.
		Run("click LevelButton3 OnSelected");
		Assert.False(Object.FindObjectOfType<AccelerometerParallax>().enabled);
		Run("wait 6");

		Assert.True(Find("LevelButton3").transform.position.x < 1.01f);
		Assert.Equal(-4, Camera.main.transform.position.z, 3);
		Assert.True(Object.FindObjectOfType<AccelerometerParallax>().enabled);

		// With maxZ at -10, selecting LevelButton1 puts the camera at z -12 at once, with no wait.
		Camera.main.GetComponent<MapController>().maxZ = -10;
		Run("click LevelButton1 OnSelected");
		Assert.Equal(-12, Camera.main.transform.position.z, 3);
	}

	[Fact]
	public void TiltEasesTheCameraAndKeepsItsDepth()
	{
		NewGame(Perfect, TwoStars);

		// A tilt of 1 and 0.5 moves the camera to x 1 and y 0.5 within two seconds, while z stays
		// at -20.
		Run("tilt 1 0.5", "wait 2");

		Vector3 camera = Camera.main.transform.position;
		Assert.Equal(1, camera.x, 2);
		Assert.Equal(0.5, camera.y, 2);
		Assert.Equal(-20, camera.z);
	}

	[Fact]
	public void KillOldPsTakesTheOldSystemsBudgetAndRemovesIt()
	{
		NewGame();
		var path = Find<MapPathRenderer>("MapPath1");
		var old = new GameObject("OldPs");
		old.transform.parent = path.transform;
		old.AddComponent<ParticleSystem>().maxParticles = 77;

		// The child system's maxParticles of 77 becomes the path's particle count, and the child
		// is destroyed. Unity's overloaded == makes a destroyed object equal null.
		path.KillOldParticles();

		Assert.Equal(77, path.particlesCount);
		Assert.True(old == null);
	}
}
