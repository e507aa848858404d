/*
 * A MonoBehaviour whose Start and Update have empty bodies and do nothing.
 */
using UnityEngine;
using ExtensityMethodLibrary;

public class DemoScript2 : MonoBehaviour
{
	void Start ()
	{
	 
	}
	
	void Update ()
	{
		
	}
}
