/*
 * Panel for refilling lives. It shows PPAdder's one-life and 24-hour countdowns and masks the ad
 * and purchase buttons according to purchase state and life count. It destroys itself after a
 * successful purchase, a rewarded ad, or a close.
 */
using UnityEngine;
using UnityEngine.UI;

public class PPAdderCanvas : ZallalinComponent {

	public RewardWatchAdButton WatchReward;
	
	public GameObject watchADsMask;
	public GameObject buyButtonMask;
	
	public GameObject buyButton;
	public GameObject waitBuyButton;
	
	public Text remainTime_24Hour;
	public Text remainTime_OneLife;
	
	void Start () {

		if (WatchReward != null) {
			WatchReward.finishWatchAdAction = SuccessWatchADs;
			WatchReward.availableActionButton = OnClickWatchVideo;
		}
		
		CheckBuyState ();
		
		// Registers under the name "CheckBuyState" so the button masks can be refreshed from
		// elsewhere.
		NotificationCenter.DefaultCenter.AddObserver (this, "CheckBuyState");
		
	}

	public void CheckBuyState () {

		// While the purchase window runs, the waiting button is shown and only the ad button is
		// masked. Otherwise both buttons are masked at 10 or more lives.
		if (PlayerPrefs.GetInt ("RealMoneyBuyPP") == 1) {
			waitBuyButton.SetActive(true);
			
			watchADsMask.SetActive(true);
			buyButtonMask.SetActive(false);
			
		} else {
			waitBuyButton.SetActive(false);
			
			if (PPAdder.GetSington().playerLife >= 10){

				watchADsMask.SetActive(true);
				buyButtonMask.SetActive(true);

			}else{

				watchADsMask.SetActive(false);
				buyButtonMask.SetActive(false);
				
			}

		}

	}

	public void Update () {

		FreshTime ();
	
	}

	public void FreshTime () {
		
		// At full lives the one-life timer reads 00:00.
		if (Main.Sington().GetUserData().gamePP < Main.Sington().GetUserData().maxPP) {
			SetTime (remainTime_OneLife, PPAdder.GetSington ().nowLifeWaitTime);
		} else {
			SetTime (remainTime_OneLife,0);
		}

		SetTime (remainTime_24Hour, PPAdder.GetSington ().RemainTime_24Hour);

	}

	public void OnRealMoneyBuy () {

		ZallalinSDK.Instance ().BillItem (this, "LifeKey_2.99");

	}
	
	public override void BuySucceeded ()
	{

		MasterAudio.PlaySound ("Buy");
		
		PlayerPrefs.SetInt ("RealMoneyBuyPP", 1);
		// Uses the same day-of-year seconds scale that PPAdder's Update compares against. The 10
		// lives are still clamped to maxPP.
		PlayerPrefs.SetString ("futureTime_24Hour", (System.DateTime.Now.DayOfYear * 3600 * 24 + System.DateTime.Now.TimeOfDay.TotalSeconds + 3600 * 24).ToString ());
		PPAdder.GetSington().AddPlayerLife (10);

		Destroy (gameObject);
		
	}

	void SuccessWatchADs () {

		MasterAudio.PlaySound ("Buy");
		
		PPAdder.GetSington().AddPlayerLife (1);
	
		Destroy (gameObject);

	}
	
	void OnClickWatchVideo (RewardWatchAdButton target) {

		ZallalinSDK.Instance ().WatchRewardUnityVideoAd (target);

	}

	public void OnClose () {
	
		Destroy (gameObject);

	}

	void SetTime (Text text, float time)
	{
		
		// Under an hour the time shows as mm:ss, so 125.7 gives 02:05. Otherwise it shows as
		// hh:mm:ss, so 5400 gives 01:30:00.
		if (time < 3600) {
			
			int min = (int)(time / 60);
			int sec = (int)(time - min * 60);
			
			text.text = min.ToString ("00") + ":" + sec.ToString ("00");
			
		} else {
			
			System.TimeSpan t = System.TimeSpan.FromSeconds (time);
			
			text.text = string.Format ("{0:D2}:{1:D2}:{2:D2}", t.Hours, t.Minutes, t.Seconds);
		}
		
	}

}
