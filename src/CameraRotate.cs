using UnityEngine;

public class CameraRotate : MonoBehaviour 
{
    public float speed = 10;

	// Use this for initialization
	void Start () {
	
	}
	
	void Update()
	{
		// Spins about the vertical axis at speed degrees per second, independent of frame rate.
		transform.Rotate(0,speed*Time.deltaTime,0);
	}
}
