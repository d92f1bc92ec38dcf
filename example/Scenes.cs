/*
 * Builds each scene in code when the host asks for it by name. Start makes the camera, the
 * persistent GameManager object with its manager components, and a VitaWaitFromSaved object. Menu
 * makes the zoomable, scrolling map with three islands, their level buttons and paths, the swipe
 * menu, the menu logic, a hidden resolution dialog and music. Any name beginning with Level builds
 * the same small level: the character and its aim, a touch pointer, a wall on the obstacle layer,
 * a hazard, a chain sound and music. Rect, Label and Blank are the helpers that make UI objects
 * and named empty assets.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes as the scene files would hold them. Art and clips are blank named placeholders.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Game.Boot names these layer numbers, and BuildStart and BuildLevel use them for masks and
	/// objects.
	/// </summary>
	public const int KasztanInputLayer = 8;
	public const int ObstacleLayer = 9;

	public static void Build(string name)
	{
		// "Level1", "Level2" and so on all build one layout; a name matching none of the cases
		// builds nothing.
		if (name == "Start")
			BuildStart();
		else if (name == "Menu")
			BuildMenu();
		else if (name.StartsWith("Level"))
			BuildLevel();
	}

	static void BuildStart()
	{
		MainCamera(new Vector3(0, 0, -10));
		var manager = new GameObject("GameManager");
		// The mask 1 << 9 = 512 holds only the obstacle layer, the one the level's wall is put on.
		manager.AddComponent<InputManager>().badLayer = 1 << ObstacleLayer;
		manager.AddComponent<AudioManager>();
		manager.AddComponent<ScreenManager>();
		manager.AddComponent<ReplayManager>();
		// Added last, so the InputManager, AudioManager and ScreenManager that GameManager's Awake
		// fetches with GetComponent are already there.
		manager.AddComponent<GameManager>();
		new GameObject("VitaWaitFromSaved").AddComponent<VitaWaitFromSaved>();
	}

	static void BuildMenu()
	{
		// The camera starts at z -20, which equals map.minZ below.
		Camera camera = MainCamera(new Vector3(0, 0, -20));
		var map = camera.gameObject.AddComponent<MapController>();
		map.minZ = -20;
		map.maxZ = 0;
		map.zoomSpeed = 1;
		map.camera = camera;
		camera.gameObject.AddComponent<AccelerometerParallax>();

		RectTransform container = Rect("MapScrollContainer", null, Vector2.zero);
		var scroll = container.gameObject.AddComponent<ScrollRect>();
		// Only horizontal scrolling is allowed.
		scroll.vertical = false;
		var center = container.gameObject.AddComponent<ScrollCenter>();
		center.mapController = map;
		container.gameObject.AddComponent<ScrollDisabler>();
		// The Mask and the Content are both children of the scroll container.
		center.MaskTransform = Rect("Mask", container, Vector2.zero);
		scroll.content = Rect("Content", container, Vector2.zero);
		var scaler = scroll.content.gameObject.AddComponent<ContainerScaler>();
		scaler.mapController = map;
		scaler.minSize = new Vector2(1000, 600);
		scaler.maxSize = new Vector2(2000, 1200);
		// The scaler and the map controller reference each other, so both links are set.
		map.ContScaler = scaler;

		RectTransform mapRoot = Rect("Map", scroll.content, Vector2.zero);
		for (int nr = 1; nr <= 3; nr++)
		{
			// With nr from 1 to 3, the islands sit at x -6, 0 and 6.
			var place = new Vector2(nr * 6 - 12, 0);
			RectTransform island = Rect("Island" + nr, mapRoot, place);
			island.gameObject.AddComponent<Ferr2DT_PathTerrain>();
			RectTransform button = Rect("LevelButton" + nr, island, Vector2.zero);
			button.gameObject.AddComponent<Button>();
			Label("numer", button, nr.ToString());
			for (int star = 1; star <= 3; star++)
				Rect("Star" + star, button, new Vector2(star - 2, 1));
			Label("DeathCountText", button, "");
			Rect("level_master", button, Vector2.zero);
			Rect("Lock", button, Vector2.zero);
			Label("LevelName", button, "Level " + nr);
			button.gameObject.AddComponent<LevelButtonLogic>();

			// Each path starts at the same place as its island.
			RectTransform path = Rect("MapPath" + nr, mapRoot, place);
			path.gameObject.AddComponent<MapPathRenderer>().particleMaterial = Blank<Material>("dot");
			// Four points make one cubic segment, from (0, 0) to (6, 0) in the path's local space.
			Rect("PolyBezier", path, Vector2.zero).gameObject.AddComponent<PolyBezier>().bez = new BezierComplex
			{
				points = new[] { new Vector3(0, 0, 0), new Vector3(2, 2, 0), new Vector3(4, -2, 0), new Vector3(6, 0, 0) }
			};
		}

		// Anchored at 2 x 852, so that the handle formula picks handle 1 on panel 1.
		RectTransform swipe = Rect("SwipeMenu", null, new Vector2(1704, 0));
		var swipeController = swipe.gameObject.AddComponent<SwipeController>();
		swipeController.speed = 10;
		swipeController.maszyna = Rect("maszyna", swipe, Vector2.zero);
		for (int i = 1; i <= 5; i++)
		{
			// Each of the five slots gets a raczka and a raczkaA child under maszyna.
			Rect("raczka" + i, swipeController.maszyna, Vector2.zero);
			Rect("raczkaA" + i, swipeController.maszyna, Vector2.zero);
		}

		new GameObject("MenuLogic").AddComponent<MenuLogic>();

		var dialog = new GameObject("ResolutionDialog", typeof(RectTransform));
		var resolution = dialog.AddComponent<ResolutionLogic>();
		// The Text and the Toggle sit on the dialog object itself.
		resolution.resolutionText = dialog.AddComponent<Text>();
		resolution.fullscreenToggle = dialog.AddComponent<Toggle>();
		// While inactive, Game.Show prints neither the dialog nor its children.
		dialog.SetActive(false);

		Music();
	}

	static void BuildLevel()
	{
		MainCamera(new Vector3(0, 0, -10));

		var kasztan = new GameObject("Kasztan");
		// Putting the character on the KasztanInput layer lets InputManager's OverlapPoint check
		// find its collider when requiresCheckLayer is on.
		kasztan.layer = KasztanInputLayer;
		kasztan.AddComponent<BoxCollider2D>();
		var fly = kasztan.AddComponent<FlyLogic>();
		fly.teleportParticles = Host.Prefab("TeleportParticles");
		fly.dyingObject = Host.Prefab("DyingObject");
		var aim = new GameObject("KasztanInput");
		// The aim object is a child of the character, so it moves with it.
		aim.transform.parent = kasztan.transform;
		var input = aim.AddComponent<KasztanInput>();
		input.targetPrefab = Host.Prefab("Target");
		input.lineMaterial = Blank<Material>("line");

		var pointer = new GameObject("TouchPointer");
		pointer.AddComponent<SpriteRenderer>();
		var touchPointer = pointer.AddComponent<TouchPointer>();
		touchPointer.goodTexture = Blank<Sprite>("good");
		touchPointer.badTexture = Blank<Sprite>("bad");

		var wall = new GameObject("Wall");
		// This is the layer held by the InputManager badLayer mask set in BuildStart.
		wall.layer = ObstacleLayer;
		wall.transform.position = new Vector3(-4, 0, 0);
		// One unit wide and ten tall at x -4, it spans y from -5 to 5.
		wall.AddComponent<BoxCollider2D>().size = new Vector2(1, 10);

		var hazard = new GameObject("Hazard");
		hazard.transform.position = new Vector3(4, 3, 0);
		hazard.AddComponent<BoxCollider2D>();
		hazard.AddComponent<testKill>();

		new GameObject("Chain").AddComponent<Chain>().chainClip = new List<AudioClip> { Blank<AudioClip>("chain") };
		Music();
	}

	static Camera MainCamera(Vector3 position)
	{
		var go = new GameObject("Main Camera");
		// Camera.main finds a camera only by this tag on an enabled camera.
		go.tag = "MainCamera";
		go.transform.position = position;
		return go.AddComponent<Camera>();
	}

	static void Music()
	{
		new GameObject("Music").AddComponent<PlayMusicTheme>().musicClips = new[] { Blank<AudioClip>("theme1"), Blank<AudioClip>("theme2") };
	}

	static RectTransform Rect(string name, Transform parent, Vector2 position)
	{
		// Creating the object with typeof(RectTransform) makes its transform a RectTransform; with
		// a plain Transform, this cast would throw InvalidCastException.
		var rect = (RectTransform)new GameObject(name, typeof(RectTransform)).transform;
		// A null parent leaves the object at the root, as SwipeMenu and MapScrollContainer are.
		rect.parent = parent;
		// Sets the anchored position, not the world position.
		rect.anchoredPosition = position;
		return rect;
	}

	static void Label(string name, Transform parent, string text)
	{
		Rect(name, parent, Vector2.zero).gameObject.AddComponent<Text>().text = text;
	}

	static T Blank<T>(string name) where T : Object, new()
	{
		// Only the name is set; for example, Blank<Sprite>("good") is what Game.Show prints as
		// "sprite good".
		return new T { name = name };
	}
}
