using UnityEngine;
using UnityEngine.UI;

public class ScrollDisabler : MonoBehaviour {

    private ScrollRect scroolLogic;
    private bool horizontalAtStart;
    private bool verticalAtStart;
    
    // Use this for initialization
    void Start () {
        scroolLogic = GetComponent<ScrollRect>();
        // Remembered at start so TouchUp restores the configured axes rather than turning both on.
        horizontalAtStart = scroolLogic.horizontal;
        verticalAtStart = scroolLogic.vertical;
        GameManager.NotificationManager.AddListener(NotificationsKeyProvider.MANY_FINGERS, ManyFinger);
        GameManager.NotificationManager.AddListener(NotificationsKeyProvider.TOUCH_UP, TouchUp);
    }

    void TouchUp(Component sender)
    {
        scroolLogic.horizontal = horizontalAtStart;
        scroolLogic.vertical = verticalAtStart;

    }

    void ManyFinger(Component sender)
    {
        scroolLogic.horizontal = false;
        scroolLogic.vertical = false;
    }

	// Update is called once per frame
	void Update () {

	}
}
