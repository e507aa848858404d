using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

// The Garage scene: the bus space with one ShowBus preview per car of the data, the view that turns and zooms, the
// browse arrows, the lock overlay, the stat bars, the car/paint/wheel lists and upgrade buttons (tabs), the unlock
// panel, the menu (shop, remove ads, rate, settings), the free coins and special offer, the fuel panel (free mode)
// and the house ad. Also the prefabs it loads: "ShowBus/Bus1".."Bus6" and a "CarTex/<resouce>" texture
// for every paint and wheel of the data.
public static partial class Scenes
{
    static partial void RegisterGarage()
    {
        EngineHost.RegisterScene("Garage", BuildGarage);
        foreach (string key in Main.Sington().GetKeysBySchema("Car"))
        {
            GDECarData car;
            Main.Sington().GetGameDate().TryGetCustom(key, out car);
            string show = car.toshow;
            EngineHost.RegisterPrefab("ShowBus/" + show, () => BuildShowBus(show));
            foreach (GDEItemData item in car.paint_list) CarTex(item.resouce);
            foreach (GDEItemData item in car.wheel_list) CarTex(item.resouce);
        }
    }

    static void CarTex(string resouce)
    {
        EngineHost.RegisterAsset("CarTex/" + resouce, new Texture2D { name = "CarTex/" + resouce });
    }

    // A bus as the garage shows it: turned to the camera, with the camera pose that shows it.
    static GameObject BuildShowBus(string name)
    {
        GameObject bus = Obj(name);
        bus.transform.eulerAngles = new Vector3(0, 150, 0);
        AddPartyBus(bus);
        ShowCarCameraInfo view = Add<ShowCarCameraInfo>(bus);
        view.targetPosition = new Vector3(-5, 2.5f, -7);
        view.targetRotation = Quaternion.Euler(12, 35, 0);
        return bus;
    }

    // PartyBus puts the car's paint on body and its wheel texture on wheel (the garage's buses and the level's).
    static void AddPartyBus(GameObject bus)
    {
        PartyBus party = Add<PartyBus>(bus);
        party.body = new Material { name = bus.name + "Body" };
        party.wheel = new Material { name = bus.name + "Wheel" };
        party.WheelOBJ = new GameObject[0];
        party.borads = new GameObject[0];
        party.boradHolders = new GameObject[0];
    }

    // A UITween named name on go: hidden at its place minus 1000 in y, shown at its place.
    static UITween Tween(GameObject go, string name, bool shown)
    {
        UITween tween = Add<UITween>(go);
        tween.tweenName = name;
        var rect = go.GetComponent<RectTransform>();
        tween.showTargetPosition = rect.anchoredPosition;
        tween.showStartPosition = rect.anchoredPosition + new Vector2(0, -1000);
        tween.showTime = tween.hideTime = 0.3f;
        rect.anchoredPosition = shown ? tween.showTargetPosition : tween.showStartPosition;
        return tween;
    }

