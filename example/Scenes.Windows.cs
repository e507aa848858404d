using UnityEngine;
using UnityEngine.UI;

// The menu windows GameWindowInterface loads from "Window/<LoadPath>": the daily bonus (DailyBonusCtrl with its
// five DayItems, the claim and the ad button), the garage's settings window, and the help window (only has to exist).
// Each hides by deactivating (isHide), so a closed window shows nothing.
public static partial class Scenes
{
    public static readonly int[] DailyCoins = { 100, 200, 300, 500, 1000 };

    static partial void RegisterWindows()
    {
        EngineHost.RegisterPrefab("Window/SettingWindow", BuildSettingWindow);
        EngineHost.RegisterPrefab("Window/DailyBonusWindow", BuildDailyBonusWindow);
        EngineHost.RegisterPrefab("Window/HelpWindow", () => BareWindow("HelpWindow", GameWindow.Help));
    }

    static T MenuWindow<T>(GameObject root, GameWindow type) where T : GameWindowInterface
    {
        T window = Add<T>(root);
        window.windowType = type;
        window.isHide = true;
        return window;
    }

    static GameObject BuildDailyBonusWindow()
    {
        GameObject root = Ui("DailyBonusWindow", null);
        DailyBonusCtrl daily = MenuWindow<DailyBonusCtrl>(root, GameWindow.DailyBonus);
        daily.days = DailyCoins.Length;
        daily.addCoins = (int[])DailyCoins.Clone();

        // The strip as the window's "FreshDayText" context menu leaves it: DAY n, its coins, the last one a surprise.
        Transform strip = Ui("Days", root.transform).transform;
        daily.list = new DayItem[daily.days];
        for (int i = 0; i < daily.days; i++)
            daily.list[i] = BuildDayItem(strip, i, daily);

        daily.hasButton = Btn("Claim", root.transform, daily, "ClaimDaily").gameObject;
        Label("Text", daily.hasButton.transform, "CLAIM");

        // The ad doubles the day's coins: RewardWatchAdButton plays the video, DailyBonusCtrl pays when it ends.
        Button ad = Btn("WatchAd", root.transform, null, null);
        RewardWatchAdButton watch = Add<RewardWatchAdButton>(ad.gameObject);
        ad.onClick.AddPersistentListener(watch, "OnClickWatchVideo");
        watch.adStateAvailableText = Label("Text", ad.transform, "WATCH AD: DOUBLE IT");
        watch.adStateNoAvailableText = Label("NoAd", ad.transform, "NO AD NOW");
        daily.ADhasButton = ad.gameObject;
        daily.WatchADsReward = watch;

        // The window's own toggle (OpenWindow on an open window) closes it through GameWindowInterface.
        daily.closeButton = Btn("Close", root.transform, daily, "OpenWindow").gameObject;
        return root;
    }

    static DayItem BuildDayItem(Transform strip, int i, DailyBonusCtrl daily)
    {
        GameObject go = Ui("Day" + (i + 1), strip);
        go.GetComponent<RectTransform>().anchoredPosition = new Vector2(-400 + 200 * i, 0);
        DayItem item = Add<DayItem>(go);
        item.dailyManage = daily;
        item.coins = daily.addCoins[i];
        item.hideMoney = i == daily.days - 1;
        item.todayColor = Color.yellow;
        item.todayMoneyColor = Color.yellow;
        item.BGimage = Img("Bg", go.transform);
        item.day = Label("Day", go.transform, daily.dayHead + (i + 1));
        item.money = Label("Money", go.transform, item.moneyHeadStr + item.coins);
        item.hasImage = Img("Got", go.transform);
        item.hasImage.enabled = false;

        // The floating "+coins" copy of Money: [0] rises 30 from the amount, [1]'s showTime is how long it stays.
        Vector2 at = new Vector2(0, -40);
        item.money.rectTransform.anchoredPosition = at;
        for (int k = 0; k < 2; k++)
        {
            UITween rise = Add<UITween>(item.money.gameObject);
            rise.tweenName = "DailyCoins";
            rise.showStartPosition = at;
            rise.showTargetPosition = at + new Vector2(0, 30);
            rise.showTime = k == 0 ? 0.5f : 1f;
        }
        return item;
    }

    // The settings window: the sound and music buttons flip EasySetting's switches, which turn their on/off icons.
    static GameObject BuildSettingWindow()
    {
        GameObject root = Ui("SettingWindow", null);
        MenuWindow<GameWindowInterface>(root, GameWindow.Setting);
        EasySetting setting = Add<EasySetting>(root);
        setting.isHide = true;
        Transform sound = Btn("Sound", root.transform, setting, "OnSound").transform;
        setting.soundOn = Img("On", sound).gameObject;
        setting.soundOff = Img("Off", sound).gameObject;
        Transform music = Btn("Music", root.transform, setting, "OnMusic").transform;
        setting.musicOn = Img("On", music).gameObject;
        setting.musicOff = Img("Off", music).gameObject;
        return root;
    }

    // The help window: nothing opens it, but TestWindow closes it by type.
    static GameObject BareWindow(string name, GameWindow type)
    {
        GameObject root = Ui(name, null);
        MenuWindow<GameWindowInterface>(root, type);
        return root;
    }
}
