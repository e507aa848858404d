/*
 * Keeps its GameObject across scene loads from Start onward. Passing false destroys the object
 * rather than undoing that.
 */
using UnityEngine;

public class TwoCityScene : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad (gameObject);
	}
	
	public void SetDontDestroyOnLoad (bool dontDestroy = true)
	{
		if (dontDestroy) {
			DontDestroyOnLoad (gameObject);
		} else {
			Destroy (gameObject);
		}
	}
}
