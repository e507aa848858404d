/*
 * Drives the garage scene through a scripted TestGame and checks what a user would see and what
 * gets saved. The GarageScene helpers open the scene with seeded preferences and read UI state by
 * object path. GarageTests then clicks through browsing, buying, upgrading, customising, menus and
 * camera control. It asserts coin balances, car levels, labels and lock icons. Several tests
 * restart the game and reload the scene to prove the changes were persisted rather than only held
 * in memory.
 */
using System.Linq;
using GameDataEditor;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The garage as a user meets it: opened straight from its scene, with the daily bonus already seen.
public static class GarageScene
{
    /// <summary>
    /// Script commands that press the Yes or Ok button of the dialog clone currently on screen;
    /// tests append them after a click that raises a dialog.
    /// </summary>
    public const string Yes = "click Dialog(Clone)/Root/Yes", Ok = "click Dialog(Clone)/Root/Ok";
    /// <summary>
    /// Path prefixes for the car, paint and wheel list entries; callers append an index such as
    /// "[1]" to pick an entry, counting from zero.
    /// </summary>
    public const string CarList = "Canvas/Bottom/CarList/Plane/ItemListInfo_", Paints = "Canvas/Bottom/PaintList/Plane/ItemListInfo_", Wheels = "Canvas/Bottom/WheelList/Plane/ItemListInfo_";

    /// <summary>
    /// Each preference string is a type, a key and a value, for example "int UserData_money 200".
    /// The two daily-bonus entries are appended after the caller's own. The scene then gets five
    /// frames to finish its start-up before any assertion.
    /// </summary>
    public static TestGame Open(params string[] prefs)
    {
        var g = new TestGame(prefs.Concat(new[] { "int daily_days 1", "int daily_go 1" }).ToArray());
        g.Run("load Garage", "frames 5");
        return g;
    }

    // A UITween object at its shown place (tweens take 0.3 s).
    public static bool Shown(this TestGame g, string path)
    {
        // Callers wait at least 0.5 s after the action that moves the object, so the 0.3 s tween
        // has settled before the positions are compared.
        GameObject go = g.Find(path);
        return go.GetComponent<RectTransform>().anchoredPosition == go.GetComponent<UITween>().showTargetPosition;
    }

    // The object at path, active or not (GameObject.Find only finds active ones).
    public static bool Active(this TestGame g, string path)
    {
        // The path must contain a slash. The part before the first slash has to name an active
        // root, because it is looked up with Find. The rest is resolved under that root with
        // Transform.Find, which also reaches inactive children.
        int slash = path.IndexOf('/');
        return g.Find(path.Substring(0, slash)).transform.Find(path.Substring(slash + 1)).gameObject.activeSelf;
    }

    public static string Label(this TestGame g, string path) => g.Find(path).GetComponent<UnityEngine.UI.Text>().text;

    public static string Message(this TestGame g) => g.Label("Dialog(Clone)/Root/Message");

    /// <summary>
    /// The null-conditional together with == true makes a missing shop window read as closed
    /// instead of throwing.
    /// </summary>
    public static bool ShopOpen(this TestGame g) => g.Find("ShopWindow(Clone)")?.GetComponent<Shop>().isActivate == true;

    /// <summary>
    /// Reads the car record through the game data store rather than the UI, so it shows what was
    /// saved. The restart tests rely on this.
    /// </summary>
    public static GDECarData Car(string key)
    {
        GDECarData car;
        Main.Sington().GetGameDate().TryGetCustom(key, out car);
        return car;
    }
}

