using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Holds a list of camera views; this class does nothing with it itself.
/// </summary>
public class LanvozaCameraConfig : MonoBehaviour {

	public List<SmoothFollowData> cameraList;
	// Use this for initialization
	void Start () {
	
	}
	

}
