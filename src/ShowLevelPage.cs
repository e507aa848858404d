using UnityEngine;

/// <summary>
/// Start and Update have empty bodies, so adding this component changes nothing.
/// </summary>
public class ShowLevelPage : MonoBehaviour {
    

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