/// <summary>
/// Default state when no preference overrides it: 1000 coins, car1 owned and selected at level 1,
/// every other car locked.
/// </summary>
public class GarageTests
{
    [Fact]
    public void Browse_StartsAtTheUsersCar_ShowsOnlyItsModel_LockAndBarsFollow_ArrowsStopAtTheEnds()
    {
        // Index 1 in the car list is car2. Only its model may be active under BusSpace, and since
        // it is owned, its lock panel stays hidden.
        var g = GarageScene.Open("string UserData_nowcar car2", "int car2_isunlcok 1");
        Assert.Equal(1, Garage.garage.nowCar);
        Assert.Equal(new[] { "Bus2(Clone)" }, ActiveBuses(g));
        Assert.Equal("74/90", g.Label("Canvas/Stats/Speed/Value"));
        Assert.Equal("24/32", g.Label("Canvas/Stats/Handling/Value"));
        Assert.Equal("300", g.Label("Canvas/Bottom/UpgradePanel/UpgradeButton/Upgrade/Price"));
        Assert.False(g.Shown("Canvas/CarLock"));

        g.Run("click Canvas/Right", "wait 0.5");
        Assert.Equal(new[] { "Bus3(Clone)" }, ActiveBuses(g));
        Assert.True(g.Shown("Canvas/CarLock"));
        Assert.Equal("84/100", g.Label("Canvas/Stats/Speed/Value"));
        Assert.Equal("400", g.Label("Canvas/Bottom/UpgradePanel/UpgradeButton/Upgrade/Price"));

        // The first Right click moved to car3. These five clicks reach car6 after three steps, so
        // the last two must leave it there. The seven Left clicks then make five moves to car1
        // plus two extra clicks.
        g.Run("click Canvas/Right", "click Canvas/Right", "click Canvas/Right", "click Canvas/Right", "click Canvas/Right");
        Assert.Equal("car6", Garage.garage.GetNowCar().Key);
        g.Run("click Canvas/Left", "click Canvas/Left", "click Canvas/Left", "click Canvas/Left", "click Canvas/Left", "click Canvas/Left", "click Canvas/Left", "wait 0.5");
        Assert.Equal("car1", Garage.garage.GetNowCar().Key);
        Assert.Equal(new[] { "Bus1(Clone)" }, ActiveBuses(g));
        Assert.False(g.Shown("Canvas/CarLock"));
    }

    [Fact]
    public void StatBar_PutsItsTargetPoleAtTheTargetsShareOfTheMax()
    {
        var g = GarageScene.Open();
        // Init(200, 50) should put the pole at 50 / 200 of the way from zero to the end point: 100
        // × 0.25 = 25 on x.
        var bar = g.Find("Canvas/Stats/Speed").GetComponent<ImageSlot>();
        bar.targetPoleImage = new GameObject("Pole").AddComponent<UnityEngine.UI.Image>();
        bar.targetPoleEndLocalPosition = new Vector3(100, 0, 0);
        bar.Init(200, 50);
        Assert.Equal(new Vector3(25, 0, 0), bar.targetPoleImage.rectTransform.localPosition);
    }

    /// <summary>
    /// Lists the names of the active children of BusSpace, so a test can check that exactly one car
    /// model is visible.
    /// </summary>
    static string[] ActiveBuses(TestGame g) =>
        Enumerable.Range(0, g.Find("BusSpace").transform.childCount).Select(i => g.Find("BusSpace").transform.GetChild(i).gameObject)
            .Where(b => b.activeSelf).Select(b => b.name).ToArray();

    [Fact]
    public void UnlockHints_FollowTheCoins_AndOnlyForAnOwnedCar()
    {
        // With 200 coins, paint 2 (150) and the upgrade (200) are affordable, which shows that an
        // exact match counts. Wheel 2 (250) is not affordable.
        var g = GarageScene.Open("int UserData_money 200");
        g.Run("frames 2");
        Assert.True(g.Active("Canvas/Bottom/Tabs/PaintTab/Hint"));      // paint 2: 150
        Assert.False(g.Active("Canvas/Bottom/Tabs/WheelTab/Hint"));     // wheel 2: 250
        Assert.True(g.Active("Canvas/Bottom/Tabs/UpgradeTab/Hint"));    // upgrade: 200

        // Changing the balance directly, then waiting, checks that the hints re-evaluate on their
        // own without any click.
        g.User.money = 100;
        g.Run("wait 0.3");
        Assert.False(g.Active("Canvas/Bottom/Tabs/PaintTab/Hint"));
        Assert.False(g.Active("Canvas/Bottom/Tabs/UpgradeTab/Hint"));

        // With any amount of coins, car2 is locked, so none of its items may show a hint.
        g.User.money = 100000;
        g.Run("click Canvas/Right", "wait 0.3");
        Assert.False(g.Active("Canvas/Bottom/Tabs/PaintTab/Hint"));
        Assert.False(g.Active("Canvas/Bottom/Tabs/UpgradeTab/Hint"));
    }

