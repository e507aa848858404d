// Stand-in for the Zallalin ads and billing SDK: no store and no ad server here; calls are kept and printed.
using System.Collections;
using UnityEngine;

public class ZallalinComponent : MonoBehaviour
{
    public virtual void BuySucceeded()
    {
    }

    public virtual void OnUnityVideoAdCompleted()
    {
    }

    public virtual void FreashData()
    {
    }
}

public class ZallalinSDK
{
    static ZallalinSDK instance;

    public bool purchaseSucceeds;
    public bool rewardedVideoReady = true;
    public bool isAdmobInterstitialOpen = true;
    public bool isHouseadOpen;

    public static ZallalinSDK Instance()
    {
        return instance ?? (instance = new ZallalinSDK());
    }

    public void BillItem(ZallalinComponent target, string key)
    {
        if (!purchaseSucceeds)
        {
            EngineHost.Print("[billing] " + key + ": not paid: purchase not completed (no store here)");
            return;
        }
        EngineHost.Print("[billing] " + key + ": paid");
        target.BuySucceeded();
    }

    public bool IsRewardUnityVideoAdReady()
    {
        return rewardedVideoReady;
    }

    public void WatchRewardUnityVideoAd(ZallalinComponent target)
    {
        if (!rewardedVideoReady)
        {
            EngineHost.Print("[ad] no rewarded video ready: nothing played");
            return;
        }
        EngineHost.Print("[ad] rewarded video played");
        target.StartCoroutine(CompleteVideo(target));
    }

    static IEnumerator CompleteVideo(ZallalinComponent target)
    {
        yield return null;
        target.OnUnityVideoAdCompleted();
    }

    public void CloseAdMobeInterstitialAllTheTime()
    {
        isAdmobInterstitialOpen = false;
        EngineHost.Print("[ad] interstitial ads closed for good");
    }

    public void CloseAdMobeBannerAllTheTime()
    {
        EngineHost.Print("[ad] banner ads closed for good");
    }

    public void ShowInterstisialAdmob(string placement)
    {
        EngineHost.Print(isAdmobInterstitialOpen ? "[ad] interstitial shown" : "[ad] interstitial skipped (closed)");
    }

    public void change_priority(int priority)
    {
        EngineHost.Print("[ad] priority " + priority);
    }
}
