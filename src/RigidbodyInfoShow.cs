/*
 * Debug overlay that draws the attached Rigidbody's velocity vector and speed in a fixed screen
 * area every GUI pass.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class RigidbodyInfoShow : MonoBehaviour {

    public Rigidbody targetRigidbody;

	// Use this for initialization
	void Start ()
    {
        // RequireComponent keeps a Rigidbody on this object, so this lookup finds one.
        targetRigidbody = gameObject.GetComponent<Rigidbody>();
    }

    private void OnGUI()
    {
        //velocity
        GUILayout.BeginArea(new Rect(50f, 50f, 1000f, 100f));

        // Speed is the velocity's magnitude, in the same units per second as the vector.
        GUILayout.Label("Velocity : " + targetRigidbody.velocity.ToString() + " Speed :" + targetRigidbody.velocity.magnitude.ToString());

        GUILayout.EndArea();
    }
}
