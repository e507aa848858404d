/*
 * Makes sure the day or night city scene that matches the user's isDayTime flag is loaded
 * additively. The static CityName and hasLoadCity values persist across scene loads, so a later
 * call only swaps cities when the day/night flag no longer matches the city recorded last.
 */
using UnityEngine;

public class CityScene : MonoBehaviour {
    public static string CityName = "ingameDay";
    public bool dontDestoy = false;
    public static bool hasLoadCity = false;
	// Use this for initialization
	void Start () {
        if (dontDestoy)
        {
            DontDestroyOnLoad(gameObject);
        }
        CheckCityScene();
	}
    public static void CheckCityScene()
    {
        // The city counts as already loaded if an object named after either city exists in the
        // scene.
        if (!hasLoadCity)
        {
            if (GameObject.Find("ingameDay")!= null|| GameObject.Find("ingameNight")!= null )
            {
                hasLoadCity = true;
            }
        }
        
        if (!hasLoadCity)
        {
            if (Main.Sington().GetUserData().isDayTime)
            {
                Application.LoadLevelAdditive("ingameDay");
                CityName = "ingameDay";
            }
            else
            {
                Application.LoadLevelAdditive("ingameNight");
                CityName = "ingameNight";
            }
            hasLoadCity = true;
        }
        else {
            if (Main.Sington().GetUserData().isDayTime)
            {
                if (CityName == "ingameNight")
                {
                    // On a mismatch, the object holding the TwoCityScene component is destroyed
                    // before the other city is loaded additively.
                    Destroy(FindObjectOfType<TwoCityScene>().gameObject);
                    Application.LoadLevelAdditive("ingameDay");
                    CityName = "ingameDay";
                }
            }
            else {
                if (CityName == "ingameDay") {
                    Destroy(FindObjectOfType<TwoCityScene>().gameObject);
                    Application.LoadLevelAdditive("ingameNight");
                    CityName = "ingameNight";
                }
            }
            hasLoadCity = true;
        }
    }
}