    static GameObject At(GameObject go, float x, float y)
    {
        go.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, y);
        return go;
    }

    static void BuildGarage()
    {
        GameObject root = Obj("Garage");
        Garage garage = Add<Garage>(root);
        garage.busSpace = Obj("BusSpace").transform;
        garage.maxSpeedValue = 140;
        garage.maxHandingValue = 50;

        GameObject canvas = Ui("Canvas", null);
        Transform c = canvas.transform;

        // The view of the bus: CameraTouchCtrl turns its pivot by the TX/TY drag, moves the camera (cameraT) nearer or
        // further by a pinch over the touch area behind the buttons, and puts both back on ResetCamera.
        GameObject pivot = Obj("CameraPivot");
        pivot.transform.eulerAngles = new Vector3(20, 0, 0);
        GameObject camera = Obj("Main Camera", pivot.transform);
        camera.tag = "MainCamera";
        Add<Camera>(camera);
        camera.transform.localPosition = new Vector3(0, 0, -3.927f);
        CameraTouchCtrl view = Add<CameraTouchCtrl>(pivot);
        view.EnabledZoom = true;
        view.cameraT = camera.transform;
        view.touchObj = Img("TouchArea", c).gameObject;

        Btn("Back", c, garage, "OnBack");
        At(Btn("Left", c, garage, "OnLeft").gameObject, -500, 0);
        At(Btn("Right", c, garage, "OnRight").gameObject, 500, 0);
        At(Btn("Play", c, garage, "Play").gameObject, 500, -300);

        // The lock overlay of a locked car, with its coin and real-money buy buttons.
        GameObject carLock = Ui("CarLock", c);
        Tween(carLock, "CarLock", false);
        Btn("Buy", carLock.transform, garage, "BuyCar");
        Btn("BuyNow", carLock.transform, garage, "OnRealMoneyBuy");

        GameObject stats = At(Ui("Stats", c), -450, 200);
        garage.speedInfo = StatBar("Speed", stats.transform);
        garage.handingInfo = StatBar("Handling", stats.transform);

        // The unlock panel of a locked car picked in the car list: coins, or real money.
        NewUnlockItem unlock = Add<NewUnlockItem>(Ui("Unlock", c));
        GameObject itemUnlock = Ui("ItemUnlock", unlock.transform);
        Tween(itemUnlock, "ItemUnlock", false);
        unlock.MoneyText = Label("Price", itemUnlock.transform);
        garage.buyButton = Btn("Buy", itemUnlock.transform, unlock, "BuyItem").gameObject;
        GameObject realBuy = Ui("RealBuy", unlock.transform);
        Tween(realBuy, "RealBuy", false);
        unlock.realmoneybutton = Add<RealMoneyBuyButton>(realBuy);
        unlock.realmoneybutton.adStateAvailableText = Label("Price", realBuy.transform);
        Btn("Buy", realBuy.transform, unlock.realmoneybutton, "OnRealMoneyBuy");
        garage.buyButton2 = realBuy;

        // The bottom bar: tabs and their panels; it hides while the level window is open.
        GameObject bottom = At(Ui("Bottom", c), 0, -250);
        Tween(bottom, "unlockbg", true);
        Transform tabs = Ui("Tabs", bottom.transform).transform;
        Tab("CarTab", tabs, garage, "CarClick", "car", "CarList");
        GarageUnlockCheck check = Add<GarageUnlockCheck>(root);
        check.targetGarage = garage;
        check.paintUnlockAvailable = Tab("PaintTab", tabs, garage, "PaintClick", "paint", "PaintList");
        check.tyreUnlockAvailable = Tab("WheelTab", tabs, garage, "WheelClick", "wheel", "WheelList");
        check.upgradeAvailable = Tab("UpgradeTab", tabs, garage, "UpgardeClick", "upgrade", "UpgradePanel");
        garage.carls = ItemList("CarList", bottom.transform, ItemListCtrl.ItemType.car, ItemBuyButton.ItemType.car, unlock);
        garage.paints = ItemList("PaintList", bottom.transform, ItemListCtrl.ItemType.paint, ItemBuyButton.ItemType.paint, unlock);
        garage.wheels = ItemList("WheelList", bottom.transform, ItemListCtrl.ItemType.wheel, ItemBuyButton.ItemType.wheel, unlock);

        GameObject upgradePanel = Ui("UpgradePanel", bottom.transform);
        Tween(upgradePanel, "UpgradePanel", false);
        GameObject upgradeButtons = Ui("UpgradeButton", upgradePanel.transform);
        Tween(upgradeButtons, "UpgradeButton", true);
        Button upgrade = Btn("Upgrade", upgradeButtons.transform, garage, "OnClickUpdate");
        garage.upgradeNeedMoney = Label("Price", upgrade.transform);
        Btn("FullUpgrade", upgradeButtons.transform, garage, "OnFullUpdate");
        Button watch = Btn("WatchAd", upgradeButtons.transform, null, null);
        garage.upgradeReward = AdButton(watch);

        // The menu buttons ("setbtn" hides while a window is open).
        TestWindow test = Add<TestWindow>(canvas);
        GameObject menu = At(Ui("Menu", c), 0, 320);
        Tween(menu, "setbtn", true);
        Button shop = Btn("Shop", menu.transform, null, null);
        GameObject shopNew = Img("New", shop.transform).gameObject;
        shop.onClick.AddPersistentListener(test, "OpenShop", shopNew);
        Add<RemoveAdButton>(Img("RemoveAds", menu.transform).gameObject);
        Add<RateShowScrpit>(Img("Rate", menu.transform).gameObject);
        // The settings button opens and closes the settings window; its sprite shows while the window is open.
        Button setting = Btn("Setting", menu.transform, test, "OpenHelp");
        test.settingobj = Add<ClickChangeSprite>(setting.gameObject);
        test.settingobj.activateSprite = new Sprite { name = "setting_open" };
        setting.GetComponent<Image>().sprite = test.settingobj.noActivateSprite = new Sprite { name = "setting" };

        // Free coins for watching ads (three, then a wait), with the coin animation.
        WatchAdGetReward free = Add<WatchAdGetReward>(At(Ui("FreeCoins", c), 450, 200));
        free.keyWord = "FreeCoins";
        free.watchAdButton = Btn("Watch", free.transform, null, null);
        free.waitAdButton = Btn("Wait", free.transform, null, null);
        free.text = Label("Minutes", free.waitAdButton.transform);
        free.noAdButton = Btn("NoAd", free.transform, null, null);
        free.OnReward.AddListener(() => garage.gainCoins(100));
        garage.animoney = Img("animoney", c).gameObject;
        Tween(garage.animoney, "animoney", false);
        garage.animoney.SetActive(false);

        // The special offer: the wait shows its countdown, then the offer's button its own; its panel opens and closes.
        GameObject offer = At(Ui("SpecialOffer", c), 450, 100);
        SpecialOfferTime offerTime = Add<SpecialOfferTime>(offer);
        offer.AddComponent<Image>();
        offer.AddComponent<Button>().onClick.AddPersistentListener(offerTime, "OnShow");
        offerTime.remainTime = Label("Time", offer.transform);
        offerTime.remainShowTime = At(Label("OfferWait", c).gameObject, 450, 100).GetComponent<Text>();
        GameObject panel = Ui("SpecialPanel", c);
        Tween(panel, "SpecialPanel", false);
        Label("Offer", panel.transform, "10000 coins, no ads: $1.99");
        offerTime.remainTime2 = Label("Time", panel.transform);
        SpecialOfferButton offerBuy = Add<SpecialOfferButton>(Btn("Buy", panel.transform, null, null).gameObject);
        offerBuy.GetComponent<Button>().onClick.AddPersistentListener(offerBuy, "ClickBuy");
        offerBuy.key = "SpecialOffer_1.99";
        offerBuy.AddCoin = 10000;
        offerBuy.removeAd = true;
        Btn("Close", panel.transform, offerTime, "OnClose");

        // The fuel panel (free mode only).
        GameObject oil = At(Ui("OilPanel", c), -450, 320);
        OilShowPanel oilShow = Add<OilShowPanel>(oil);
        oilShow.pesentText = Label("Percent", oil.transform);
        oilShow.pesentImage = Img("Bar", oil.transform);
        oilShow.remainText = Label("Remain", oil.transform);
        garage.oilPanel = oil;

        houseadnew house = Add<houseadnew>(Img("HouseAd", c).gameObject);
        house.showCount = new int[0];
    }

    static ImageSlot StatBar(string name, Transform parent)
    {
        ImageSlot slot = Add<ImageSlot>(Ui(name, parent));
        slot.trail = "";
        slot.targetImage = Img("Target", slot.transform);
        slot.currentImage = Img("Current", slot.transform);
        slot.text = Label("Value", slot.transform);
        return slot;
    }

    // A tab button: tapped it calls garage.method; ChangeImage shows its panel's tween. Returns its unlock hint.
    static GameObject Tab(string name, Transform tabs, Garage garage, string method, string imageName, string panel)
    {
        ChangeImage change = Add<ChangeImage>(Btn(name, tabs, garage, method).gameObject);
        change.TypeName = "Garage";
        change.ImageName = imageName;
        change.UiAimaName = panel;
        GameObject hint = Img("Hint", change.transform).gameObject;
        hint.SetActive(false);
        return hint;
    }

    // An ItemListCtrl over a hidden template item (an ItemBuyButton with its colour, selection, lock and price).
    static ItemListCtrl ItemList(string name, Transform parent, ItemListCtrl.ItemType listType, ItemBuyButton.ItemType type, NewUnlockItem unlock)
    {
        GameObject go = Ui(name, parent);
        Tween(go, name, false);
        ItemListCtrl list = Add<ItemListCtrl>(go);
        list.itemType = listType;
        list.plane = Ui("Plane", go.transform).GetComponent<RectTransform>();
        list.offectDistance = new Vector2(110, 0);
        GameObject item = At(Ui("Item", list.plane), -275, 0);
        ItemBuyButton buy = Add<ItemBuyButton>(item);
        buy.button = item.AddComponent<Image>();
        item.AddComponent<Button>().onClick.AddPersistentListener(buy, "OnClick");
        buy.datalist = list;
        buy.type = type;
        buy.buyUnlcokButton = unlock;
        buy.paintColor = Img("Color", item.transform);
        buy.SelectImage = Img("Select", item.transform);
        buy.SelectImage.enabled = false;
        buy.carlock = Img("Lock", item.transform);
        buy.needmoney = Label("Price", buy.carlock.transform);
        item.SetActive(false);
        list.copyobj = item;
        return list;
    }

    // A rewarded-video button: "Ready"/"NoAd" texts follow the ad's readiness; a tap plays the ad.
    static RewardWatchAdButton AdButton(Button button)
    {
        RewardWatchAdButton ad = Add<RewardWatchAdButton>(button.gameObject);
        button.onClick.AddPersistentListener(ad, "OnClickWatchVideo");
        ad.adStateAvailableText = Label("Ready", button.transform, "Watch an ad");
        ad.adStateNoAvailableText = Label("NoAd", button.transform, "No ad now");
        ad.adStateImage = button.GetComponent<Image>();
        ad.availableSprite = new Sprite { name = "ad" };
        ad.noAvailableSprite = new Sprite { name = "noad" };
        return ad;
    }
}
