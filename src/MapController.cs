/*
 * Moves the camera along z from pinch input while zoom is enabled, clamping it between minZ and
 * maxZ. When that z value changes, it rescales the container through ContScaler and posts a
 * ZOOM_CHANGE notification. updateZoom repeats this from this object's own z. Zoom turns the
 * current z into a 0–1 value.
 */
using UnityEngine;

public class MapController : MonoBehaviour
{
    public float maxZ;
    public float minZ;
    public float zoomSpeed;
    public Vector3 accSpeed;
    public float lerpSpeed;
    public Camera camera;
    public ContainerScaler ContScaler;
    [HideInInspector]
    public float currentZoom;

    private Transform myTransform;
    private Transform cameraTransform;
    private float previousZoom;
    private bool zoomEnabled;
    private bool accEnabled;

    void Start()
    {
        myTransform = transform;
        cameraTransform = camera.transform;
        currentZoom = 0f;
        previousZoom = currentZoom;
    }

    void Update()
    {
        if (zoomEnabled)
        {
            //Input based off of touch -> Zoom in/out
            currentZoom = Mathf.Clamp(cameraTransform.position.z - GameManager.InputManager.deltaMagnitudeDiff * zoomSpeed * Time.deltaTime, minZ, maxZ);
            cameraTransform.position = new Vector3(cameraTransform.position.x, cameraTransform.position.y, currentZoom);

            // Comparing with previousZoom limits rescaling and notifications to frames where z
            // actually moved.
            if (currentZoom != previousZoom)
            {
                ContScaler.UpdateScale();
                GameManager.NotificationManager.PostNotification(NotificationsKeyProvider.ZOOM_CHANGE, this);
                previousZoom = currentZoom;
            }
        }
    }

    public void updateZoom()
    {
        // Reads this object's z, not the camera's. Unlike Update, it rescales even when z is
        // unchanged.
        currentZoom = transform.position.z;

        if (currentZoom != previousZoom)
        {
            GameManager.NotificationManager.PostNotification(NotificationsKeyProvider.ZOOM_CHANGE, this);
            previousZoom = currentZoom;
        }

        ContScaler.UpdateScale();
    }

    public float Zoom
    {
        get
        {
            // With minZ = -20, maxZ = 0 and currentZoom = -5, factor is 0.25 and Zoom returns
            // 0.75.
            float factor = Mathf.Clamp01(System.Math.Abs(currentZoom) / (maxZ + System.Math.Abs(minZ)));
            float zoomNormalized = 1 - factor;

            return zoomNormalized;
        }
    }

    public bool ZoomEnabled
    {
        get
        {
            return zoomEnabled;
        }

        set
        {
            zoomEnabled = value;
        }
    }

    public bool AcceleratorEnabled
    {
        get
        {
            return accEnabled;
        }

        set
        {
            accEnabled = value;
            // Switches the first AccelerometerParallax found in the scene on or off along with the
            // flag.
            FindObjectOfType<AccelerometerParallax>().enabled = accEnabled;
        }
    }
}
