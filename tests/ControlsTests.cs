/*
 * Each test loads ingame and asserts on which of Ctrl1 to Ctrl3 are active under ControlButtons
 * and on the CtrlType pref, which counts schemes from 0. Panels are reached through helpers that
 * search below the HUD object.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Controls: the control scheme on the level's HUD, chosen once (CtrlChoose) and kept,
// hidden while the bus is held, switched by CarControlUI.
public class ControlsTests
{
    const string Buttons = "HUD/Controls/ControlButtons";

    /// <summary>
    /// Strips the leading "HUD/" and searches under the HUD transform, because Transform.Find also
    /// finds inactive children and GameObject.Find does not; ControlChoice and ControlSetting are
    /// checked while inactive.
    /// </summary>
    static GameObject At(string path) => GameObject.Find("HUD").transform.Find(path.Substring(4)).gameObject;

    /// <summary>
    /// Joins the names of the active Ctrl1 to Ctrl3 children; for example, only the third active
    /// gives "Ctrl3", and none active gives an empty string.
    /// </summary>
    static string Active(string parent) =>
        string.Join(",", Enumerable.Range(1, 3).Where(i => At(parent + "/Ctrl" + i).activeSelf).Select(i => "Ctrl" + i));

    [Fact]
    public void ControlChoice_ShowsOnTheFirstStart_AndTheChosenSchemeIsKept()
    {
        var g = new TestGame().Run("load ingame", "frames 3");
        Assert.True(At("HUD/ControlChoice").activeSelf);
        Assert.False(At("HUD/ControlSetting").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("CtrlType", -1));
        Assert.Equal("Ctrl1", Active(Buttons));

        g.Run("click HUD/ControlChoice/Choose3", "click HUD/ControlChoice/OK", "frames 1");
        // Choose3 saves CtrlType 2: 0 is Ctrl1 and 2 is Ctrl3.
        Assert.Equal(2, PlayerPrefs.GetInt("CtrlType"));
        Assert.Equal("Ctrl3", Active(Buttons));
        Assert.True(At("HUD/ControlChoice/Choose3/Yes").activeSelf);
        Assert.False(At("HUD/ControlChoice/Choose1/Yes").activeSelf);
        Assert.False(At("HUD/ControlChoice").activeSelf);
        Assert.True(At("HUD/ControlSetting").activeSelf);

        g.Restart();
        g.Run("load ingame", "frames 3");
        Assert.False(At("HUD/ControlChoice").activeSelf);
        Assert.True(At("HUD/ControlSetting").activeSelf);
        Assert.Equal("Ctrl3", Active(Buttons));
        g.Run("click HUD/ControlSetting");
        Assert.True(At("HUD/ControlChoice").activeSelf);
        Assert.True(At("HUD/ControlChoice/Choose3/Yes").activeSelf);
    }

    [Fact]
    public void ControlButtons_HideWhileTheBusStopBoards_AndShowAfter()
    {
        var g = new TestGame().Run("load ingame", "frames 3");
        // Moving the bus to z 36 starts the boarding; after 6 s one mission of two is done, and
        // the controls are back at full scale.
        Scenes.ingameBus.transform.position = new Vector3(0, 0, 36);
        g.Run("frames 2");
        Assert.Equal(Vector3.zero, At(Buttons).transform.localScale);
        Assert.Equal(Vector3.zero, At("HUD/Controls").transform.localScale);
        Assert.False(At("HUD/Skip").activeSelf);
        g.Run("wait 6");
        Assert.Equal("1/2", At("HUD/Missions").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal(Vector3.one, At(Buttons).transform.localScale);
        Assert.Equal(Vector3.one, At("HUD/Controls").transform.localScale);
    }

    [Fact]
    public void CarControlUI_SwitchesToOneScheme()
    {
        // ChangeCtrl 1 counts from 0 like CtrlType, so it leaves only Ctrl2 active.
        new TestGame().Run("load ingame", "frames 3", "call " + Buttons + " CarControlUI.ChangeCtrl 1");
        Assert.Equal("Ctrl2", Active(Buttons));
    }
}
