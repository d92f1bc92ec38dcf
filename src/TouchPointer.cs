/*
 * Shows a pointer sprite that follows the drag position while a kasztan touch is active, between
 * KASZTAN_TOUCH_STATE and KASZTAN_CLOSE_TOUCH_STATE notifications. Each frame it uses badTexture
 * over a collider on the input manager's bad layer and goodTexture elsewhere. Start hides it until
 * the first touch notification.
 */
using UnityEngine;

public class TouchPointer : MonoBehaviour
{
    public Sprite goodTexture;
    public Sprite badTexture;

    [HideInInspector]
    public bool kasztanTouched = false;

    private SpriteRenderer spriteRenderer;
    private LayerMask badLayer;

    // Use this for initialization
    void Start()
    {
        badLayer = GameManager.InputManager.badLayer;
        spriteRenderer = GetComponent<SpriteRenderer>();
        spriteRenderer.enabled = false;
        GameManager.NotificationManager.AddListener(NotificationsKeyProvider.KASZTAN_TOUCH_STATE, KasztanTouchState);
        GameManager.NotificationManager.AddListener(NotificationsKeyProvider.KASZTAN_CLOSE_TOUCH_STATE, KasztanCloseTouch);
    }

    // Update is called once per frame
    void Update()
    {
        if (!kasztanTouched)
            return;
        Vector3 tempPos = GameManager.InputManager.touchDragPosition;
        // Keeps its own z, so only x and y follow the finger.
        tempPos.z = transform.position.z;
        transform.position = tempPos;
        // Tests the raw drag position against only the bad layer's colliders, so any other
        // collider still shows goodTexture.
        Collider2D badPos = Physics2D.OverlapPoint(GameManager.InputManager.touchDragPosition, badLayer);
        if (badPos)
        {
            spriteRenderer.sprite = badTexture;
        }
        else
        {
            spriteRenderer.sprite = goodTexture;
        }
    }

    void KasztanTouchState(Component sender)
    {
        kasztanTouched = true;
        spriteRenderer.enabled = true;
    }

    void KasztanCloseTouch(Component sender)
    {
        kasztanTouched = false;
        spriteRenderer.enabled = false;
    }
}
