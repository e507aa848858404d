using UnityEngine;

/// <summary>
/// The camera pose that shows this car.
/// </summary>
public class ShowCarCameraInfo : MonoBehaviour {
    public Vector3 targetPosition;
    public Quaternion targetRotation = Quaternion.identity;
}
