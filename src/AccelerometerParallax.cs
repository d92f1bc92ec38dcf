/*
 * Makes the object drift toward a point set by device tilt, scaled per axis. It disables itself
 * when a center animation starts and re-enables when that animation completes, which pauses the
 * drift in between.
 */
using UnityEngine;

public class AccelerometerParallax : MonoBehaviour {

	public Vector3 AccelerometerScale = Vector3.one;
	public float LerpSpeed = 5;
	// Use this for initialization
	void Start () {
		GameManager.NotificationManager.AddListener(NotificationsKeyProvider.CENTER_ANIMATION_COMPLETE, CenterAnimationComplete);
		GameManager.NotificationManager.AddListener(NotificationsKeyProvider.CENTER_ANIMATION_START, CenterAnimationStart);
	}


	private void CenterAnimationStart(Component sender) {
		this.enabled = false;

	}

	private void CenterAnimationComplete(Component sender) {
		this.enabled = true;
	}

	// Update is called once per frame
	void Update () {
	
		// Z keeps the current depth, so only x and y follow the tilt.
		var accScale = new Vector3(Input.acceleration.x * AccelerometerScale.x, Input.acceleration.y * AccelerometerScale.y, transform.position.z);
		// At 60 fps with LerpSpeed 5, t is about 0.083, so each frame covers roughly 8% of the
		// remaining gap.
		transform.position = Vector3.Lerp(transform.position, accScale, Time.deltaTime * LerpSpeed);
	}
}
