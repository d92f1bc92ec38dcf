using UnityEngine;

/// <summary>
/// Turns the device's touches into world positions on the main camera and posts them: TOUCH_SCREEN
/// on the first finger down, MANY_FINGERS on a second, TOUCH_UP when the last finger lifts.
/// </summary>
public class InputManager : MonoBehaviour
{
	public LayerMask badLayer;
	public bool requiresCheckLayer;

	[HideInInspector]
	public Vector2 touchDownPosition;
	[HideInInspector]
	public Vector2 touchDragPosition;
	[HideInInspector]
	public Vector2 touchUpPosition;
	// Previous minus current distance between two fingers: below zero while they spread.
	[HideInInspector]
	public float deltaMagnitudeDiff;
	// The character that a touch puts into its touched state; set by its KasztanInput.
	[HideInInspector]
	public FlyLogic flyLogic;

	void Update()
	{
		deltaMagnitudeDiff = 0;
		if (Input.touchCount == 0)
			return;

		Touch first = Input.GetTouch(0);
		Vector2 position = Camera.main.ScreenToWorldPoint(first.position);

		if (first.phase == TouchPhase.Began)
		{
			touchDownPosition = position;
			touchDragPosition = position;
			GameManager.NotificationManager.PostNotification(NotificationsKeyProvider.TOUCH_SCREEN, this);
			if (flyLogic && (!requiresCheckLayer || Physics2D.OverlapPoint(position, 1 << LayerMask.NameToLayer("KasztanInput"))))
				flyLogic.stateMachine.changeState<KasztanTouched>();
		}
		else if (first.phase == TouchPhase.Moved)
		{
			touchDragPosition = position;
		}

		if (Input.touchCount > 1)
		{
			Touch second = Input.GetTouch(1);
			if (second.phase == TouchPhase.Began)
				GameManager.NotificationManager.PostNotification(NotificationsKeyProvider.MANY_FINGERS, this);
			float previousDistance = ((first.position - first.deltaPosition) - (second.position - second.deltaPosition)).magnitude;
			deltaMagnitudeDiff = previousDistance - (first.position - second.position).magnitude;
		}

		foreach (Touch touch in Input.touches)
		{
			if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
				return;
		}
		touchUpPosition = position;
		GameManager.NotificationManager.PostNotification(NotificationsKeyProvider.TOUCH_UP, this);
		if (flyLogic)
			flyLogic.stateMachine.changeState<KasztanFlying>();
	}
}
