/*
 * Keeps the screen awake while the app has focus and returns to the system sleep setting when it
 * pauses, loses focus or quits, each direction switchable by a serialized flag. Start keeps the
 * first instance across scene loads and destroys any later copy, so only one object acts on these
 * callbacks.
 */
using UnityEngine;

public class ScreenSleepManager : MonoBehaviour {
	
	private static ScreenSleepManager _instance = null;
	
	[SerializeField]
	private bool disableScreenSleepWhenFocuson = true;

	[SerializeField]
	private bool enableScreenSlepWhenQuit = true;

	public void SetScreenNeverSleep ()
	{
		if (disableScreenSleepWhenFocuson) {
			Screen.sleepTimeout =  SleepTimeout.NeverSleep;
		}

	}

	public void SetScreenSleepWithSystemSetting ()
	{
		if (enableScreenSlepWhenQuit) {
			Screen.sleepTimeout =  SleepTimeout.SystemSetting;
		}

	}

	private void Reset() {
		// Reset runs when the component is added or reset in the editor and renames its object
		// after the class.
		gameObject.name = typeof(ScreenSleepManager).ToString () ;

	}

	void Start() {
		
		if(_instance != null) {
			GameObject.Destroy(gameObject);
			return;
		}
	_instance = this;
	
	GameObject.DontDestroyOnLoad(gameObject);
	
		
	}
	
	void OnApplicationPause(bool pauseStatus) {
		// A false pauseStatus means the app has resumed.
		if (!pauseStatus) {
			SetScreenNeverSleep ();
		} else {
			SetScreenSleepWithSystemSetting ();
		}

		Debug.Log ("OnApplicationPause : " + pauseStatus + " Sleep Time Out " + Screen.sleepTimeout);
	}
	
	void OnApplicationFocus(bool focusStatus) {
		if (focusStatus) {
			SetScreenNeverSleep ();
		} else {
			SetScreenSleepWithSystemSetting ();
		}

		Debug.Log ("OnApplicationFocus : " + focusStatus + " Sleep Time Out " + Screen.sleepTimeout);
	}

	void OnApplicationQuit ()
	{
		SetScreenSleepWithSystemSetting ();

		Debug.Log ("OnApplicationQuit :  Sleep Time Out " + Screen.sleepTimeout);
	}
	
}