    [Fact]
    public void BuyCar_WithEnoughCoins_TakesThePrice_OpensTheCar_KeptAcrossRestart()
    {
        // Car2 costs 2000, so 2500 coins leave 500. The purchase must also clear car2's lock icon
        // in the list (index 1) while car3's (index 2) stays.
        var g = GarageScene.Open("int UserData_money 2500");
        g.Run("click Canvas/Right", "click Canvas/CarLock/Buy", "frames 2");
        Assert.Equal("Do you wanna buy this vehicle?", g.Message());
        g.Run(GarageScene.Yes, "wait 0.5");
        Assert.Equal(500, g.User.money);
        Assert.True(Garage.garage.GetNowCar().isunlcok);
        Assert.False(g.Shown("Canvas/CarLock"));
        Assert.False(g.Active(GarageScene.CarList + "[1]/Lock"));
        Assert.True(g.Active(GarageScene.CarList + "[2]/Lock"));
        Assert.Contains("[sound] Buy", g.Text);

        // The restart-and-reload sequence proves that both the unlock and the new balance were
        // written to storage, not just changed on screen.
        g.Restart();
        g.Run("load Garage", "frames 5");
        Assert.True(GarageScene.Car("car2").isunlcok);
        Assert.Equal(500, g.User.money);
        Assert.False(g.Active(GarageScene.CarList + "[1]/Lock"));
    }

    [Fact]
    public void BuyCar_PickedInTheList_ShowsBothPrices_RealMoneyIsRefused()
    {
        var g = GarageScene.Open();
        // Selecting car2 from the list shows its coin price and its real-money price side by side.
        g.Run("click " + GarageScene.CarList + "[1]", "wait 0.5");
        Assert.Equal(1, Garage.garage.nowCar);
        Assert.True(g.Shown("Canvas/Unlock/ItemUnlock"));
        Assert.Equal("2000", g.Label("Canvas/Unlock/ItemUnlock/Price"));
        Assert.Equal("$2.99", g.Label("Canvas/Unlock/RealBuy/Price"));

        // Both real-money buttons go to billing, which refuses payment, so two "not paid" lines
        // appear, the car stays locked and the 1000 coins are untouched.
        g.Run("click Canvas/Unlock/RealBuy/Buy", "click Canvas/CarLock/BuyNow", "frames 2");
        Assert.Equal(2, g.Output.Count(l => l.StartsWith("[billing] Car2Key_2.99: not paid")));
        Assert.False(GarageScene.Car("car2").isunlcok);
        Assert.Equal(1000, g.User.money);
    }

    [Fact]
    public void BuyCar_WithTooFewCoins_OffersTheShop_AndTakesNothing()
    {
        var g = GarageScene.Open();
        // 1000 coins are less than car2's 2000. The first Yes accepts the purchase and only
        // produces the shortage dialog. A second Yes is needed to open the shop.
        g.Run("click Canvas/Right", "click Canvas/CarLock/Buy", "frames 2", GarageScene.Yes, "frames 2");
        Assert.Equal("Not enough coins!\nDo you want to buy some?", g.Message());
        Assert.False(g.ShopOpen());
        g.Run(GarageScene.Yes, "frames 2");
        Assert.True(g.ShopOpen());
        Assert.Equal(1000, g.User.money);
        Assert.False(GarageScene.Car("car2").isunlcok);
    }

