/*
 * Switches the follow camera to the view named in cameraName while the object called ParkCube is
 * inside this hidden trigger, and switches back to the earlier view when it leaves.
 */
using UnityEngine;

public class CameraTrigger : MonoBehaviour {
    public SmoothFollow scamera;
    public string cameraName = "Cam2";
    public string oldCameraName = string.Empty;
	// Use this for initialization
	void Start () {
        scamera = CarParkGameRule.instanse.followCamera;
        GetComponent<MeshRenderer>().enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    void OnTriggerExit(Collider coll) {
        if (coll.name == "ParkCube")
        {
            scamera.ChangeCameraByName(oldCameraName);
        }
    }
    void OnTriggerEnter(Collider coll) {
        if (coll.name == "ParkCube")
        {
            // The view active on entry is saved here so OnTriggerExit can return to it.
            oldCameraName = scamera.nowFollowData.name;
            scamera.ChangeCameraByName(cameraName);
        }
    }
}
