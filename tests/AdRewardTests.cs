using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdRewardTests
{
    const string UpgradeAd = "Canvas/Bottom/UpgradePanel/UpgradeButton/WatchAd";

    [Fact]
    public void RewardButtons_FollowTheAdsReadiness_NoAdMeansTheConnectionMessage()
    {
        // The daily prefs mark a start after the first one, so the daily bonus window does not
        // open over the garage.
        var g = new TestGame("int daily_days 1", "int daily_go 1");
        ZallalinSDK.Instance().rewardedVideoReady = false;
        g.Run("load Garage", "frames 2");
        Assert.True(g.Active("Canvas/FreeCoins/NoAd"));
        Assert.False(g.Active("Canvas/FreeCoins/Watch"));
        Assert.True(g.Active(UpgradeAd + "/NoAd"));
        Assert.False(g.Active(UpgradeAd + "/Ready"));
        Assert.Equal("noad", g.Find(UpgradeAd).GetComponent<Image>().sprite.name);

        g.Run("click " + UpgradeAd, "frames 2");
        Assert.Equal("Please check your internet connection", g.Message());
        Assert.DoesNotContain("[ad]", g.Text);
        // Asking for a wheel through an ad fails the same way: no video plays and wheel 5 stays
        // locked.
        g.Run("click Canvas/Bottom/Tabs/WheelTab", "click " + GarageScene.Wheels + "[5]", "frames 2", GarageScene.Ok, "frames 3");
        Assert.DoesNotContain("[ad] rewarded video played", g.Text);
        Assert.False(GarageScene.Car("car1").wheel_list[5].isunlcok);

        ZallalinSDK.Instance().rewardedVideoReady = true;
        // One frame after readiness turns true, the buttons and the sprite switch back, so
        // readiness is read while the scene runs and not only when it loads.
        g.Run("frames 1");
        Assert.True(g.Active("Canvas/FreeCoins/Watch"));
        Assert.False(g.Active("Canvas/FreeCoins/NoAd"));
        Assert.True(g.Active(UpgradeAd + "/Ready"));
        Assert.False(g.Active(UpgradeAd + "/NoAd"));
        Assert.Equal("ad", g.Find(UpgradeAd).GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void FreeCoins_AFinishedAdGivesItsRewardOnce()
    {
        var g = GarageScene.Open();
        // Two clicks before the frames run play two ads but pay only one 100-coin reward: money
        // goes from 1000 to 1100, and one watch is counted.
        g.Run("click Canvas/FreeCoins/Watch", "click Canvas/FreeCoins/Watch", "frames 2");
        Assert.Equal(2, g.Output.Count(l => l == "[ad] rewarded video played"));
        Assert.Equal(1100, g.User.money);
        Assert.Equal(1, PlayerPrefs.GetInt("FreeCoinsCanWatchTimes"));

        g.Run("wait 1", "click Canvas/FreeCoins/Watch", "frames 2");
        Assert.Equal(1200, g.User.money);
    }

    [Fact]
    public void FreeCoins_WaitAfterThreeWatches_KeptAcrossRestart_BackAfterTheWait()
    {
        var g = GarageScene.Open();
        // Three watches, a second apart, pay 3 × 100 and use up the watches, so the Wait panel
        // shows 10 minutes.
        for (int i = 0; i < 3; i++)
            g.Run("click Canvas/FreeCoins/Watch", "frames 2", "wait 1");
        Assert.Equal(1300, g.User.money);
        Assert.True(g.Active("Canvas/FreeCoins/Wait"));
        Assert.False(g.Active("Canvas/FreeCoins/Watch"));
        Assert.Equal("10", g.Label("Canvas/FreeCoins/Wait/Minutes"));

        // The wait survives a restart because it is stored in prefs, which Restart keeps.
        g.Restart();
        g.Run("load Garage", "frames 2");
        Assert.True(g.Active("Canvas/FreeCoins/Wait"));
        Assert.False(g.Active("Canvas/FreeCoins/Watch"));

        // Ten minutes later (the saved end of the wait has passed).
        g.Run("setpref string FreeCoinsLastReTime 0", "load Garage", "frames 2");
        Assert.True(g.Active("Canvas/FreeCoins/Watch"));
        Assert.False(g.Active("Canvas/FreeCoins/Wait"));
        g.Run("click Canvas/FreeCoins/Watch", "frames 2");
        Assert.Equal(1400, g.User.money);
    }

    [Fact]
    public void HouseAd_StaysHiddenWithNoAdServer()
    {
        var g = GarageScene.Open();
        g.Run("wait 1");
        Transform ad = g.Find("Canvas/housead").transform;
        Assert.Equal(Vector3.zero, ad.localScale);
        Assert.Equal(0f, ad.GetComponent<Image>().color.a);
        Assert.Null(ad.GetComponent<Image>().sprite);
        Assert.DoesNotContain("[exception]", g.Text);
    }

    [Fact]
    public void RateButton_OpensTheStorePage()
    {
        var g = GarageScene.Open();
        g.Run("click Canvas/Menu/Rate");
        Assert.Contains("[sound] Menu_Click01", g.Text);
        Assert.Single(EngineHost.OpenedUrls);
        Assert.Contains("play.google.com", EngineHost.OpenedUrls[0]);
    }
}
