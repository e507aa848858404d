/*
 * Posts OutSide whenever a Player-tagged collider enters this trigger. It checks the collider's
 * own tag, not its root's.
 */
using UnityEngine;

public class OutSideTriger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
    
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "OutSide");
        }
    }
}
