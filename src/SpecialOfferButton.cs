/*
 * Bills the configured item. On success it adds AddCoin to money, optionally stops interstitial
 * ads, and hides the special panel.
 */
using UnityEngine;

public class SpecialOfferButton : ZallalinComponent
{
	public string key;
	public int AddCoin;
	public bool removeAd;
	
	
	public void ClickBuy()
	{
		ZallalinSDK.Instance().BillItem(this, key);
	}
	
	public override void BuySucceeded ()
	{
		Main.Sington().GetUserData().money+= AddCoin;
		Debug.Log("BuyOK");
		if(removeAd)
		{
			ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();
		}
		
		UITween.HideTween("SpecialPanel");
	}
}
