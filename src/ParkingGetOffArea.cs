/*
 * Marks the passenger drop-off point for a parking area. It hides the marker's mesh and posts
 * MotorBikeGetOffAreaPark once when parked in.
 */
using UnityEngine;

public class ParkingGetOffArea : MonoBehaviour {

    public Transform passagerTargetTransform;

	// Use this for initialization
	void Start ()
    {
        MeshRenderer temp = passagerTargetTransform.GetComponent<MeshRenderer>();

        if(temp !=null)
            temp.enabled = false;
    }

    public void ParkngIn()
    {
        // Disabling acts as a one-shot latch, so later calls post nothing.
        if (!enabled)
            return;

        enabled = false;
        NotificationCenter.DefaultCenter.PostNotification(this, "MotorBikeGetOffAreaPark");
    }
}