    [Fact]
    public void Upgrade_TakesThePrice_RaisesTheLevel_BarsFollow_StopsAtLevel5()
    {
        // Each upgrade costs 200 here. Speed appears to follow 60 + 4 × level, so level 2 gives 68
        // and level 5 gives 80. Handling appears to follow 20 + 2 × level, so level 2 gives 24,
        // with a maximum of 30.
        var g = GarageScene.Open("int UserData_money 1000");
        g.Run("click Canvas/Bottom/Tabs/UpgradeTab", "click Canvas/Bottom/UpgradePanel/UpgradeButton/Upgrade", "frames 2");
        Assert.Equal("Do you wanna upgrade this vehicle?", g.Message());
        g.Run(GarageScene.Yes, "frames 2");
        Assert.Equal(800, g.User.money);
        Assert.Equal(2, GarageScene.Car("car1").nowLevel);
        Assert.Equal("68/80", g.Label("Canvas/Stats/Speed/Value"));
        Assert.Equal("24/30", g.Label("Canvas/Stats/Handling/Value"));

        // Three more upgrades move level 2 to level 5 and reduce 800 coins to 200.
        for (int i = 0; i < 3; i++)
            g.Run("click Canvas/Bottom/UpgradePanel/UpgradeButton/Upgrade", "frames 2", GarageScene.Yes, "frames 2");
        Assert.Equal(200, g.User.money);
        Assert.Equal(5, GarageScene.Car("car1").nowLevel);
        Assert.Equal("80/80", g.Label("Canvas/Stats/Speed/Value"));
        g.Run("wait 0.5");
        Assert.False(g.Shown("Canvas/Bottom/UpgradePanel/UpgradeButton"));

        // At the top level, the hidden Upgrade button must do nothing. That is checked by counting
        // dialog log lines before and after a click.
        int dialogs = g.Output.Count(l => l.StartsWith("Dialog :"));
        g.Run("click Canvas/Bottom/UpgradePanel/UpgradeButton/Upgrade", "frames 2");
        Assert.Equal(dialogs, g.Output.Count(l => l.StartsWith("Dialog :")));
        Assert.Equal(200, g.User.money);
    }

    [Fact]
    public void Upgrade_WithTooFewCoins_OffersTheShop_LockedCarCannotBeUpgraded()
    {
        // 150 coins are below the 200 upgrade price, so the car keeps level 1 and the balance
        // stays the same.
        var g = GarageScene.Open("int UserData_money 150");
        g.Run("click Canvas/Bottom/UpgradePanel/UpgradeButton/Upgrade", "frames 2", GarageScene.Yes, "frames 2");
        Assert.Equal("Not enough coins!\nDo you want to buy some?", g.Message());
        g.Run(GarageScene.Yes, "frames 2");
        Assert.True(g.ShopOpen());
        Assert.Equal(1, GarageScene.Car("car1").nowLevel);
        Assert.Equal(150, g.User.money);

        int dialogs = g.Output.Count(l => l.StartsWith("Dialog :"));
        // Car2 is locked, so neither Upgrade nor FullUpgrade may raise a dialog or start a car2
        // billing request.
        g.Run("click Canvas/Right", "click Canvas/Bottom/UpgradePanel/UpgradeButton/Upgrade", "click Canvas/Bottom/UpgradePanel/UpgradeButton/FullUpgrade", "frames 2");
        Assert.Equal(dialogs, g.Output.Count(l => l.StartsWith("Dialog :")));
        Assert.DoesNotContain("Car2FullUpdateKey", g.Text);
    }

    [Fact]
    public void FullUpgrade_ByPurchaseIsRefused_ByTheRewardedAdSetsLevel5()
    {
        var g = GarageScene.Open();
        // Billing refuses the purchase, so the level stays at 1. The rewarded-ad path below
        // reaches level 5 without spending coins.
        g.Run("click Canvas/Bottom/UpgradePanel/UpgradeButton/FullUpgrade", "frames 2");
        Assert.Contains("[billing] Car1FullUpdateKey_0.99: not paid", g.Text);
        Assert.Equal(1, GarageScene.Car("car1").nowLevel);

        g.Run("click Canvas/Bottom/UpgradePanel/UpgradeButton/WatchAd", "frames 2", "wait 0.5");
        Assert.Contains("[ad] rewarded video played", g.Text);
        Assert.Equal(5, GarageScene.Car("car1").nowLevel);
        Assert.Equal("80/80", g.Label("Canvas/Stats/Speed/Value"));
        Assert.False(g.Shown("Canvas/Bottom/UpgradePanel/UpgradeButton"));
        Assert.Equal(1000, g.User.money);
    }

