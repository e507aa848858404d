/*
 * Checks the cover menu's daily bonus window: whether it opens by itself, which day slot is today,
 * what Claim and WatchAd pay, and the hint on its menu button. The state lives in prefs, which the
 * helpers seed and which persist across Restart. Those prefs are daily_days, daily_go, NowDay (a
 * day of the year) and DailyBouns (a slot counted from 0).
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The daily bonus.
public class DailyBonusTests
{
    const string Window = "DailyBonusWindow(Clone)";

    /// <summary>
    /// This is the day of the year on the machine's clock, the same kind of number NowDay holds;
    /// for example, on day 100, LastCounted(1, slot) stores 99.
    /// </summary>
    static int Today => DateTime.Now.DayOfYear;

    // A start after the first one (the window doesn't open by itself) whose last counted day was daysAgo, at slot.
    static string[] LastCounted(int daysAgo, int slot) =>
        new[] { "int daily_days 1", "int daily_go 1", "int NowDay " + (Today - daysAgo), "int DailyBouns " + slot };

    static string DayText(TestGame g, int day) => g.Find(Window + "/Days/Day" + day + "/Day").GetComponent<Text>().text;

    static bool Got(TestGame g, int day) => g.Find(Window + "/Days/Day" + day + "/Got").GetComponent<Image>().enabled;

    /// <summary>
    /// The menu button's image serves as the hint: it is enabled while a claim or an ad reward is
    /// still owed today.
    /// </summary>
    static bool Hint(TestGame g) => g.Find("Canvas/Menu/DailyButton").GetComponent<Image>().enabled;

    [Fact]
    public void FirstStartOpensItOnDayOne_ClaimPaysOnce_TheAdPaysOnceMore()
    {
        var g = new TestGame();
        Assert.NotNull(g.Find(Window));
        Assert.NotNull(g.Find("Canvas/Mask"));
        Assert.Equal("TODAY", DayText(g, 1));
        Assert.Null(g.Find(Window + "/WatchAd"));
        int money = g.User.money;

        // The first claim pays 100; the hint stays on because the ad reward is still owed.
        g.Run("click " + Window + "/Claim", "frames 2");
        Assert.Equal(money + 100, g.User.money);
        Assert.Null(g.Find(Window + "/Claim"));
        Assert.True(Hint(g));

        // The ad pays another 100; with nothing left owed, both buttons go and the hint turns off.
        g.Run("click " + Window + "/WatchAd", "frames 2");
        Assert.Contains("[ad] rewarded video played", g.Text);
        Assert.Equal(money + 200, g.User.money);
        Assert.Null(g.Find(Window + "/WatchAd"));
        Assert.Null(g.Find(Window + "/Claim"));
        Assert.False(Hint(g));

        g.Run("click " + Window + "/Close");
        Assert.Null(g.Find(Window));
        Assert.Null(g.Find("Canvas/Mask"));
    }

    [Fact]
    public void TheSlotFollowsTheStreakOfDays()
    {
        // Yesterday counted at slot 2: today is slot 3 (DAY 4), the days before it are shown as got.
        var g = new TestGame(LastCounted(1, 2));
        Assert.Null(g.Find(Window));
        g.Run("click Canvas/Menu/DailyButton", "frames 1");
        // Slot 3 is shown on Day4, since the day number is the slot plus one; its claim pays 500.
        Assert.Equal("TODAY", DayText(g, 4));
        Assert.True(Got(g, 1) && Got(g, 3));
        Assert.Equal("DAY 5", DayText(g, 5));
        Assert.Equal(3, PlayerPrefs.GetInt("DailyBouns"));
        Assert.Equal(Today, PlayerPrefs.GetInt("NowDay"));
        int money = g.User.money;
        g.Run("click " + Window + "/Claim");
        Assert.Equal(money + 500, g.User.money);

        // A day missed: back to the first slot.
        g.Restart(LastCounted(2, 3));
        g.Run("click Canvas/Menu/DailyButton", "frames 1");
        Assert.Equal("TODAY", DayText(g, 1));
        Assert.Equal("DAY 2", DayText(g, 2));
        Assert.Equal(0, PlayerPrefs.GetInt("DailyBouns"));

        // After the last slot, the first again.
        g.Restart(LastCounted(1, 4));
        g.Run("click Canvas/Menu/DailyButton", "frames 1");
        Assert.Equal("TODAY", DayText(g, 1));
        Assert.Equal(0, PlayerPrefs.GetInt("DailyBouns"));
    }

    [Fact]
    public void OpenedAgainTheSameDayItShowsTheSameStateAndPaysNothing()
    {
        var g = new TestGame();
        g.Run("click " + Window + "/Claim", "frames 1", "click " + Window + "/Close");
        int money = g.User.money;

        g.Run("click Canvas/Menu/DailyButton", "frames 1");
        Assert.Null(g.Find(Window + "/Claim"));
        Assert.NotNull(g.Find(Window + "/WatchAd"));
        Assert.Equal("TODAY", DayText(g, 1));

        // A new start the same day: not opened by itself, the ad is still owed, the hint still shows.
        g.Restart();
        Assert.Null(g.Find(Window));
        Assert.True(Hint(g));
        g.Run("click Canvas/Menu/DailyButton", "frames 1");
        Assert.Null(g.Find(Window + "/Claim"));
        Assert.Equal(money, g.User.money);
        g.Run("click " + Window + "/WatchAd", "frames 2");
        // The owed ad still pays 100 after the restart, while the claim does not pay again.
        Assert.Equal(money + 100, g.User.money);

        g.Restart();
        // With both rewards taken, the next start on the same day shows no hint and has nothing
        // left to take.
        Assert.False(Hint(g));
        g.Run("click Canvas/Menu/DailyButton", "frames 1");
        Assert.Null(g.Find(Window + "/Claim"));
        Assert.Null(g.Find(Window + "/WatchAd"));
        Assert.True(Got(g, 1));
        Assert.Equal(money + 100, g.User.money);
    }

    [Fact]
    public void ItsButtonTogglesTheWindowAndTheMask()
    {
        var g = new TestGame("int daily_days 1", "int daily_go 1");
        // daily_days and daily_go keep the window shut at start, so the first click opens it with
        // the mask and the second closes both.
        g.Run("click Canvas/Menu/DailyButton");
        Assert.NotNull(g.Find(Window));
        Assert.NotNull(g.Find("Canvas/Mask"));
        g.Run("click Canvas/Menu/DailyButton");
        Assert.Null(g.Find(Window));
        Assert.Null(g.Find("Canvas/Mask"));
    }
}
