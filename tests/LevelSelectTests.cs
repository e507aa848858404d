/*
 * Tests for the level-select window that the garage's Play button opens. The LevelWindow helper
 * starts a game on the given prefs and walks the menus until the window is up. Icon and Shown then
 * read one level icon's children, so the asserts can check its lock, its stars and what a tap
 * does. The three facts cover the icon states with the taps on locked and open levels, the
 * day/night switch, and the Back button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Level select: the window "Window/LevelWindow" opened by the garage's Play.
public class LevelSelectTests
{
    /// <summary>
    /// Instantiate names an instance after its prefab with a "(Clone)" suffix, so every window path
    /// starts with this name.
    /// </summary>
    const string Window = "LevelWindow(Clone)";

    /// <summary>
    /// Each pref is handed to Restart, which prefixes "setpref", so it reads "type key value". The
    /// 3-second wait comes before the Play click and the frames after it, so the window is built
    /// before any assert reads it.
    /// </summary>
    static TestGame LevelWindow(params string[] prefs) =>
        new TestGame(prefs).Run("click Canvas/Menu/ProMode", "wait 3", "click Canvas/Play", "frames 3");

    /// <summary>
    /// Icons are named LevelIcon plus a 1-based number, so level 1 is LevelIcon1.
    /// </summary>
    static Transform Icon(TestGame g, int level) => g.Find(Window + "/Map/Levels/LevelIcon" + level).transform;

    /// <summary>
    /// Stars count as shown when their Image component is enabled; the GameObject stays active
    /// either way.
    /// </summary>
    static bool Shown(Transform t, string child) => t.Find(child).GetComponent<Image>().enabled;

    [Fact]
    public void Garage_Play_ShowsEveryLevelWithLockAndStars_AndATapLoadsAnOpenLevel()
    {
        // Level 1 gets two stars and level 3 is unlocked, while level 2 keeps the default lock.
        // The key is spelled as the game reads it.
        var g = LevelWindow("int level1_nowStars 2", "int level3_isunlcok 1");
        Assert.Equal("Garage", SceneManager.GetActiveScene().name);
        // The Levels container has 41 children, and icon 40 is still among them.
        Assert.Equal(41, g.Find(Window + "/Map/Levels").transform.childCount);
        Transform one = Icon(g, 1), two = Icon(g, 2);
        Assert.Equal("1", one.Find("Level").GetComponent<Text>().text);
        Assert.False(one.Find("Lock").gameObject.activeSelf);
        // Two saved stars turn on Star1 and Star2 and leave Star3 off.
        Assert.True(Shown(one, "Stars/Star1") && Shown(one, "Stars/Star2") && !Shown(one, "Stars/Star3"));
        // A locked icon shows its Lock child, disables its own Image and scales its Stars to zero.
        Assert.True(two.Find("Lock").gameObject.activeSelf);
        Assert.False(two.GetComponent<Image>().enabled);
        Assert.Equal(Vector3.zero, two.Find("Stars").localScale);
        Assert.True(Icon(g, 40).GetComponent<LevelIcon>().islock);

        // A tap on locked level 2 changes nothing: the scene stays Garage and nowlevel keeps 1.
        g.Run("click " + Window + "/Map/Levels/LevelIcon2", "frames 2");
        Assert.Equal("Garage", SceneManager.GetActiveScene().name);
        Assert.Equal(1, g.User.nowlevel);

        // An open level goes through the Loading scene. Its bar shows a 0.25 fill at first, and
        // one second later the level runs with its timer starting at "01:0".
        g.Run("click " + Window + "/Map/Levels/LevelIcon3", "frames 2");
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
        Assert.Equal(3, g.User.nowlevel);
        Assert.Contains("Bar [img none fill 0.25]", g.Run("show Canvas").Text);
        g.Run("wait 1");
        Assert.Equal("ingame", SceneManager.GetActiveScene().name);
        Assert.StartsWith("01:0", g.Find("HUD/StarTime").GetComponent<Text>().text);
    }

    [Fact]
    public void DayNight_SwitchesTheFlagAndTheBackground_AndTheLevelFollows()
    {
        var g = LevelWindow();
        Image background = g.Find(Window + "/Background").GetComponent<Image>();
        // The start value is read, not assumed, so the test holds for either saved time of day.
        bool day = g.User.isDayTime;
        Assert.Equal(day ? "LevelDayBg" : "LevelNightBg", background.sprite.name);

        g.Run("click " + Window + "/DayNight", "frames 2");
        Assert.Equal(!day, g.User.isDayTime);
        Assert.Equal(day ? "LevelNightBg" : "LevelDayBg", background.sprite.name);
        // A second click is made only if the first one left it day, so the level is always entered
        // at night.
        if (g.User.isDayTime) g.Run("click " + Window + "/DayNight", "frames 2");

        Assert.False(g.User.isDayTime);
        g.Run("click " + Window + "/Map/Levels/LevelIcon1", "wait 1");
        // At night the level's bus has its NearLight child switched on.
        Assert.True(Scenes.ingameBus.transform.Find("NearLight").gameObject.activeSelf);
    }

    [Fact]
    public void Back_ReturnsToTheCover()
    {
        var g = LevelWindow();
        // After one second the game is still in the Garage. After 1.1 more seconds it is on the
        // Cover, so the way back takes between 1 and 2.1 seconds.
        g.Run("click " + Window + "/Back", "wait 1");
        Assert.Equal("Garage", SceneManager.GetActiveScene().name);
        g.Run("wait 1.1");
        Assert.Equal("Cover", SceneManager.GetActiveScene().name);
    }
}