    [Fact]
    public void PaintsAndWheels_OwnedOneIsApplied_LockedOnesUnlockByCoinsOrAd_TooFewCoinsOfferTheShop()
    {
        // Paint3 is pre-owned. Paints[2] is the third paint, so clicking it applies the paint at
        // once. Paints[1] is Paint2, which costs 150 and brings 400 coins down to 250.
        var g = GarageScene.Open("int UserData_money 400", "int car1_Paint3_isunlcok 1");
        PartyBus bus = g.Find("BusSpace/Bus1(Clone)").GetComponent<PartyBus>();
        g.Run("click Canvas/Bottom/Tabs/PaintTab", "click " + GarageScene.Paints + "[2]", "frames 2");
        Assert.Equal("car1_Paint3", GarageScene.Car("car1").nowpaint.Key);
        Assert.Equal("CarTex/car1_Paint3", bus.body.mainTexture.name);

        g.Run("click " + GarageScene.Paints + "[1]", "frames 2");
        Assert.Equal("Do you wanna unlock this paint?\n150", g.Message());
        g.Run(GarageScene.Yes, "frames 2");
        Assert.Equal(250, g.User.money);
        Assert.True(GarageScene.Car("car1").paint_list[1].isunlcok);
        Assert.Equal("CarTex/car1_Paint2", bus.body.mainTexture.name);
        Assert.False(g.Active(GarageScene.Paints + "[1]/Lock"));

        // Wheels[5] is Wheel6. It unlocks by a rewarded ad accepted with Ok, so the balance stays
        // at 250.
        g.Run("click Canvas/Bottom/Tabs/WheelTab", "click " + GarageScene.Wheels + "[5]", "frames 2", GarageScene.Ok, "frames 3");
        Assert.Contains("[ad] rewarded video played", g.Text);
        Assert.Equal("car1_Wheel6", GarageScene.Car("car1").nowwheel.Key);
        Assert.Equal("CarTex/car1_Wheel6", bus.wheel.mainTexture.name);
        Assert.Equal(250, g.User.money);

        // Wheels[2] costs more than the remaining 250. The shortage dialog here says "cash", not
        // "coins", and the wheel stays locked.
        g.Run("click " + GarageScene.Wheels + "[2]", "frames 2", GarageScene.Yes, "frames 2");
        Assert.Equal("Not enough cash!\nDo you wanna buy some?", g.Message());
        g.Run(GarageScene.Yes, "frames 2");
        Assert.True(g.ShopOpen());
        Assert.False(GarageScene.Car("car1").wheel_list[2].isunlcok);

        // After a restart, the Paint2 and Wheel6 chosen above must still be applied to the
        // reloaded bus model.
        g.Restart();
        g.Run("load Garage", "frames 5");
        bus = g.Find("BusSpace/Bus1(Clone)").GetComponent<PartyBus>();
        Assert.Equal("CarTex/car1_Paint2", bus.body.mainTexture.name);
        Assert.Equal("CarTex/car1_Wheel6", bus.wheel.mainTexture.name);
    }

    [Fact]
    public void BoardRack_StandsAtItsShareOfUnlockedBoards_HoweverOftenTheBusIsRefreshed()
    {
        // The three boards are unlocked and the rack scale is set by hand. Clicking the same paint
        // twice refreshes the bus twice, and the rack's y scale must still come out at 1.2, not
        // grow with each refresh.
        var g = GarageScene.Open("int car1_Borad1_isunlcok 1", "int car1_Borad2_isunlcok 1", "int car1_Borad3_isunlcok 1");
        PartyBus bus = g.Find("BusSpace/Bus1(Clone)").GetComponent<PartyBus>();
        bus.lan = new GameObject("Rack").transform;
        bus.lan.localScale = new Vector3(1, 2, 1);
        bus.borads = new[] { new GameObject("Borad1"), new GameObject("Borad2"), new GameObject("Borad3") };
        bus.boradHolders = new[] { new GameObject("Holder1"), new GameObject("Holder2"), new GameObject("Holder3") };
        g.Run("click Canvas/Bottom/Tabs/PaintTab", "click " + GarageScene.Paints + "[0]", "frames 2", "click " + GarageScene.Paints + "[0]", "frames 2");
        Assert.Equal(1.2f, bus.lan.localScale.y, 3);
    }

