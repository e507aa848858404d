using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OilAdder : ZallalinComponent 
{				
	public bool waitToAddOne = true;											// wait before add life
	public float remainAddoilTime;												// check player if at life full // for show on user interface
	public string lastRemainTime_Oil = "lastRemainTime_Oil";					// next time that adds 1 oil.
	private double lastLifeTime;												// store life time
	private float oneLifeWaitTime;
	
	
	public float RemainTime_24Hour;												// remain time of the 24 hr oil purchase.
	private double futureTime_24Hour;
	private float WaitTime_24Hour = 86400f;										// 24 hour wait time.
	public string realMoneyBuy_Oil = "realMoneyBuy_Oil";
	public string futureTime_24Hour_Oil = "futureTime_24Hour_Oil";
	
	private static OilAdder sington = null;
	public bool decreaseOil;
	public bool postOnBuyOil = true;
	public bool showADsFlag  = true;											//	Flag for show ADs

	public static OilAdder GetSington() {

		if (sington == null) {
			GameObject go = new GameObject ();
			go.name = "OilAdderSington";
			DontDestroyOnLoad (go);
			sington = go.AddComponent<OilAdder> ();
		}
		return sington;
	}

	void Start()
	{
		// Seconds needed to refill one unit of oil, so an empty tank refills in oilAddTime.
		// Example: oilAddTime 600 and MaxOil 100 give 6 seconds per unit.
		oneLifeWaitTime = (Main.Sington ().GetUserData ().oilAddTime / Main.Sington ().GetUserData ().MaxOil);

		if (PlayerPrefs.GetInt ("fristStart_Oil", 0) == 0) {
			PlayerPrefs.SetInt("fristStart_Oil" ,1);
			// Times are stored as strings of seconds: the refill time counted since DateTime.MinValue,
			// the 24 hour deadline as DayOfYear * 86400 plus seconds into the day. The next refill is
			// due one interval from now.
			PlayerPrefs.SetString(lastRemainTime_Oil , ((System.DateTime.Now.Subtract(System.DateTime.MinValue).TotalSeconds) + oneLifeWaitTime).ToString());
			PlayerPrefs.SetString(futureTime_24Hour_Oil , ((System.DateTime.Now.DayOfYear*86400+System.DateTime.Now.TimeOfDay.TotalSeconds) + WaitTime_24Hour ).ToString());
			PlayerPrefs.SetInt(realMoneyBuy_Oil , 0);
		}

		lastLifeTime = double.Parse (PlayerPrefs.GetString(lastRemainTime_Oil));
				
		StartCoroutine (DecreaseOil());
		
		showADsFlag = true ;
	}
	
	void Update () { // generatr life manage
		
		if (CanUpdateOil()) {
			var lifeBonusTime = (float)(lastLifeTime - (System.DateTime.Now.Subtract(System.DateTime.MinValue).TotalSeconds));
			
			// More than one interval has passed since the deadline, for example after time away
			// from refilling, so whole intervals are credited at once. Example: interval 6 and
			// lifeBonusTime -20 add 3 units.
			if(lifeBonusTime < -(oneLifeWaitTime)){
				int loopLifeBonusTime = (int)Mathf.Abs(lifeBonusTime / oneLifeWaitTime);
				AddPlayerLife(loopLifeBonusTime);
				PlayerPrefs.SetString(lastRemainTime_Oil , (System.DateTime.Now.Subtract(System.DateTime.MinValue).TotalSeconds + oneLifeWaitTime).ToString());
				lastLifeTime = double.Parse (PlayerPrefs.GetString(lastRemainTime_Oil));
			}
			else{
				if (lifeBonusTime <= 0){
					AddPlayerLife(1);
					PlayerPrefs.SetString(lastRemainTime_Oil , (System.DateTime.Now.Subtract(System.DateTime.MinValue).TotalSeconds + oneLifeWaitTime).ToString());
					lastLifeTime = double.Parse (PlayerPrefs.GetString(lastRemainTime_Oil));
				}
				// Wait To Next Oil
				remainAddoilTime = (Main.Sington ().GetUserData().MaxOil - Main.Sington ().GetUserData().gameOil) * oneLifeWaitTime + lifeBonusTime;
			}
		}
		else{// Update when oil = MaxOIl or Scene == "ingame"
			remainAddoilTime = (Main.Sington ().GetUserData().MaxOil - Main.Sington ().GetUserData().gameOil) * oneLifeWaitTime;
			var lifeBonusTime = (float)(lastLifeTime - (System.DateTime.Now.Subtract(System.DateTime.MinValue).TotalSeconds));
			// While refilling is paused, the deadline keeps rolling forward. When refilling
			// resumes, the paused time is not credited beyond one interval.
			if (lifeBonusTime <= 0)
			{
				PlayerPrefs.SetString(lastRemainTime_Oil , (System.DateTime.Now.Subtract(System.DateTime.MinValue).TotalSeconds + oneLifeWaitTime).ToString());
				lastLifeTime = double.Parse (PlayerPrefs.GetString(lastRemainTime_Oil));
			}
		}
		
		// The unlimited-fuel flag clears itself once its 24 hour deadline passes.
		// RemainTime_24Hour is only updated while the flag is set.
		if (PlayerPrefs.GetInt(realMoneyBuy_Oil) == 1) {
			
			var remainIndroduceLifeTime = (float)(double.Parse (PlayerPrefs.GetString(futureTime_24Hour_Oil)) - (System.DateTime.Now.DayOfYear * 86400+System.DateTime.Now.TimeOfDay.TotalSeconds));
			RemainTime_24Hour = remainIndroduceLifeTime;
			if (remainIndroduceLifeTime <= 0) {
				PlayerPrefs.SetInt(realMoneyBuy_Oil ,0 );
			}
		}
	}

	public float OilPesent() { // Oil Present when isPlaying
		float h;
		// With MaxOil 100, gameOil already reads as a percentage. Example otherwise: gameOil 30 of
		// MaxOil 60 gives 50.
		if (Main.Sington ().GetUserData().MaxOil == 100) {
			h = Main.Sington().GetUserData().gameOil;
		} 
		else {
			h = 100 * (Main.Sington ().GetUserData().gameOil / Main.Sington ().GetUserData().MaxOil);
		}
		return h;
	}

	public bool OilIsFull() { // check oil when player shoe back to scene "select level"
		if (Main.Sington().GetUserData().gameOil >= Main.Sington().GetUserData().MaxOil) {
			return true;
		}
		return false;
	}

	public bool CanAddOil() {
		// A purchase lets oil be added even in the "ingame" scene.
		if (PlayerPrefs.GetInt (GetSington ().realMoneyBuy_Oil) == 1) {
			return true;
		}
		if (Application.loadedLevelName == "ingame") {
			return false;
		}
		return true;
	}

	public bool CanUpdateOil() {
		if (Application.loadedLevelName == "ingame") {
			return false;
		}
		if (Main.Sington().GetUserData().gameOil < Main.Sington().GetUserData().MaxOil) {
			return true;
		}
		return false;
	}

	public void AddPlayerLife(float i) {	// Add oil to user
		if (CanAddOil()) {
			if (Main.Sington ().GetUserData().gameOil < Main.Sington ().GetUserData().MaxOil) {
				if (Main.Sington ().GetUserData().gameOil + i < Main.Sington ().GetUserData().MaxOil) {
					Main.Sington ().GetUserData().gameOil += i;
				}
				else{
					Main.Sington ().GetUserData().gameOil = (float)Main.Sington ().GetUserData().MaxOil ;
				}
			}
		}
	}
	/// <summary>
	/// There is no CanAddOil check here, so ad rewards apply in any scene.
	/// </summary>
	public void WatchADsdPlayerLife(float i) {	// Add oil when watch ADs MaxOil
			if (Main.Sington ().GetUserData().gameOil < Main.Sington ().GetUserData().MaxOil) {
				if (Main.Sington ().GetUserData().gameOil + i < Main.Sington ().GetUserData().MaxOil) {
					Main.Sington ().GetUserData().gameOil += i;
				}
				else{
					Main.Sington ().GetUserData().gameOil = (float)Main.Sington ().GetUserData().MaxOil ;
				}
			}
	}
	
	public void DecreasePLayerLife(float i) {	// Subtract oil each frame when play game.
		if (PlayerPrefs.GetInt (realMoneyBuy_Oil) == 0) {
			// One subtraction can take oil below zero. The next call sets it to 0 and triggers the
			// buy prompt.
			if (Main.Sington ().GetUserData().gameOil > 0) {
				Main.Sington ().GetUserData().gameOil -= i;
				
			} 
			else {
				Main.Sington ().GetUserData().gameOil = 0;
				// This runs once until postOnBuyOil is set true again, and the ad shows once per
				// component lifetime.
				if (postOnBuyOil) {
					Invoke("DelayPost" ,0.3f);
					postOnBuyOil = false;
						if(showADsFlag == true) //	Flag for show ADs
						{
							ZallalinSDK.Instance().change_priority(1);
							ZallalinSDK.Instance().ShowInterstisialAdmob("") ;
							showADsFlag = false;
						}
				}
			}
		}
	}

	public void DelayPost()	{ // post "CheckBuyState" when player out of oil
		NotificationCenter.DefaultCenter.PostNotification (this, "CheckBuyState");
		NotificationCenter.DefaultCenter.PostNotification (this, "OnBuyOil");
	}
	
	/// <summary>
	/// Drains 0.07 every 0.1 seconds, or 0.7 per second, while decreaseOil is set. Each tick starts
	/// the next one.
	/// </summary>
	IEnumerator DecreaseOil() { // manage loop to reduce oil
		yield return new WaitForSeconds (0.1f);
		if (decreaseOil) {
			DecreasePLayerLife(0.07f);
		}
		StartCoroutine (DecreaseOil ());
	}
	
	public void SetTime(Text text ,float time) { // Convert Second to Time for showing tho user interface
		// Under an hour this shows MM:SS, otherwise HH:MM:SS. Example: 3725 seconds shows
		// 01:02:05.
		if (time < 3600) {
			var minutes = (int)(time / 60);
			var seconds = (int)(time - (minutes * 60));
			text.text = minutes.ToString ("00") + ":" + seconds.ToString("00");
		}
		else {
			System.TimeSpan t = System.TimeSpan.FromSeconds(time);
			text.text = string.Format("{0:D2}:{1:D2}:{2:D2}", t.Hours, t.Minutes,t.Seconds);
		}
	}
}
