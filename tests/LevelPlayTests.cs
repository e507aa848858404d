using System.Linq;
using GameDataEditor;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Playing a level (DESIGN.md section 6, job 6): the ingame scene's small level, stops 12 m apart along +z.
public class LevelPlayTests
{
    // From one stop to the next: 2.3 s on the gas, 0.8 s on the brake, then let go.
    static readonly string[] Leg = { "axis Vertical 1", "wait 2.3", "axis Vertical -1", "wait 0.8", "axis Vertical 0" };

    static GameObject Bus => Scenes.ingameBus;
    static CarParkGameRule Rule => CarParkGameRule.instanse;

    static TestGame Level(params string[] prefs) => new TestGame(prefs).Run("load ingame", "frames 3");

    static GDELevelDataData LevelData(int i) => Main.Sington().GetNowLevelData(i - 1);

    static string Text(TestGame g, string path) => g.Find(path).GetComponent<UnityEngine.UI.Text>().text;

    // The object at path from an active root, itself active or not.
    static GameObject At(string path)
    {
        int slash = path.IndexOf('/');
        Transform root = GameObject.Find(path.Substring(0, slash)).transform;
        return root.Find(path.Substring(slash + 1)).gameObject;
    }

    // Stands the bus still with its ParkCube over the point (x, z).
    static void ParkAt(TestGame g, float x, float z)
    {
        Bus.transform.position = new Vector3(x, 0, z);
        Bus.GetComponent<Rigidbody>().velocity = Vector3.zero;
        g.Run("frames 2");
    }

    [Fact]
    public void Level_DrivenByTheAxes_TakesPassengersOnAndOff_BoardsTheStop_AndWinsAtTheFinalPoint()
    {
        var g = Level();
        Assert.Equal(Vector3.zero, Bus.transform.position);
        Assert.Equal("0/2", Text(g, "HUD/Missions"));
        Assert.Null(g.Find("FinalPoint"));
        Assert.False(At("Level/GetOffMission1").activeSelf);
        MotorPassagerAnimator passager = g.Find("Level/GetOnMission1/Area").GetComponent<ParkingGetOnArea>().passager;

        g.Run("axis Vertical 1", "wait 1");
        Assert.Matches("^[1-9][0-9]km/H$", Text(g, "HUD/Speed/SpeedText"));
        g.Run("wait 1.3").Run(Leg.Skip(2).ToArray()).Run("wait 0.5");
        Assert.True(At("HUD/Skip").activeSelf);
        Assert.Equal(Vector3.zero, g.Find("HUD/Controls/ControlButtons").transform.localScale);
        g.Run("wait 2.5");
        Assert.True(passager.isGetOn);
        Assert.Equal(Bus.transform.Find("Seat").position, passager.transform.position);
        Assert.False(At("Level/GetOnMission1").activeSelf);
        Assert.True(At("Level/GetOffMission1").activeSelf);
        Assert.Equal(Vector3.one, g.Find("HUD/Controls/ControlButtons").transform.localScale);
        Assert.NotEqual("00:00", Text(g, "HUD/Time"));

        g.Run(Leg).Run("wait 4");
        Assert.True(passager.isGetOff);
        Assert.InRange((passager.transform.position - new Vector3(4, 0, 24)).magnitude, 0, 1f);
        Assert.Equal("1/2", Text(g, "HUD/Missions"));

        g.Run(Leg).Run("wait 6");
        Assert.Null(g.Find("BusStop1"));
        Assert.Equal("2/2", Text(g, "HUD/Missions"));
        Assert.NotNull(g.Find("FinalPoint"));

        g.Run("axis Vertical 1", "wait 4");
        Assert.True(g.Find("FinalPoint").GetComponent<DoorTrigger>().inOpenFlag);
        Assert.True(At("HUD/WinPanel").activeSelf);
        Assert.Equal("3/3", Text(g, "HUD/WinPanel/Stars"));
        int timeBonus = (int)(50 * (120 - Rule.time) / 120);
        Assert.Equal(timeBonus.ToString(), Text(g, "HUD/WinPanel/TimeBonus"));
        Assert.Equal(1000 + 100 + timeBonus, g.User.money);
        Assert.Equal(3, LevelData(1).nowStars);
        Assert.Equal(Rule.time, LevelData(1).best);
        Assert.True(LevelData(2).isunlcok);
        Assert.Equal(g.Find("FinalPoint/SkidPoint/ParkPosition").transform.position, Bus.transform.position);
    }
}
