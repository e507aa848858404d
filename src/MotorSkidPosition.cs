/*
 * Posts MotorSkid once when a Player-rooted object enters the trigger while the linked door is
 * open, then disables itself.
 */
using UnityEngine;

public class MotorSkidPosition : MonoBehaviour {

    public DoorTrigger targetDoorTrigger;
    public Transform targetTransformPosition;

	// Use this for initialization
	void Start ()
    {
        
	}

    private void OnTriggerEnter(Collider other)
    {
        // Unity sends trigger messages to disabled components too, so the enabled check is what
        // makes this fire only once.
        if(enabled && targetDoorTrigger.inOpenFlag)
        {
            // Tests the tag on the collider's root object, so any child collider of the player
            // counts.
            if (other.transform.root.gameObject.tag == "Player")
            {
                NotificationCenter.DefaultCenter.PostNotification(this, "MotorSkid");
                enabled = false;
            }
        }
    }
}
