/*
 * Spins a plane about the world Y axis and keeps the garage camera at a distance that depends on
 * the angle between the plane and the camera. The distance blends from forwardDistance when the
 * two are aligned to sideDistance at right angles, measured from where a linecast toward
 * targetLineCastObject hits.
 */
using UnityEngine;

public class GarageRotationPlane : MonoBehaviour {

	public Transform targetPlane;
	public Transform garageCameraTransform;
	public float forwardDistance = 10;
	public float sideDistance = 10;
	public float lerpSpeed = 40;
	public float currentTargetDistance;
	public float currentAngleOffset;
	public float sidePercentValue;
	public Transform targetLineCastObject;
	public float planeRotationSpeed;
	public RaycastHit hit;

	void Start() {
		
	}

	void Update() {
		targetPlane.Rotate (0, planeRotationSpeed * Time.deltaTime, 0,Space.World);
		currentAngleOffset = Mathf.Abs(targetPlane.rotation.eulerAngles.y - garageCameraTransform.rotation.eulerAngles.y);
		currentAngleOffset = currentAngleOffset % 180;
		// Offset 0 or 180 gives 0, offset 90 gives 1; for example 45 degrees gives 1 - 45/90 =
		// 0.5.
		sidePercentValue = 1 -  Mathf.Abs ( currentAngleOffset - 90) / 90;
		currentTargetDistance = Mathf.Lerp (forwardDistance, sideDistance, sidePercentValue);


		if (Physics.Linecast (garageCameraTransform.position, targetLineCastObject.position, out hit)) {
			// Vector3.Lerp clamps its last argument to 1, so with lerpSpeed 40 the camera moves
			// straight to the target point.
			garageCameraTransform.position = Vector3.Lerp (garageCameraTransform.position, hit.point + (garageCameraTransform.position - hit.point).normalized * currentTargetDistance, lerpSpeed);
		}

	}
}
