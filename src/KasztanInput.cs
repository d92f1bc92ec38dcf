/*
 * Turns a touch-and-drag into a teleport destination for the parent FlyLogic. A touch down starts
 * a coroutine that checks the drag point on each physics step. It shows a target marker and a line
 * at the drag point or, when that is blocked, at the nearest clear point back toward the kasztan.
 * Releasing the touch hands the last accepted point to the input manager as the touch-up position
 * and starts the teleport.
 */
using UnityEngine;
using System.Collections;

public class KasztanInput : MonoBehaviour
{
	public GameObject targetPrefab;
	public Material lineMaterial;

	FlyLogic kasztan;

	bool isTouched = false;
	Vector2 stepPosition;
	GameObject target;
	LineRenderer lRenderer;

	public float baseRadius = 0.6f;
	public float stepRadius = 1f;
	public float pathIteration = 30;

	public float tatgetSpeed = 0.2f;

	public int minTiling = 20;
	public int maxTiling = 50;
	public float tilingMultiplier = 2f;

	public float startWidth = 0.35f;
	public float stopWidth = 0.15f;


	void Start ()
	{
		// Requires the parent to carry a FlyLogic, which is also shared with the input manager.
		kasztan = transform.parent.GetComponent<FlyLogic>();

		GameManager.InputManager.flyLogic = kasztan;

		GameManager.NotificationManager.AddListener(NotificationsKeyProvider.TOUCH_SCREEN, TouchScreen);
		GameManager.NotificationManager.AddListener(NotificationsKeyProvider.TOUCH_UP, TouchUp);
		GameManager.NotificationManager.AddListener(NotificationsKeyProvider.LEVEL_END, LevelEnd);

		target = Instantiate(targetPrefab, Vector2.zero, Quaternion.identity) as GameObject;
		target.SetActive(false);

		// The line is parented to the target, so it hides and shows together with the marker.
		lRenderer = new GameObject("LineRenderer").AddComponent<LineRenderer>();
		lRenderer.transform.parent = target.transform;
		lRenderer.SetWidth(startWidth,stopWidth);
		lRenderer.material = lineMaterial;
		lRenderer.SetVertexCount(2);
	}
	void LevelEnd (Component sender)
	{
		isTouched = false;
	}

	public void OnDisable()
	{
		isTouched = false;
	}

	public void OnDestroy ()
	{
		if (GameManager.Instance != null)
		{
			GameManager.NotificationManager.RemoveListener(NotificationsKeyProvider.TOUCH_SCREEN, TouchScreen);
			GameManager.NotificationManager.RemoveListener(NotificationsKeyProvider.TOUCH_UP, TouchUp);
			GameManager.NotificationManager.RemoveListener(NotificationsKeyProvider.LEVEL_END, LevelEnd);
		}
	} 
	
	void TouchScreen(Component sender)
	{
		// A second touch down during an active drag is ignored.
		if (isTouched)
			return;

		if (GameManager.InputManager.requiresCheckLayer)
		{
			// The shift turns the layer index into a one-layer mask, so the touch must land on a
			// collider in that layer.
			if (!Physics2D.OverlapPoint(GameManager.InputManager.touchDownPosition,1 << LayerMask.NameToLayer("KasztanInput")))
				return;
		}

		isTouched = true;
		
		target.transform.position = GameManager.InputManager.touchDownPosition;
		
		stepPosition = GameManager.InputManager.touchDownPosition;

		target.gameObject.SetActive(true);

		StopCoroutine(ShowNewPosition());
		StartCoroutine(ShowNewPosition());
	}

	void TouchUp (Component sender)
	{
		if (isTouched)
		{
			isTouched = false;
			// An inactive target means the last check found no valid point, so the release ends
			// without teleporting.
			if (!target.activeSelf)
				return;
			
			GameManager.InputManager.touchUpPosition = stepPosition;
			kasztan.wantsToTeleport = true;
			kasztan.StartTeleportParticles();
			kasztan.CreateDyingObject();

			target.SetActive(false);

			StopCoroutine(ShowNewPosition());
		}
	}
	
	void Update ()
	{
	}

	void CheckPosition()
	{
		// The target is hidden first so every early return leaves it hidden until DrawLine shows
		// it again.
		target.SetActive(false);
		float distance = (GameManager.InputManager.touchDragPosition - GameManager.InputManager.touchDownPosition).magnitude;
		// Drags shorter than one world unit from the touch-down point show nothing.
		if (distance < 1)
			return;

		Vector3 p = GameManager.InputManager.touchDragPosition;
		Vector3 pos = Camera.main.WorldToViewportPoint(p);

		if (pos.x > ScreenProperties.GetMaxX() || pos.x < ScreenProperties.GetMinX() || pos.y > ScreenProperties.GetMaxY() || pos.y < ScreenProperties.GetMinY())
			return;

		if (!Physics2D.OverlapCircle(p, baseRadius, GameManager.InputManager.badLayer))
		{
			DrawLine(p);
		}
		else
		{
			// Steps from the drag point back toward the kasztan. With 30 iterations, i=30 is the
			// drag point and i=15 is halfway. The first step clear of badLayer within stepRadius
			// is used, and if none is clear the target stays hidden.
			for (float i = pathIteration; i > 0; i--)
			{
				Vector2 newPos = Vector2.Lerp(kasztan.transform.position,p, i/pathIteration);
				if (!Physics2D.OverlapCircle(newPos, stepRadius, GameManager.InputManager.badLayer))
				{
					DrawLine(newPos);
					stepPosition = newPos;
					return;
				}
			}
		}
	}

	void DrawLine(Vector2 endPos)
	{
		// When the kasztan is dead, the target stays hidden and stepPosition keeps its previous
		// value.
		if (!kasztan.isAlive)
			return;

		stepPosition = endPos;
		lRenderer.SetPosition(0, kasztan.transform.position);
		lRenderer.SetPosition(1, endPos);

		float distance = ((Vector3)endPos - kasztan.transform.position).magnitude;
		var scale = lRenderer.material.mainTextureScale;
		// A distance of 5 times a multiplier of 2 gives 10, which is raised to a minTiling of 20.
		scale.x = Mathf.Clamp(distance * tilingMultiplier, minTiling, maxTiling);
		lRenderer.material.mainTextureScale = scale;

		target.SetActive(true);
	}
	
	IEnumerator ShowNewPosition()
	{
		while(isTouched)
		{
			CheckPosition();
			// When the touch is released the loop exits and the target is hidden.
			yield return new WaitForFixedUpdate();
		}
		target.SetActive(false);
	}
}
