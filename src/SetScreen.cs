/*
 * Sets a windowed 5:3 resolution at the current height, so 1080 high gives 1800 wide.
 */
using UnityEngine;

public class SetScreen : MonoBehaviour
{

	void Awake ()
	{
		float screenWidth = Screen.height * 5.0f / 3.0f;
		Screen.SetResolution ((int)screenWidth, Screen.height, false);
		
		Debug.Log ("SetScreen");
	}

	void Start ()
	{

	}
 
}
