using UnityEngine;
using UnityEngine.UI;

// The level select window (prefab "Window/LevelWindow"): LevelSelect with the map of level
// icons (LevelListMaker copies the LevelIcon template), the day/night switch and background and the lives
// (LifeSlider); and the lives panel it opens (prefab "PPAddCanvas", PPAdderCanvas).
// PPAdder itself is the game's own singleton (PPAdder.GetSington), made on first use.
public static partial class Scenes
{
    static partial void RegisterLevelWindow()
    {
        EngineHost.RegisterPrefab("Window/LevelWindow", LevelWindowBuild);
        EngineHost.RegisterPrefab("PPAddCanvas", LevelWindowBuildLives);
    }

    static GameObject LevelWindowBuild()
    {
        GameObject root = Ui("LevelWindow", null);
        Transform w = root.transform;
        LevelSelect select = Add<LevelSelect>(root);
        select.windowType = GameWindow.LevelSelect;
        select.dayNightBG = Img("Background", w);
        select.daySp = new Sprite { name = "LevelDayBg" };
        select.nightSp = new Sprite { name = "LevelNightBg" };

        Btn("DayNight", w, select, "isDay");

        GameObject map = Ui("Map", w);
        GameObject levels = Ui("Levels", map.transform);
        select.maker = Add<LevelListMaker>(levels);
        select.maker.template = LevelWindowIcon(levels.transform);

        Btn("Back", w, select, "Back");

        GameObject lives = Ui("Lives", w);
        LifeSlider slider = Add<LifeSlider>(lives);
        slider.cells = new Image[Main.Sington().GetUserData().maxPP];
        for (int i = 0; i < slider.cells.Length; i++)
            slider.cells[i] = Img("Cell" + (i + 1), lives.transform);
        slider.timeText = Label("Time", lives.transform, "00:00");
        Btn("Add", lives.transform, slider, "OnBuy");
        return root;
    }

    // The icon the list copies (inactive itself): its Image and Button, background, number, lock and stars.
    static GameObject LevelWindowIcon(Transform parent)
    {
        Button button = Btn("LevelIcon", parent, null, null);
        GameObject go = button.gameObject;
        LevelIcon icon = Add<LevelIcon>(go);
        button.onClick.AddPersistentListener(icon, "OnClick");
        icon.bgImage = Img("Bg", go.transform);
        icon.choosedbgSprite = new Sprite { name = "LevelChoosedBg" };
        icon.nomalbgSprite = new Sprite { name = "LevelNormalBg" };
        icon.levelText = Label("Level", go.transform);
        icon.lockimage = Img("Lock", go.transform).gameObject;
        icon.starImage = Ui("Stars", go.transform).transform;
        icon.Stars = new Image[3];
        for (int i = 0; i < 3; i++)
            icon.Stars[i] = Img("Star" + (i + 1), icon.starImage);
        go.SetActive(false);
        return go;
    }

    // The lives panel: one life for a rewarded video, ten (and 24 hours) for a purchase, the refill timers.
    static GameObject LevelWindowBuildLives()
    {
        GameObject root = Ui("PPAddCanvas", null);
        Transform c = root.transform;
        PPAdderCanvas canvas = Add<PPAdderCanvas>(root);
        Button watch = Btn("WatchAd", c, null, null);
        canvas.WatchReward = Add<RewardWatchAdButton>(watch.gameObject);
        watch.onClick.AddPersistentListener(canvas.WatchReward, "OnClickWatchVideo");
        canvas.watchADsMask = Img("WatchAdMask", c).gameObject;
        canvas.buyButton = Btn("Buy", c, canvas, "OnRealMoneyBuy").gameObject;
        canvas.buyButtonMask = Img("BuyMask", c).gameObject;
        canvas.waitBuyButton = Img("WaitBuy", c).gameObject;
        canvas.remainTime_OneLife = Label("OneLifeTime", c, "00:00");
        canvas.remainTime_24Hour = Label("DayTime", c, "00:00");
        Btn("Close", c, canvas, "OnClose");
        return root;
    }
}
