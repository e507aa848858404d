/*
 * SetButtonInfo sets the label, product key and success callback; OnRealMoneyBuy starts billing
 * for that key, and BuySucceeded runs the callback and, with isRemoveAD set, stops interstitial
 * and banner ads.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class RealMoneyBuyButton : ZallalinComponent
{

    public Text adStateAvailableText;

    public string key;

    public Action availableAction;

    public bool isRemoveAD = true;

    public void SetButtonInfo(string info,string key,Action succeedEvent)
    {
        this.key = key;


        adStateAvailableText.text = info;

        availableAction = succeedEvent;
    }
    

   public  void OnRealMoneyBuy()
    {
        ZallalinSDK.Instance().BillItem(this, key);
    }
   public override void BuySucceeded()
    {
        // Throws NullReferenceException if no callback was set.
        availableAction();
        if (isRemoveAD)
        {
            ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();
            ZallalinSDK.Instance().CloseAdMobeBannerAllTheTime();
        }
    }

}
