/*
 * Switches off both scroll axes of this object's ScrollRect while more than one finger is down.
 * When the touch ends, it restores the axis settings recorded in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollDisabler : MonoBehaviour {

    private ScrollRect scrollLogic;
    private bool horizontalAtStart;
    private bool verticalAtStart;
    
    // Use this for initialization
    void Start () {
        scrollLogic = GetComponent<ScrollRect>();
        // Recorded so that TouchUp restores the original axes rather than enabling both.
        horizontalAtStart = scrollLogic.horizontal;
        verticalAtStart = scrollLogic.vertical;
        GameManager.NotificationManager.AddListener(NotificationsKeyProvider.MANY_FINGERS, ManyFinger);
        GameManager.NotificationManager.AddListener(NotificationsKeyProvider.TOUCH_UP, TouchUp);
    }

    void TouchUp(Component sender)
    {
        scrollLogic.horizontal = horizontalAtStart;
        scrollLogic.vertical = verticalAtStart;

    }

    void ManyFinger(Component sender)
    {
        scrollLogic.horizontal = false;
        scrollLogic.vertical = false;
    }

	// Update is called once per frame
	void Update () {

	}
}
