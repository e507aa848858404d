/*
 * Regenerates player lives on a real-time clock and tracks the 24-hour window opened by the
 * RealMoneyBuyPP flag, keeping both in PlayerPrefs. Start seeds the prefs on first run and loads
 * the next-life deadline. Update compares that deadline with the clock each frame and grants lives
 * through AddPlayerLife. The count itself is gamePP in Main's user data, capped by maxPP, and is
 * copied to PlayerPrefs and playerLife on each change.
 */
using UnityEngine;

/// <summary>
/// Counts lives up on a timer stored in PlayerPrefs as seconds since DateTime.MinValue, so the
/// count survives restarts and the turn of the year.
/// </summary>
public class PPAdder : ZallalinComponent
{
	public int playerLife;//生命
	public float nowLifeWaitTime;//每生命回复等待时间
	private double lastLifeTime;//每生命回复计算时间
	private float oneLifeWaitTime;//每生命回复等待时间
	public float RemainTime_24Hour;//24小時限定生命剩余时间
	private double futureTime_24Hour;	//24小時限定生命上次结束读秒时间
	public bool waitToAddOne = true;//是不是等待生命回复
	private float WaitTime_24Hour = 3600*24;//24小时限定剩余时间 
	private static PPAdder sington;

	
	/// <summary>
	/// The first call creates the instance on a GameObject that survives scene loads; later calls
	/// return that same instance.
	/// </summary>
	public static PPAdder GetSington ()
	{
		if (sington == null) {
			GameObject go = new GameObject ();
			go.name = "PPAdderSington";
			DontDestroyOnLoad (go);
			sington = go.AddComponent<PPAdder> ();
			
		}
		return sington;
	}
	
	
	void Start ()
	{

		oneLifeWaitTime = Main.Sington ().GetUserData ().ppAddTime;
		// Runs only on first launch. It seeds the lives from gamePP, a next-life deadline one wait
		// from now, and a 24-hour deadline counted as day-of-year seconds plus time of day.
		if (PlayerPrefs.GetInt ("fristStart_Life", 0) == 0) {
			PlayerPrefs.SetInt ("fristStart_Life", 1);
			PlayerPrefs.SetInt ("playerLife", Main.Sington ().GetUserData ().gamePP);
			PlayerPrefs.SetString ("lastRemainTime", (System.DateTime.Now.Subtract (System.DateTime.MinValue).TotalSeconds + oneLifeWaitTime).ToString ());
			PlayerPrefs.SetString ("futureTime_24Hour", (System.DateTime.Now.DayOfYear * 3600 * 24 + System.DateTime.Now.TimeOfDay.TotalSeconds + WaitTime_24Hour).ToString ());
			PlayerPrefs.SetInt ("RealMoneyBuyPP", 0);
			
			
		}
		lastLifeTime = double.Parse (PlayerPrefs.GetString ("lastRemainTime")); 
		playerLife = PlayerPrefs.GetInt ("playerLife");
	}
	

	void Update ()
	{
		if (waitToAddOne) {
			
			float remainTime = (float)(lastLifeTime - (System.DateTime.Now.Subtract (System.DateTime.MinValue).TotalSeconds));
			
			
			// More than one full wait overdue. For example, with a wait of 300 and remainTime of
			// -1000, (int)3.33 grants 3 lives, and the leftover 100 seconds are dropped when the
			// deadline restarts from now.
			if (remainTime < -oneLifeWaitTime) {
				int life = (int)Mathf.Abs (remainTime / oneLifeWaitTime);
				
				AddPlayerLife (life);
				PlayerPrefs.SetString ("lastRemainTime", (System.DateTime.Now.Subtract (System.DateTime.MinValue).TotalSeconds + oneLifeWaitTime).ToString ());
				lastLifeTime = double.Parse (PlayerPrefs.GetString ("lastRemainTime"));
				
			} else {
				if (remainTime <= 0) {
					AddPlayerLife (1);
					PlayerPrefs.SetString ("lastRemainTime", (System.DateTime.Now.Subtract (System.DateTime.MinValue).TotalSeconds + oneLifeWaitTime).ToString ());
					lastLifeTime = double.Parse (PlayerPrefs.GetString ("lastRemainTime"));
				
				}
			 
				// This value is taken before any restart, so it can be zero or negative on the
				// frame a life is granted. The catch-up branch above leaves it unchanged.
				nowLifeWaitTime = remainTime;
			}
		}
		
		if (PlayerPrefs.GetInt ("RealMoneyBuyPP") == 1) {
			
			// Uses the same day-of-year scale as the stored deadline. Clearing the flag stops the
			// countdown but leaves RemainTime_24Hour at its last value.
			float time_24hour = (float)(double.Parse (PlayerPrefs.GetString ("futureTime_24Hour")) - (System.DateTime.Now.DayOfYear * 3600 * 24 + System.DateTime.Now.TimeOfDay.TotalSeconds));
			
			RemainTime_24Hour = time_24hour;
			if (time_24hour <= 0) {
				
				PlayerPrefs.SetInt ("RealMoneyBuyPP", 0);
			
			}
			
		}
	}
	
	public void AddPlayerLife (int i)
	{
		// At or above maxPP nothing changes, not even playerLife. Otherwise the sum is clamped:
		// gamePP 3, maxPP 5 and i of 4 give 5.
		if (Main.Sington ().GetUserData ().gamePP < Main.Sington ().GetUserData ().maxPP) {
			if (Main.Sington ().GetUserData ().gamePP + i < Main.Sington ().GetUserData ().maxPP) {
				Main.Sington ().GetUserData ().gamePP += i;
			} else {
				Main.Sington ().GetUserData ().gamePP = Main.Sington ().GetUserData ().maxPP;
			}

			PlayerPrefs.SetInt ("playerLife", Main.Sington ().GetUserData ().gamePP);
			playerLife = PlayerPrefs.GetInt ("playerLife");
		}
	}
	
	public void DecreasePLayerLife ()
	{
		// The count never goes below zero, and it is written back even when it is unchanged.
		if (Main.Sington ().GetUserData ().gamePP > 0) {
			Main.Sington ().GetUserData ().gamePP--;
		} else {
			Main.Sington ().GetUserData ().gamePP = 0;
		}
		
		PlayerPrefs.SetInt ("playerLife", Main.Sington ().GetUserData ().gamePP);
		playerLife = PlayerPrefs.GetInt ("playerLife");
		
	}
}
