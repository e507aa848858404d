/*
 * Cycles a special offer between a hidden wait and a visible showing, keeping both deadlines and a
 * show flag in PlayerPrefs so the cycle continues across restarts. While the flag is 0, Update
 * counts down to the wait deadline; reaching it sets the flag and fixes when the showing ends.
 * While the flag is 1, the offer is scaled visible and shows its remaining time until it expires
 * and the flag clears.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialOfferTime : MonoBehaviour {

	private string	lastRemainTime="lastRemainTime_SpecialOffer";
	private string	futureTime_30min = "futureTime_30min";
	
	private	double _lastRemainTime;
	private string SpecialOfferShowFlag = "SpecialOfferShowFlag";
	
	private double futureTime_24Hour;
	
	public Text remainTime;
	public Text remainTime2;
	public Text remainShowTime;
	
	public float waitTime = 3600;
	public float showTime = 1800;
	
	void Start () {
		
		if (PlayerPrefs.GetInt ("fristStart_SpecialOffer", 0) == 0)
		{
			
			PlayerPrefs.SetInt ("fristStart_SpecialOffer", 1);
			
			PlayerPrefs.SetInt (SpecialOfferShowFlag, 0);
			
			// The show end seeded here is replaced when the first wait ends.
			PlayerPrefs.SetString (lastRemainTime, (System.DateTime.Now.Subtract (System.DateTime.MinValue).TotalSeconds + waitTime).ToString ());
			
			PlayerPrefs.SetString (futureTime_30min,  (System.DateTime.Now.Subtract (System.DateTime.MinValue).TotalSeconds + showTime).ToString());
			
		}
		
		_lastRemainTime = double.Parse (PlayerPrefs.GetString (lastRemainTime));
		
	}

	void Update () {

		if (CanUpdateTime ()) {
			
			hideSpecialOffer(false);
			
			float time = (float)(_lastRemainTime - (System.DateTime.Now.Subtract (System.DateTime.MinValue).TotalSeconds));

			// Only this text is optional. remainTime and remainTime2 are set without a check.
			if(remainShowTime!=null)
			{
				SetTime (remainShowTime, time);
			}
			
			if (time <= 0) {
				
				PlayerPrefs.SetInt (SpecialOfferShowFlag, 1);
				
				// The next wait counts from the start of this showing. With waitTime 3600 and
				// showTime 1800, the new deadline is 5400 seconds out, one hour after this showing
				// ends.
				PlayerPrefs.SetString (lastRemainTime, (System.DateTime.Now.Subtract (System.DateTime.MinValue).TotalSeconds + showTime + waitTime).ToString ());
				_lastRemainTime = double.Parse (PlayerPrefs.GetString (lastRemainTime));
				
				PlayerPrefs.SetString (futureTime_30min, (System.DateTime.Now.Subtract (System.DateTime.MinValue).TotalSeconds + showTime).ToString ());
				
			}
			
		}else{
		
			showSpecialOffer();
			
			float time_30min = (float)(double.Parse (PlayerPrefs.GetString (futureTime_30min)) - (System.DateTime.Now.Subtract (System.DateTime.MinValue).TotalSeconds));
			
			SetTime (remainTime, time_30min);
			
		    SetTime (remainTime2, time_30min);
			
			if (time_30min <= 0) {
				
				PlayerPrefs.SetInt (SpecialOfferShowFlag, 0);
				
				hideSpecialOffer(false);
			}
			
		}
		
	}

	public void OnShow ()
	{

		UITween.ShowTween ("SpecialPanel");

	}
	
	public void OnClose ()
	{

		UITween.HideTween ("SpecialPanel");

	}

	public bool CanUpdateTime ()
	{
		
		// A missing key reads as 0, so the countdown runs.
		if (PlayerPrefs.GetInt (SpecialOfferShowFlag) == 1)
		{
			return false;
		}
		
		return true;
		
	}
	
	public void showSpecialOffer ()
	{
		
		if (transform.localScale != Vector3.one) {
			
			transform.localScale = Vector3.one;
		}
	}
	
	public void hideSpecialOffer (bool bol = true)
	{
		
		// Repeated per-frame calls hide the offer only once, until showSpecialOffer restores the
		// scale. Passing false hides it through SetTweenHide instead of OnClose.
		if (transform.localScale != Vector3.zero) {
			
			transform.localScale = Vector3.zero;
			
			if (bol)
			{
				OnClose ();
			} else {
				UITween.SetTweenHide ("SpecialPanel");
			}
			
		}
	}
	
	public void SetTime (Text text, float time)
	{
		
		if (time < 3600) {
			
			int min = (int)(time / 60);
			int sec = (int)(time - min * 60);
			
			text.text =   min.ToString ("00") + ":" + sec.ToString ("00");
			
		} else {
			
			System.TimeSpan t = System.TimeSpan.FromSeconds (time);
			
			text.text = string.Format ("{0:D2}:{1:D2}:{2:D2}", t.Hours, t.Minutes, t.Seconds);
		}
		
	}


}
