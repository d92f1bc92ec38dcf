/*
 * Sizes a UI rect between minSize and maxSize according to the map controller's depth.
 */
using UnityEngine;

public class ContainerScaler : MonoBehaviour {
	public MapController mapController;

	public Vector2 minSize;
	public Vector2 maxSize;

	private float scaleProgress;

	private RectTransform _rectTransform;

	// Use this for initialization
	void Start () {
		_rectTransform = GetComponent<RectTransform>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void UpdateScale() {
		var pos = mapController.transform.position;
		// A z equal to maxZ gives 0, which maps to minSize. A z equal to minZ gives 1, which maps
		// to maxSize. Lerp clamps values outside that range.
		scaleProgress = (pos.z - mapController.maxZ) / (mapController.minZ - mapController.maxZ);


		_rectTransform.sizeDelta = Vector2.Lerp(minSize, maxSize, scaleProgress);
	}
}
