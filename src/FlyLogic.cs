using UnityEngine;
using Prime31.StateKit;

/// <summary>
/// The character: teleports to the spot its KasztanInput aimed at, and restarts the level when killed.
/// </summary>
public class FlyLogic : MonoBehaviour
{
	public GameObject teleportParticles;
	public GameObject dyingObject;

	[HideInInspector]
	public bool isAlive = true;
	// Set on release; the next Update moves to InputManager.touchUpPosition.
	[HideInInspector]
	public bool wantsToTeleport;
	[HideInInspector]
	public SKStateMachine<FlyLogic> stateMachine;

	void Awake()
	{
		stateMachine = new SKStateMachine<FlyLogic>(this, new KasztanFlying());
		stateMachine.addState(new KasztanTouched());
	}

	void Update()
	{
		stateMachine.update(Time.deltaTime);
		if (wantsToTeleport)
		{
			wantsToTeleport = false;
			Vector3 position = GameManager.InputManager.touchUpPosition;
			position.z = transform.position.z;
			transform.position = position;
		}
	}

	public void StartTeleportParticles()
	{
		Instantiate(teleportParticles, transform.position, Quaternion.identity);
	}

	public void CreateDyingObject()
	{
		Instantiate(dyingObject, transform.position, Quaternion.identity);
	}

	public void Kill(bool byPlayer)
	{
		isAlive = false;
		GameManager.SceneManager.kills++;
		GameManager.NotificationManager.PostNotification(NotificationsKeyProvider.LEVEL_END, this);
		GameManager.SceneManager.LoadScene(GameManager.SceneManager.currentSceneName, false);
	}
}
