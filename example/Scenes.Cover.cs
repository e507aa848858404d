using UnityEngine;
using UnityEngine.UI;

// The first scene ("Cover": pro mode, free mode with its star target, settings, help, daily bonus, back key),
// the loading screen ("Loading", between the menus and the garage or a level) and the "Help" scene.
public static partial class Scenes
{
    static partial void RegisterCover()
    {
        EngineHost.RegisterScene("Cover", BuildCover);
    }

    static partial void RegisterLoading()
    {
        EngineHost.RegisterScene("Loading", BuildLoading);
    }

    static partial void RegisterHelp()
    {
        EngineHost.RegisterScene("Help", BuildHelp);
    }

    static void BuildCover()
    {
        GameObject canvas = Ui("Canvas", null);
        Cover cover = Add<Cover>(canvas);
        TestWindow windows = Add<TestWindow>(canvas);

        // The menu slides in when the cover starts (UITween "Cover").
        Transform menu = SlidingPanel("Menu", canvas.transform, "Cover");
        Btn("ProMode", menu, cover, "OnProMode");
        Button freeMode = Btn("FreeMode", menu, cover, "OnFreeMode");
        cover.LockFreemodeImage = Img("Lock", freeMode.transform).gameObject;
        cover.normalFreemodeImage = Img("Open", freeMode.transform).gameObject;
        Transform stars = Ui("Stars", menu).transform;
        cover.nowStar = Label("NowStar", stars);
        cover.destStar = Label("DestStar", stars);
        cover.unlockBar = Img("UnlockBar", stars).gameObject;
        Button settingButton = Btn("SettingButton", menu, cover, "OnSetting");
        Button daily = Btn("DailyButton", menu, windows, "OpenDaily");
        Add<CheckDailyHint>(daily.gameObject).test = windows;

        // The settings panel: sound and music toggles (Cover) with the on/off icons EasySetting sets from the saved volumes;
        // each toggle also calls EasySetting's switch, which turns its icons.
        Transform setting = SlidingPanel("Setting", canvas.transform, "Setting");
        cover.sound = Tgl("Sound", setting, cover, "OnSound");
        cover.music = Tgl("Music", setting, cover, "OnMusic");
        EasySetting easySetting = Add<EasySetting>(setting.gameObject);
        cover.sound.onValueChanged.AddPersistentListener(easySetting, "OnSound");
        cover.music.onValueChanged.AddPersistentListener(easySetting, "OnMusic");
        easySetting.isHide = true;
        easySetting.buttonShowState = settingButton.GetComponent<RectTransform>();
        easySetting.soundOn = Img("On", cover.sound.transform).gameObject;
        easySetting.soundOff = Img("Off", cover.sound.transform).gameObject;
        easySetting.musicOn = Img("On", cover.music.transform).gameObject;
        easySetting.musicOff = Img("Off", cover.music.transform).gameObject;
        Btn("Help", setting, cover, "OnHelp");
        Btn("Close", setting, cover, "OnCloseSetting");

        // Free mode while locked: the star target, and the purchase.
        Transform freePanel = SlidingPanel("FreeModePanel", canvas.transform, "FreeModePanel");
        cover.nowStar2 = Label("NowStar", freePanel);
        cover.destStar2 = Label("DestStar", freePanel);
        cover.freeModeFriceText = Label("Price", freePanel);
        Btn("Buy", freePanel, cover, "OnRealMoneyBuy");
        Btn("Close", freePanel, cover, "HideFreePanel");

        // Shown behind the daily bonus window while it is open.
        windows.Mask = Img("Mask", canvas.transform).gameObject;
        windows.Mask.SetActive(false);

        Add<BackPressedControl>(Obj("BackPressed"));
        Add<BGMStayCtrl>(Obj("BGM")).MusicName = "Cover";
    }

    // A panel that UITween slides between off screen (below) and its place.
    static Transform SlidingPanel(string name, Transform parent, string tweenName)
    {
        GameObject panel = Ui(name, parent);
        UITween tween = Add<UITween>(panel);
        tween.tweenName = tweenName;
        tween.showStartPosition = new Vector2(0, -720);
        tween.showTargetPosition = Vector2.zero;
        tween.showTime = tween.hideTime = 0.3f;
        panel.GetComponent<RectTransform>().anchoredPosition = tween.showStartPosition;
        return panel.transform;
    }

    static void BuildLoading()
    {
        GameObject canvas = Ui("Canvas", null);
        Loading loading = Add<Loading>(canvas);
        Label("Title", canvas.transform, "LOADING");
        Image bar = Img("Bar", canvas.transform);
        bar.fillAmount = 0;
        RectTransform car = Img("Car", bar.transform).rectTransform;

        LoadingPos pos = Add<LoadingPos>(bar.gameObject);
        pos.loadvulae = loading;
        pos.schledule = bar;
        pos.rectpos = car;
        pos.MinPos = -400;
        pos.MaxPos = 400;
        car.anchoredPosition = new Vector2(pos.MinPos, 0);
    }

    static void BuildHelp()
    {
        GameObject canvas = Ui("Canvas", null);
        Label("Help", canvas.transform, "Drive the bus to each stop, let the passengers on and off, then park at the final point before the time runs out.");
    }
}
