/*
 * Shows this object's Image unless the daily reward has been taken and no ad can be watched, and
 * on start opens the daily window through test on the first run or a new day.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class CheckDailyHint : MonoBehaviour {
	public TestWindow test;
	// Use this for initialization
	void Start () {

		getDaily ();
	
	}

	// Update is called once per frame
	void Update () {

		if (DailyBonusCtrl.isGetRewardBool () && DailyBonusCtrl.isCanWatchADBool () == false) {
			GetComponent<Image> ().enabled = false;
		} else {
			GetComponent<Image> ().enabled = true;
		}
		
	}

	public void getDaily(){



		if(PlayerPrefs.GetInt("daily_days", 0) == 0){
			if (PlayerPrefs.GetInt ("daily_go", 0) == 0) {
				// The first run stores today's day of year so later launches can compare against
				// it.
				PlayerPrefs.SetInt ("daily_days", 1);

				PlayerPrefs.SetInt ("daily_howDays", DateTime.Now.DayOfYear);
				test.OpenDaily ();
				

				PlayerPrefs.SetInt ("daily_go", 1);
			}
		}
		else if(DateTime.Now.DayOfYear != PlayerPrefs.GetInt ("daily_howDays") && PlayerPrefs.GetInt("daily_go") == 0){

			test.OpenDaily ();
	
		}

	}

}
