using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The cover menu.
public class CoverTests
{
    static string Scene => SceneManager.GetActiveScene().name;

    static Vector2 Position(TestGame g, string path) => g.Find(path).GetComponent<RectTransform>().anchoredPosition;

    // Ten levels of three stars: the data's target of 30.
    static string[] Stars(int levels)
    {
        var prefs = new string[levels];
        for (int i = 0; i < levels; i++) prefs[i] = "int level" + (i + 1) + "_nowStars 3";
        return prefs;
    }

    [Fact]
    public void ProModeLoadsTheGarageThroughTheLoadingScreen()
    {
        var g = new TestGame();
        g.Run("click Canvas/Menu/ProMode", "frames 2");
        Assert.Equal("Loading", Scene);
        // Two frames in, the loading screen shows a quarter-filled bar with its car at x -200;
        // five more frames reach the garage.
        Assert.Equal(0.25f, g.Find("Canvas/Bar").GetComponent<Image>().fillAmount);
        Assert.Equal(-200f, Position(g, "Canvas/Bar/Car").x);
        g.Run("frames 5");
        Assert.Equal("Garage", Scene);
        // The -1 default shows that ProMode actually wrote IsFreeMode 0.
        Assert.Equal(0, PlayerPrefs.GetInt("IsFreeMode", -1));
    }

    [Fact]
    public void LockedFreeModeShowsItsPanelAndLoadsNothing_OnlyAPaidPurchaseOpensIt()
    {
        var g = new TestGame();
        g.Run("click Canvas/Menu/FreeMode", "wait 0.5");
        Assert.Equal(Vector2.zero, Position(g, "Canvas/FreeModePanel"));
        Assert.Equal("$3.99", g.Find("Canvas/FreeModePanel/Price").GetComponent<Text>().text);

        // purchaseSucceeds is false by default, so Buy prints the refusal for FreeModeKey_6, and
        // nothing unlocks or loads.
        g.Run("click Canvas/FreeModePanel/Buy", "wait 1");
        Assert.Contains("[billing] FreeModeKey_6: not paid", g.Text);
        Assert.Equal(0, PlayerPrefs.GetInt("FreeModeIsUnLock"));
        Assert.NotNull(g.Find("Canvas/Menu/FreeMode/Lock"));
        Assert.Null(g.Find("Canvas/Menu/FreeMode/Open"));
        Assert.Equal("Cover", Scene);

        g.Run("click Canvas/FreeModePanel/Close", "wait 0.5");
        Assert.Equal(new Vector2(0, -720), Position(g, "Canvas/FreeModePanel"));
        Assert.Equal("Cover", Scene);

        // The shared SDK instance now pays; the paid purchase closes the panel and swaps the Lock
        // child for Open.
        ZallalinSDK.Instance().purchaseSucceeds = true;
        g.Run("click Canvas/Menu/FreeMode", "wait 0.5", "click Canvas/FreeModePanel/Buy", "wait 0.5");
        Assert.Equal(1, PlayerPrefs.GetInt("FreeModeIsUnLock"));
        Assert.Equal(new Vector2(0, -720), Position(g, "Canvas/FreeModePanel"));
        Assert.NotNull(g.Find("Canvas/Menu/FreeMode/Open"));
    }

    [Fact]
    public void StarTextsAndBarFollowTheStarsAndTheTargetUnlocksFreeMode()
    {
        // Every level key counts, level40 too: 3 + 2 + 1 = 6 stars of 30 fill the bar to 0.2.
        var g = new TestGame("int level1_nowStars 3", "int level2_nowStars 2", "int level40_nowStars 1");
        Assert.Equal("6", g.Find("Canvas/Menu/Stars/NowStar").GetComponent<Text>().text);
        Assert.Equal("/30", g.Find("Canvas/Menu/Stars/DestStar").GetComponent<Text>().text);
        Assert.Equal(0.2f, g.Find("Canvas/Menu/Stars/UnlockBar").GetComponent<Image>().fillAmount, 3);
        Assert.Equal("6", g.Find("Canvas/FreeModePanel/NowStar").GetComponent<Text>().text);
        Assert.NotNull(g.Find("Canvas/Menu/FreeMode/Lock"));

        // Prefs kept from the first start still hold level40 = 1, so it is set to 0 to make the
        // total exactly 30 rather than 31.
        g.Restart(Stars(10).Append("int level40_nowStars 0").ToArray());
        Assert.Equal("30", g.Find("Canvas/Menu/Stars/NowStar").GetComponent<Text>().text);
        Assert.Equal(1f, g.Find("Canvas/Menu/Stars/UnlockBar").GetComponent<Image>().fillAmount);
        Assert.Null(g.Find("Canvas/Menu/FreeMode/Lock"));
        Assert.NotNull(g.Find("Canvas/Menu/FreeMode/Open"));
    }

