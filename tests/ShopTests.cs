/*
 * Tests for the garage shop and the two offers around it. The tests open the shop from the menu
 * and read each pack's coins and price. Purchases go to billing; by default billing refuses them,
 * and setting purchaseSucceeds makes it accept them. Paid packs add coins, and the remove-ads pack
 * also turns interstitials off. The timed special offer cycles between waiting, showing with a
 * countdown, and hiding, driven by saved times that the test moves by hand.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// Pack paths all start under the shop window's Packs child.
    /// </summary>
    const string Packs = "ShopWindow(Clone)/Packs/";

    [Fact]
    public void Shop_OpensFromTheMenu_PacksShowCoinsAndPrice_BuyingIsRefused_CoinsUnchanged()
    {
        var g = GarageScene.Open();
        g.Run("click Canvas/Menu/Shop", "wait 0.5");
        Assert.True(g.ShopOpen());
        // Opening the shop clears the menu's "New" badge and hides the menu.
        Assert.False(g.Active("Canvas/Menu/Shop/New"));
        Assert.False(g.Shown("Canvas/Menu"));
        Assert.Equal("1000", g.Label(Packs + "Pack1/Coins"));
        Assert.Equal("$0.99", g.Label(Packs + "Pack1/Price"));
        Assert.Equal("40000", g.Label(Packs + "Pack4/Coins"));
        Assert.Equal("$19.99", g.Label(Packs + "Pack4/Price"));
        Assert.Equal("$2.99", g.Label(Packs + "RemoveAds/Price"));

        // All three buy buttons reach billing and are refused, so the coins stay at 1000 and
        // interstitials stay on.
        g.Run("click " + Packs + "Pack1/Buy", "click " + Packs + "RemoveAds/Buy", "click ShopWindow(Clone)/SpecialOffer/SpecialOfferItem(Clone)/Buy", "frames 2");
        Assert.Contains("[billing] Coins1000_0.99: not paid", g.Text);
        Assert.Contains("[billing] RemoveAds_2.99: not paid", g.Text);
        Assert.Contains("[billing] SpecialOffer_1.99: not paid", g.Text);
        Assert.Equal(1000, g.User.money);
        Assert.True(ZallalinSDK.Instance().isAdmobInterstitialOpen);

        g.Run("click Canvas/Back", "wait 0.5");
        Assert.False(g.ShopOpen());
        Assert.True(g.Shown("Canvas/Menu"));
    }

    [Fact]
    public void PaidPacks_AddTheirCoins_TheRemoveAdsPackAlsoEndsInterstitials()
    {
        var g = GarageScene.Open();
        g.Run("click Canvas/Menu/Shop", "frames 2");
        // From here billing accepts purchases.
        ZallalinSDK.Instance().purchaseSucceeds = true;
        g.Run("click " + Packs + "Pack2/Buy");
        // Pack2 adds 6000 coins, taking 1000 to 7000.
        Assert.Equal(7000, g.User.money);
        Assert.True(ZallalinSDK.Instance().isAdmobInterstitialOpen);
        // The remove-ads pack adds 3000 coins, taking 7000 to 10000, and turns interstitials off.
        g.Run("click " + Packs + "RemoveAds/Buy");
        Assert.Equal(10000, g.User.money);
        Assert.False(ZallalinSDK.Instance().isAdmobInterstitialOpen);
    }

    [Fact]
    public void RemoveAdsButton_OpensTheShopOnlyWhileInterstitialsAreOn()
    {
        var g = new TestGame("int daily_days 1", "int daily_go 1");
        // Interstitials are off before the Garage loads.
        ZallalinSDK.Instance().isAdmobInterstitialOpen = false;
        g.Run("load Garage", "frames 2", "click Canvas/Menu/RemoveAds", "frames 2");
        Assert.False(g.ShopOpen());
        // With interstitials off, the RemoveAds button is dimmed to a red channel of 0.5 and opens
        // nothing.
        Assert.Equal(0.5f, g.Find("Canvas/Menu/RemoveAds").GetComponent<Image>().color.r);

        ZallalinSDK.Instance().isAdmobInterstitialOpen = true;
        // Once interstitials are on, the same button opens the shop and hides the menu.
        g.Run("click Canvas/Menu/RemoveAds", "wait 0.5");
        Assert.True(g.ShopOpen());
        Assert.False(g.Shown("Canvas/Menu"));
    }

    [Fact]
    public void SpecialOffer_WaitsThenShowsWithItsCountdownThenHides_PanelOpensAndCloses_PurchaseRefused()
    {
        var g = GarageScene.Open();
        var offer = g.Find("Canvas/SpecialOffer").GetComponent<SpecialOfferTime>();
        // In a fresh garage the offer waits: it is scaled to zero and the wait label counts down
        // from 59:59.
        Assert.True(offer.CanUpdateTime());
        Assert.Equal(Vector3.zero, offer.transform.localScale);
        Assert.Equal("59:59", g.Label("Canvas/OfferWait"));

        // An hour later (the saved time of the next showing has passed): the offer shows for half an hour.
        g.Run("setpref string lastRemainTime_SpecialOffer 0", "load Garage", "frames 2");
        offer = g.Find("Canvas/SpecialOffer").GetComponent<SpecialOfferTime>();
        // While the offer shows, its timer is not in the waiting state. Both the badge and the
        // panel count down from 29:59.
        Assert.False(offer.CanUpdateTime());
        Assert.Equal(Vector3.one, offer.transform.localScale);
        Assert.Equal("29:59", g.Label("Canvas/SpecialOffer/Time"));
        Assert.Equal("29:59", g.Label("Canvas/SpecialPanel/Time"));

        Assert.False(g.Shown("Canvas/SpecialPanel"));
        g.Run("click Canvas/SpecialOffer", "wait 0.5");
        Assert.True(g.Shown("Canvas/SpecialPanel"));
        // The offer's purchase is refused, and the panel stays open with the coins unchanged.
        g.Run("click Canvas/SpecialPanel/Buy", "frames 2");
        Assert.Contains("[billing] SpecialOffer_1.99: not paid", g.Text);
        Assert.Equal(1000, g.User.money);
        Assert.True(g.Shown("Canvas/SpecialPanel"));
        g.Run("click Canvas/SpecialPanel/Close", "wait 0.5");
        Assert.False(g.Shown("Canvas/SpecialPanel"));

        // Half an hour later: hidden again, waiting for the next showing.
        g.Run("setpref string futureTime_30min 0", "frames 2");
        Assert.True(offer.CanUpdateTime());
        Assert.Equal(Vector3.zero, offer.transform.localScale);
    }
}