    [Fact]
    public void PaintList_FollowsTheCurrentCar_ACarWithFewerItemsHidesTheRest()
    {
        // Five Right clicks reach car6. Car6 has no sixth paint or wheel entry, so index 5 is
        // hidden. Going back to car5 has to show that entry again, filled with car5's data.
        var g = GarageScene.Open("int car6_isunlcok 1");
        g.Run("click Canvas/Right", "click Canvas/Right", "click Canvas/Right", "click Canvas/Right", "click Canvas/Right");
        Assert.Equal("car6_Paint2", g.Find(GarageScene.Paints + "[1]").GetComponent<ItemBuyButton>().data.Key);
        Assert.False(g.Active(GarageScene.Paints + "[5]"));
        Assert.False(g.Active(GarageScene.Wheels + "[5]"));
        g.Run("click Canvas/Left");
        Assert.True(g.Active(GarageScene.Paints + "[5]"));
        Assert.Equal("car5_Paint6", g.Find(GarageScene.Paints + "[5]").GetComponent<ItemBuyButton>().data.Key);
    }

    [Fact]
    public void Play_OpensLevelSelect_BackClosesTheWindowThenReturnsToTheCover()
    {
        var g = GarageScene.Open();
        // The first Back only closes the level-select window and stays in Garage. The second Back
        // leaves for the Cover scene within 2.5 s.
        g.Run("click Canvas/Play", "frames 2");
        Assert.True(GameWindowInterface.GetWindow(GameWindow.LevelSelect).isActivate);
        Assert.Equal(GameWindow.LevelSelect, GameWindowInterface.nowWindow);
        g.Run("click Canvas/Back", "frames 2");
        Assert.False(GameWindowInterface.GetWindow(GameWindow.LevelSelect).isActivate);
        Assert.Equal("Garage", SceneManager.GetActiveScene().name);
        g.Run("click Canvas/Back", "wait 2.5");
        Assert.Equal("Cover", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SettingsButton_OpensTheWindow_ItsSoundButtonTurnsItsIcon_ASecondTapCloses()
    {
        var g = GarageScene.Open();
        // Tapping Sound switches only the sound icon to Off, while music stays On. The menu button
        // shows its open sprite for as long as the window exists.
        g.Run("click Canvas/Menu/Setting", "frames 1", "click SettingWindow(Clone)/Sound");
        Assert.NotNull(g.Find("SettingWindow(Clone)/Sound/Off"));
        Assert.NotNull(g.Find("SettingWindow(Clone)/Music/On"));
        Assert.Equal("setting_open", g.Find("Canvas/Menu/Setting").GetComponent<UnityEngine.UI.Image>().sprite.name);
        g.Run("click Canvas/Menu/Setting");
        Assert.Null(g.Find("SettingWindow(Clone)"));
    }

    [Fact]
    public void View_TurnsByTheDrag_ZoomsByAPinchWithinItsLimits_ResetsOnALockedCar()
    {
        var g = GarageScene.Open();
        Transform pivot = g.Find("CameraPivot").transform, camera = pivot.Find("Main Camera");
        // Holding the TX axis at 100 for one second should turn the pivot between 30 and 60
        // degrees of yaw.
        g.Run("axis TX 100", "wait 1", "axis TX 0");
        Assert.InRange(pivot.eulerAngles.y, 30, 60);
        // A large outward pinch drives the camera past its limit, so z is clamped at -8.
        g.Run("pinch Canvas/TouchArea -600");
        Assert.Equal(-8f, camera.localPosition.z);
        // Moving to the locked car2 resets the zoom to -3.927 and brings the yaw back to near
        // zero, which reads as 350 to 360 degrees.
        g.Run("click Canvas/Right", "wait 0.5");
        Assert.Equal(-3.927f, camera.localPosition.z, 3);
        Assert.InRange(pivot.eulerAngles.y, 350, 360);
    }
}
