using UnityEngine;

public class ParkingGetOnArea : MonoBehaviour {

    /// <summary>
    /// Where the passenger waits; the passenger is given by MotorDriverAnimator at the level's start.
    /// </summary>
    public Transform passagerTargetTransform;
    public MotorPassagerAnimator passager;

    public void ParkngIn()
    {
        // The disabled flag makes parking notify only once per area.
        if (!enabled)
            return;

        enabled = false;
        NotificationCenter.DefaultCenter.PostNotification(this, "MotorBikeGetOnAreaPark");
    }
}
