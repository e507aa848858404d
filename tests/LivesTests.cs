/*
 * Tests for lives: their spending by a level, their display and their timed refill. They also
 * cover the panel offered when none are left, which refuses the purchase and grants a life for a
 * rewarded video. The Lives helper writes the stored count and the refill deadline as prefs before
 * a start. Restart reopens the game on the same prefs file, which shows that counts and deadlines
 * persist.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Lives (PP): PPAdder spends and refills them, LifeSlider shows them in the level window,
// the PPAddCanvas panel sells them.
public class LivesTests
{
    const string Window = "LevelWindow(Clone)";

    /// <summary>
    /// These steps match the level-select helper but end with half a second of waiting, so the
    /// slider has time to update.
    /// </summary>
    static readonly string[] Open = { "click Canvas/Menu/ProMode", "wait 3", "click Canvas/Play", "wait 0.5" };

    /// <summary>
    /// The life count goes into both the user-data key and the playerLife key, and the deadline is
    /// given in seconds from now on the game's own clock. A negative deadline has already passed.
    /// </summary>
    static string[] Lives(int lives, double deadline) =>
        new[] { "int fristStart_Life 1", "int UserData_gamePP " + lives, "int playerLife " + lives, "string lastRemainTime " + TestGame.Now(deadline) };

    /// <summary>
    /// Counts only the cells whose Image is enabled, which is how the slider shows lives.
    /// </summary>
    static int Cells(TestGame g) => g.Find(Window + "/Lives").GetComponent<LifeSlider>().cells.Count(c => c.enabled);

    [Fact]
    public void Lives_SpentByEachLevel_ShownByTheSlider_AndBoughtByTheAdButNotByPurchase()
    {
        var g = new TestGame().Run(Open);
        // A fresh game starts with five lives.
        Assert.Equal(5, Cells(g));
        g.Run("click " + Window + "/Map/Levels/LevelIcon1", "wait 1");
        Assert.Equal("ingame", SceneManager.GetActiveScene().name);
        Assert.Equal(4, g.User.gamePP);
        // Entering a level spends one life, and the spend is written to the user data and to the
        // playerLife pref alike.
        Assert.Equal(4, PlayerPrefs.GetInt("playerLife"));

        // Zero lives with the refill 200 seconds away.
        g.Restart(Lives(0, 200));
        g.Run(Open);
        Assert.Equal(0, Cells(g));
        // Without lives the tap does not leave the Garage; it opens the add-lives panel instead.
        g.Run("click " + Window + "/Map/Levels/LevelIcon1", "frames 2");
        Assert.Equal("Garage", SceneManager.GetActiveScene().name);
        Assert.NotNull(g.Find("PPAddCanvas(Clone)"));
        // 200 seconds is 3:20, so the countdown label starts with "03:".
        Assert.Equal("03:", g.Find("PPAddCanvas(Clone)/OneLifeTime").GetComponent<Text>().text.Substring(0, 3));

        // The Buy button asks billing for the LifeKey product, is refused, and no life is added.
        g.Run("click PPAddCanvas(Clone)/Buy", "frames 2");
        Assert.Contains("[billing] LifeKey_2.99: not paid", g.Text);
        Assert.Equal(0, g.User.gamePP);
        // A rewarded video adds one life and closes the panel. The slider shows it two frames
        // later.
        g.Run("click PPAddCanvas(Clone)/WatchAd", "frames 3");
        Assert.Contains("[ad] rewarded video", g.Text);
        Assert.Equal(1, g.User.gamePP);
        Assert.Null(g.Find("PPAddCanvas(Clone)"));
        g.Run("frames 2");
        Assert.Equal(1, Cells(g));
    }

    // The level spends one life, then PPAdder refills from the stored deadline.
    [Fact]
    public void Refill_OnePerPPAddTimeUpToMaxPP_KeptAcrossRestarts()
    {
        // Two lives with the deadline 700 seconds gone, then a level is loaded.
        var g = new TestGame(Lives(2, -700)).Run("load ingame", "frames 3");
        // One life is left after the spend, plus two refills.
        Assert.Equal(1 + 2, g.User.gamePP);
        Assert.Equal(3, PlayerPrefs.GetInt("playerLife"));
        // A new deadline is stored 290 to 300 seconds from now, so the next refill comes about
        // five minutes later.
        Assert.InRange(double.Parse(PlayerPrefs.GetString("lastRemainTime")) - double.Parse(TestGame.Now(0)), 290, 300);
        // Reopening the game on the same prefs keeps the refilled count.
        g.Restart();
        Assert.Equal(3, g.User.gamePP);

        // Three lives, and a deadline just 10 seconds gone: two are left after the spend, and one
        // refill brings the count back to three.
        g.Restart(Lives(3, -10));
        g.Run("load ingame", "frames 3");
        Assert.Equal(2 + 1, g.User.gamePP);

        // Starting from nine with a long-passed deadline, the count stops at 10.
        g.Restart(Lives(9, -1000));
        g.Run("load ingame", "frames 3");
        Assert.Equal(10, g.User.gamePP);
    }

    [Fact]
    public void Slider_WithEveryCellOn_LosesOneCellForOneLifeSpent()
    {
        // With ten lives every cell is lit, and calling DecreasePLayerLife directly turns one off
        // within a frame.
        var g = new TestGame(Lives(10, 200)).Run(Open);
        Assert.Equal(10, Cells(g));
        g.Run("call PPAdderSington PPAdder.DecreasePLayerLife", "frames 1");
        Assert.Equal(9, Cells(g));
    }

    [Fact]
    public void RestartOrNext_WithNoLivesLeft_StaysInTheLevel()
    {
        // The level spends the only life, which leaves zero.
        var g = new TestGame(Lives(1, 200)).Run("load ingame", "frames 3");
        Assert.Equal(0, g.User.gamePP);
        // Restart from the pause panel with no lives shows the "No lives left!" message. The level
        // stays loaded and time stays frozen at scale 0.
        g.Run("click HUD/Pause", "frames 2", "click HUD/PausePanel/Restart", "frames 3");
        Assert.Equal("No lives left!", g.Find("HUD/Info").GetComponent<Text>().text);
        Assert.Equal("ingame", SceneManager.GetActiveScene().name);
        Assert.Equal(0, Time.timeScale);
        // NextLevel is called twice and neither call moves on: the scene stays ingame and nowlevel
        // stays 1.
        g.Run("call GameRule CarParkGameRule.NextLevel", "call GameRule CarParkGameRule.NextLevel", "frames 3");
        Assert.Equal("ingame", SceneManager.GetActiveScene().name);
        Assert.Equal(1, g.User.nowlevel);
    }
}
