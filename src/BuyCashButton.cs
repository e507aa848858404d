/*
 * Sells a coin pack through the SDK, which gets this component as the purchase receiver.
 * BuySucceeded adds AddCoin to the user's money and, when removeAd is set, stops interstitials.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyCashButton:ZallalinComponent
{
	public string key;
    public int AddCoin;
    public float price;
    public bool removeAd;
    public UnityEngine.UI.Text coinText;
    public UnityEngine.UI.Text priceText;
    public string priceTextHead = "$";

    // Use this for initialization
    void Start () {
		
	}
		
	
	[ContextMenu("FillInfo")]
	public void FillInfo()
    {
        coinText.text = AddCoin.ToString();
        // Two decimals, so a price of 0.99 shows as "$0.99".
        priceText.text = priceTextHead + price.ToString("f2");
    }

    public void ClickBuy() {
		ZallalinSDK.Instance().BillItem(this,key);
	}

	public override void BuySucceeded()
	{
		Main.Sington ().GetUserData ().money += AddCoin;//加钱
		Debug.Log("BuyOK");
        if (removeAd)
        {
            ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();
        }
    }
}
