/*
 * Posts a touch-state notification carrying the FlyLogic context when this state begins, and a
 * closing notification when it ends. The remaining state hooks do nothing.
 */
using UnityEngine;

public class KasztanTouched : Prime31.StateKit.SKState<FlyLogic>
{


	// Use this for initialization
	public override void onInitialized()
	{
	
	}
	

	public override void begin()
	{
		GameManager.NotificationManager.PostNotification(NotificationsKeyProvider.KASZTAN_TOUCH_STATE, _context);
	}
	
	public override void reason()
	{
		
	}
	
	public override void update( float deltaTime )
	{

	}

	public override void end()
	{
		GameManager.NotificationManager.PostNotification(NotificationsKeyProvider.KASZTAN_CLOSE_TOUCH_STATE, _context);
	}
}
