/*
 * Drives the Dialog prefab through the test harness: Escape opens and closes the quit question,
 * Yes requests quit and No only closes. An answer may open a second dialog that keeps its own
 * handlers, and a warning shows by itself and closes on a timer. Message reads the text of
 * whichever dialog clone is open.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The back key and its dialog, and warning messages.
public class BackKeyTests
{
    const string Dialog = "Dialog(Clone)";

    static string Message(TestGame g) => g.Find(Dialog + "/Root/Message").GetComponent<Text>().text;

    [Fact]
    public void EscapeOpensTheQuitDialog_AgainClosesIt_YesQuits()
    {
        var g = new TestGame();
        g.Run("key Escape");
        Assert.Equal("Are you sure you want to exit the game?", Message(g));
        Assert.NotNull(g.Find(Dialog + "/Root/Yes"));
        Assert.NotNull(g.Find(Dialog + "/Root/No"));
        Assert.Null(g.Find(Dialog + "/Root/Ok"));

        g.Run("key Escape");
        Assert.Null(g.Find(Dialog));
        g.Run("key Escape");
        Assert.NotNull(g.Find(Dialog));
        Assert.False(EngineHost.QuitRequested);

        g.Run("click " + Dialog + "/Root/Yes");
        Assert.True(EngineHost.QuitRequested);
        Assert.Contains("[app] quit", g.Text);
        Assert.Null(g.Find(Dialog));
    }

    [Fact]
    public void NoClosesItWithoutQuitting_AndTheNextEscapeOpensItAgain()
    {
        var g = new TestGame();
        g.Run("key Escape", "click " + Dialog + "/Root/No");
        Assert.Null(g.Find(Dialog));
        g.Run("key Escape");
        Assert.NotNull(g.Find(Dialog));
        g.Run("key Escape");
        Assert.Null(g.Find(Dialog));
        Assert.False(EngineHost.QuitRequested);
    }

    [Fact]
    public void AnAnswerThatOpensAnotherDialog_LeavesItShownWithItsOwnCloseHandler()
    {
        var g = new TestGame();
        bool closed = false;
        // The first dialog's Yes opens a second dialog; the last handler given to that one sets
        // closed and must run only when the second dialog is closed with No.
        global::Dialog.ShowDialog("Sure?", b => global::Dialog.ShowDialog("Really?", null, b2 => { }, null, b2 => closed = true));
        g.Run("click " + Dialog + "/Root/Yes");
        Assert.Equal("Really?", Message(g));
        Assert.False(closed);
        g.Run("click " + Dialog + "/Root/No");
        Assert.True(closed);
        Assert.Null(g.Find(Dialog));
    }

    [Fact]
    public void AWarningShowsAloneAndClosesByItselfAfterItsDuration_EvenWhenPaused()
    {
        var g = new TestGame();
        // Time.timeScale is set to 0, as in a paused game; the warning must close all the same.
        Time.timeScale = 0;
        global::Dialog.ShowWarningMessage("Not enough fuel!");
        Assert.Equal("Not enough fuel!", g.Find(Dialog + "/Root/Warning").GetComponent<Text>().text);
        Assert.Null(g.Find(Dialog + "/Root/Message"));
        Assert.Null(g.Find(Dialog + "/Backdrop"));
        Assert.Null(g.Find(Dialog + "/Root/Ok"));

        // Still shown after 1.5 s and gone after 2.1 s, so the warning's duration lies between the
        // two.
        g.Run("wait 1.5");
        Assert.NotNull(g.Find(Dialog));
        g.Run("wait 0.6");
        Assert.Null(g.Find(Dialog));
    }
}
