using UnityEngine;

public class BusRoadInfo : MonoBehaviour {
	/// <summary>
	/// Waypoints passed to each passenger's WalkToTarget, in array order.
	/// </summary>
	public Transform[] list;
	// Use this for initialization
	void Start () {
	
	}
}
