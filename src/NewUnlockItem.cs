/*
 * An unlock prompt that shows a coin price and either a watch-ad button or a real-money button.
 * Each setup method stores the coin purchase callback and triggers the prompt tweens; HideButton
 * hides both.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class NewUnlockItem : MonoBehaviour
{
    public string UIAnimationName = "ItemUnlock";
    public string RealUIAnimationName = "RealBuy";
    public Text MoneyText;
    public RewardWatchAdButton watchbutton;
    public RealMoneyBuyButton realmoneybutton;
    /// <summary>
    /// 购买回调
    /// </summary>
    public System.Action buyAction;
    public void BuyItem() {
        // Calls whichever callback the latest setup call stored; if neither setup method has run,
        // the delegate is null and the call throws.
        buyAction();
    }
    public void SetMoneyButton(string money, Action buyevent, Action watchevent) {
        MoneyText.text = money;
        buyAction = buyevent;
        // Pressing the ad button starts a rewarded video through the SDK singleton, with the
        // button as its target; watchevent is kept as the button's finish action.
        watchbutton.availableActionButton = OnWatchVideo;
        watchbutton.finishWatchAdAction = watchevent;
        UITween.SetTweenTarget(UIAnimationName);
        UITween.SetTweenShow(RealUIAnimationName);
    }
    void OnWatchVideo(RewardWatchAdButton target) {
        ZallalinSDK.Instance().WatchRewardUnityVideoAd(target);
    }
    public void SetRealMoneyButton(string money, string key,string realmoney, Action buyevent, Action realbuy) {
        MoneyText.text = money;
        buyAction = buyevent;
        realmoneybutton.SetButtonInfo(realmoney, key, realbuy);
        UITween.SetTweenTarget(UIAnimationName);
        UITween.SetTweenTarget(RealUIAnimationName);
    }
    public void HideButton()
    {
        UITween.SetTweenHide(UIAnimationName);
        UITween.SetTweenHide(RealUIAnimationName);
    }
}
