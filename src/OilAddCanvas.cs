/*
 * Drives the oil refill panel: it shows the ad reward percentage and price, masks the ad and buy
 * buttons according to purchase and fullness state, and refreshes two countdown texts every frame.
 * A rewarded video and a real-money purchase both end by refilling oil through OilAdder and hiding
 * the "oilAddPanel" tween. Start wires the ad button callbacks and registers CheckBuyState with
 * NotificationCenter, so posts of that name re-evaluate the masks.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class OilAddCanvas : ZallalinComponent {

    public float watchAdAwardPesent = 50f;
    /// <summary>
    /// 跳出廣告視窗的按鈕
    /// </summary>
    public RewardWatchAdButton WatchReward;

    /// <summary>
    /// 廣告界面Mask
    /// </summary>
    public GameObject watchADsMask;

    public GameObject buyButtonMask;

    public GameObject buyButton;

    public GameObject waitBuyButton;

    public Text remainTime_24Hour;

    public Text remainTime_OneLife;

    public Text watchAdAwardPesentText;

    public GameObject garageButton;

    public Text realMoneyText;

    public string oilPrice = "$1.99";

    public string oilKey = "OilKey_2.99";

    private void Start () {
        if (WatchReward != null)
        {
            // A finished ad grants the reward; a click on the available button starts the video
            // through the SDK for that button.
            WatchReward.finishWatchAdAction = SuccessWatchADs;
            WatchReward.availableActionButton = OnClickWatchVideo;
        }

        CheckBuyState();
        NotificationCenter.DefaultCenter.AddObserver(this, "CheckBuyState");
        StartFreshData();
    }

    public void StartFreshData() {
        if (watchAdAwardPesentText != null) {
            watchAdAwardPesentText.text = watchAdAwardPesent.ToString() + "%";
        }
        realMoneyText.text = oilPrice.ToString();
    }

    public void CheckBuyState() {
        // Three states: after a purchase, the wait button and both masks are shown and the
        // OilShowPanel button is hidden; with full oil, only both masks are shown; otherwise all
        // three are hidden.
        if (PlayerPrefs.GetInt(OilAdder.GetSington().realMoneyBuy_Oil) == 1) {
            waitBuyButton.SetActive(true);
            watchADsMask.SetActive(true);
            buyButtonMask.SetActive(true);
            UnityEngine.Object.FindObjectOfType<OilShowPanel>().button.SetActive(false);

        }
        else if (OilAdder.GetSington().OilIsFull()) {
            waitBuyButton.SetActive(false);
            watchADsMask.SetActive(true);
            buyButtonMask.SetActive(true);
        }
        else {
            waitBuyButton.SetActive(false);
            watchADsMask.SetActive(false);
            buyButtonMask.SetActive(false);
        }
    }

    public void Update()
    {
        FreshTime();
    }

    public void FreshTime() {
        // When oil is full, the per-refill countdown shows zero instead of the remaining time.
        if (!OilAdder.GetSington().OilIsFull())
        {
            OilAdder.GetSington().SetTime(remainTime_OneLife, OilAdder.GetSington().remainAddoilTime);
        }
        else {
            OilAdder.GetSington().SetTime(remainTime_OneLife, 0f);
        }

        OilAdder.GetSington().SetTime(remainTime_24Hour, OilAdder.GetSington().RemainTime_24Hour);
    }

    public void OnRealMoneyBuy() {
        ZallalinSDK.Instance().BillItem(this, oilKey);
    }

    /// <summary>
    /// Runs after billing for oilKey succeeds; the stored flag of 1 makes CheckBuyState show the
    /// waiting state.
    /// </summary>
    public override void BuySucceeded() {
        MasterAudio.PlaySound("Buy");
        PlayerPrefs.SetInt(OilAdder.GetSington().realMoneyBuy_Oil, 1);
        PlayerPrefs.SetString(OilAdder.GetSington().futureTime_24Hour_Oil, ((DateTime.Now.DayOfYear * 86400) + (99999d * DateTime.Now.TimeOfDay.TotalSeconds) + 86400).ToString());
        // A purchase refills by the user's MaxOil, unlike the ad reward.
        OilAdder.GetSington().WatchADsdPlayerLife(Main.Sington().GetUserData().MaxOil);
        UITween.HideTween("oilAddPanel");
        buyButtonMask.SetActive(true);
        CheckBuyState();
    }

    private void SuccessWatchADs() {
        MasterAudio.PlaySound("Buy");
        // With the default of 50, the label reads "50%" and 50 is passed as the refill amount.
        OilAdder.GetSington().WatchADsdPlayerLife(watchAdAwardPesent);
        UITween.HideTween("oilAddPanel");
    }

    private void OnClickWatchVideo(RewardWatchAdButton target) {
        ZallalinSDK.Instance().WatchRewardUnityVideoAd(target);
    }

    public void OnClose() {
        // Closing sets the OilAdder postOnBuyOil flag before hiding the panel.
        OilAdder.GetSington().postOnBuyOil = true;
        UITween.HideTween("oilAddPanel");
    }

    public void OnGarage() {
        Loading.LoadScene("Garage", "Loading", false);
    }
}
