/*
 * Pans a ScrollRect's content so that a UI item or world point sits at the center of
 * MaskTransform, and moves mapController along z toward a zoom target. CenterOnItem and
 * CenterOnPoint compute the target and then either jump to it or set doCentering so that Update
 * eases toward it. Both post CENTER_ANIMATION_START, and CENTER_ANIMATION_COMPLETE follows once
 * the animation ends. Each PATH_DRAW_UPDATE recenters on the path's newest point. After
 * RegisterTouch, a screen touch stops any centering and removes both listeners. Start caches the
 * ScrollRect and content, so it must run before any centering call.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof (ScrollRect))]
public class ScrollCenter : MonoBehaviour
{
    public RectTransform MaskTransform;
    public MapController mapController;

    private ScrollRect _sr;
    private Transform _scrollT;
    private RectTransform _content;
    /// <summary>
    /// Anchored position the content eases toward during centering.
    /// </summary>
    private Vector2 currentTarget = Vector2.zero;
    /// <summary>
    /// Camera z that the zoom eases toward.
    /// </summary>
    private float zoomTarget;
    private bool doCentering;
    public float AnimTime = 0.15f;

    // Use this for initialization
    void Start()
    {
        _sr = GetComponent<ScrollRect>();
        _scrollT = _sr.transform;
        _content = _sr.content;
        GameManager.NotificationManager.AddListener(NotificationsKeyProvider.PATH_DRAW_UPDATE, PathUpdate);
    }

    public void RegisterTouch()
    {
        GameManager.NotificationManager.AddListener(NotificationsKeyProvider.TOUCH_SCREEN, TouchScreen);
    }

    void TouchScreen(Component sender)
    {
        // A touch during centering stops it in place but still posts completion. In either branch,
        // path updates stop recentering the map afterward.
        if (doCentering)
        {
            doCentering = false;
            GameManager.NotificationManager.PostNotification(NotificationsKeyProvider.CENTER_ANIMATION_COMPLETE, this);
            GameManager.NotificationManager.RemoveListener(NotificationsKeyProvider.PATH_DRAW_UPDATE, PathUpdate);
            GameManager.NotificationManager.RemoveListener(NotificationsKeyProvider.TOUCH_SCREEN, TouchScreen);
        }
        else
        {
            GameManager.NotificationManager.RemoveListener(NotificationsKeyProvider.TOUCH_SCREEN, TouchScreen);
            GameManager.NotificationManager.RemoveListener(NotificationsKeyProvider.PATH_DRAW_UPDATE, PathUpdate);
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (doCentering)
        {
            // Only the pan distance ends centering, once within 1 unit, so the zoom may not have
            // reached zoomTarget yet.
            float dist = (_content.anchoredPosition - currentTarget).magnitude;
            if (dist > 1.0f)
            {
                // A Time.deltaTime factor covers a fraction of the remaining gap each frame, so
                // motion slows as it nears the target.
                _content.anchoredPosition = Vector2.Lerp(_content.anchoredPosition, currentTarget, Time.deltaTime);
                Vector3 pos = mapController.transform.position;
                pos.z = Mathf.Lerp(pos.z, zoomTarget, Time.deltaTime);
                mapController.transform.position = pos;
                mapController.updateZoom();
            }
            else
            {
                doCentering = false;
                GameManager.NotificationManager.PostNotification(NotificationsKeyProvider.CENTER_ANIMATION_COMPLETE, this);
            }
        }
    }

    public void CenterOnItem(RectTransform target, float targetZoom, bool zoomAnim = false, bool transformAnim = true)
    {
        Vector3 cameraCenter = mapController.transform.position;
        // With zoomAnim the camera first jumps to minZ and then eases toward zoomTarget; otherwise
        // it starts at the target zoom.
        if (zoomAnim)
            cameraCenter.z = mapController.minZ;
        else
            cameraCenter.z = mapController.maxZ + (mapController.minZ - mapController.maxZ) * (targetZoom);
        // Target zoom from a fraction, e.g. minZ -20, maxZ -10, zoom 0.2 gives -10 + (-10 * 0.2) =
        // -12.
        zoomTarget = mapController.maxZ + (mapController.minZ - mapController.maxZ) * (targetZoom);
        mapController.transform.position = cameraCenter;
        mapController.updateZoom();
        Vector3 item_center_local = _scrollT.InverseTransformPoint(target.position);
        // The mask's local zero point in world space; both points are then put into the scroll
        // rect's space so the offset shifts the item onto it.
        Vector3 mask_center_local = _scrollT.InverseTransformPoint(MaskTransform.TransformPoint(Vector2.zero));
        Vector3 offset = mask_center_local - item_center_local;
        offset.z = 0;
        currentTarget = _content.parent.InverseTransformPoint(_content.position + offset);
        if (!transformAnim)
            _content.anchoredPosition = currentTarget;
        // Without animation the content has already jumped, so Update has nothing to do.
        doCentering = transformAnim;
        GameManager.NotificationManager.PostNotification(NotificationsKeyProvider.CENTER_ANIMATION_START, this);
    }

    /// <summary>
    /// Same steps as CenterOnItem, but for a world point instead of a RectTransform.
    /// </summary>
    public void CenterOnPoint(Vector2 target, float targetZoom, bool zoomAnim = false, bool transformAnim = true)
    {
        Vector3 cameraCenter = mapController.transform.position;
        if (zoomAnim)
            cameraCenter.z = mapController.minZ;
        else
            cameraCenter.z = mapController.maxZ + (mapController.minZ - mapController.maxZ) * (targetZoom);
        zoomTarget = mapController.maxZ + (mapController.minZ - mapController.maxZ) * (targetZoom);
        mapController.transform.position = cameraCenter;
        mapController.updateZoom();
        Vector3 item_center_local = _scrollT.InverseTransformPoint(target);
        Vector3 mask_center_local = _scrollT.InverseTransformPoint(MaskTransform.TransformPoint(Vector2.zero));
        Vector3 offset = mask_center_local - item_center_local;
        offset.z = 0;
        currentTarget = _content.parent.InverseTransformPoint(_content.position + offset);
        if (!transformAnim)
            _content.anchoredPosition = currentTarget;
        doCentering = transformAnim;
        GameManager.NotificationManager.PostNotification(NotificationsKeyProvider.CENTER_ANIMATION_START, this);
    }

    public void PathUpdate(Component sender)
    {
        // The sender must be a MapPathRenderer, or the cast throws.
        MapPathRenderer path = (MapPathRenderer)sender;
        CenterOnPoint(path.lastPathElement, 0.2f, false, true);
    }
}