    [Fact]
    public void SoundAndMusicAreKeptAcrossAStartAndEasySettingFollows()
    {
        var g = new TestGame();
        Assert.True(g.Find("Canvas/Setting/Sound").GetComponent<Toggle>().isOn);
        Assert.NotNull(g.Find("Canvas/Setting/Sound/On"));
        // Both toggles are switched off; a restart must then read them back from the prefs.
        g.Run("toggle Canvas/Setting/Sound off", "toggle Canvas/Setting/Music off");
        Assert.Null(g.Find("Canvas/Setting/Sound/On"));
        Assert.NotNull(g.Find("Canvas/Setting/Music/Off"));

        g.Restart();
        Assert.False(g.Find("Canvas/Setting/Sound").GetComponent<Toggle>().isOn);
        Assert.False(g.Find("Canvas/Setting/Music").GetComponent<Toggle>().isOn);
        Assert.Null(g.Find("Canvas/Setting/Sound/On"));
        Assert.NotNull(g.Find("Canvas/Setting/Sound/Off"));
        Assert.NotNull(g.Find("Canvas/Setting/Music/Off"));

        g.Run("toggle Canvas/Setting/Music on");
        g.Restart();
        Assert.True(g.Find("Canvas/Setting/Music").GetComponent<Toggle>().isOn);
        Assert.NotNull(g.Find("Canvas/Setting/Music/On"));
        Assert.False(g.Find("Canvas/Setting/Sound").GetComponent<Toggle>().isOn);
    }

    [Fact]
    public void SettingsPanelOpensAndClosesAndItsHelpLoadsTheHelpScene()
    {
        var g = new TestGame();
        g.Run("click Canvas/Menu/SettingButton", "wait 0.5");
        Assert.Equal(Vector2.zero, Position(g, "Canvas/Setting"));
        // The settings button toggles the panel, and Close slides it away as well.
        g.Run("click Canvas/Menu/SettingButton", "wait 0.5");
        Assert.Equal(new Vector2(0, -720), Position(g, "Canvas/Setting"));
        g.Run("click Canvas/Menu/SettingButton", "wait 0.5", "click Canvas/Setting/Close", "wait 0.5");
        Assert.Equal(new Vector2(0, -720), Position(g, "Canvas/Setting"));
        g.Run("click Canvas/Menu/SettingButton", "wait 0.5");
        Assert.Equal(Vector2.zero, Position(g, "Canvas/Setting"));

        // The Help scene loads with a delay: the cover is still active after 1.5 s, and Help is
        // active after 2.1 s.
        g.Run("click Canvas/Setting/Help", "wait 1.5");
        Assert.Equal("Cover", Scene);
        g.Run("wait 0.6");
        Assert.Equal("Help", Scene);
    }

    [Fact]
    public void TheCoverPlaylistStartsAndReplacesAnotherOne()
    {
        var g = new TestGame();
        g.Run("wait 0.2");
        Assert.Equal("Cover", MasterAudio.OnlyPlaylistController.PlaylistName);

        g.Restart();
        // A Garage playlist started by hand before the cover has run must be replaced by Cover and
        // left playing.
        MasterAudio.StartPlaylist("Garage");
        g.Run("wait 0.2");
        Assert.Equal("Cover", MasterAudio.OnlyPlaylistController.PlaylistName);
        Assert.Equal(PlaylistController.PlaylistStates.Playing, MasterAudio.OnlyPlaylistController.PlaylistState);
        Assert.Contains("[music] Cover", g.Text);
    }
}
