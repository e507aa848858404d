/*
 * Moves this UI element onto a mini-map point's icon, once at start or every frame when alwayTrack
 * is set. The point is looked up in the scene's MiniMap by type and optional name keyword, then
 * cached.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniMapPointTrack : MonoBehaviour {

	public string keyWord;
	public MiniMapPoint.MiniPointType targetMapType;
	public bool alwayTrack;
	public MiniMap sceneMiniMap;
	public MiniMapPoint targetMiniMapPoint;
	public RectTransform currentTransform;
	public Vector3 targetPosition;
	void Start() {
		sceneMiniMap = FindObjectOfType<MiniMap> ();
		TrackMapPoint ();
	}

	void Update() {
		if (alwayTrack) {
			TrackMapPoint ();
		}
	}

	public void TrackMapPoint ()
	{
		if (sceneMiniMap == null) {
			return;
		}
		if (targetMiniMapPoint == null) {
			for (int i = 0; i < sceneMiniMap.points.Count; i++) {
				if (sceneMiniMap.points [i].type == targetMapType) {
					// The loop does not stop at a match, so when several points qualify the last
					// one in the list is chosen.
					if (string.IsNullOrEmpty (keyWord) || sceneMiniMap.points [i].gameObject.name.Contains (keyWord)) {
						targetMiniMapPoint = sceneMiniMap.points [i];
					}
				}
			}
		}
		if (targetMiniMapPoint != null) {
			targetPosition = targetMiniMapPoint.inMiniMapUI.rectTransform.position;
			// Keeps this element's own z so that only the screen-plane position follows the icon.
			targetPosition.z = currentTransform.position.z;
			currentTransform.position = targetPosition;
		}
	}
}
