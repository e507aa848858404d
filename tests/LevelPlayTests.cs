/*
 * Plays the ingame scene through a scripted TestGame, driving the bus with the Vertical axis or
 * placing it by hand with ParkAt. Helpers get the bus, the CarParkGameRule instance, level records
 * and HUD text. The tests follow a level from pickup to drop-off, bus stop and final point. They
 * check stars, best times and rewards on a win, fail conditions, pause, camera behaviour, ad
 * rewards, HUD number animation, the skip button, moving to the next level and prop resetting.
 * Rule.time is set directly in places to reach the time thresholds without waiting.
 */
using System.Linq;
using GameDataEditor;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Playing a level: the ingame scene's small level, stops 12 m apart along +z.
public class LevelPlayTests
{
    // From one stop to the next: 2.3 s on the gas, 0.8 s on the brake, then let go.
    static readonly string[] Leg = { "axis Vertical 1", "wait 2.3", "axis Vertical -1", "wait 0.8", "axis Vertical 0" };

    static GameObject Bus => Scenes.ingameBus;
    static CarParkGameRule Rule => CarParkGameRule.instanse;

    static TestGame Level(params string[] prefs) => new TestGame(prefs).Run("load ingame", "frames 3");

    /// <summary>
    /// Level numbers count from 1, and the data list counts from 0.
    /// </summary>
    static GDELevelDataData LevelData(int i) => Main.Sington().GetNowLevelData(i - 1);

    static string Text(TestGame g, string path) => g.Find(path).GetComponent<UnityEngine.UI.Text>().text;

    // The object at path from an active root, itself active or not.
    static GameObject At(string path)
    {
        // The first path segment must be an active root. The rest is found under it even when
        // inactive, which is how the hidden HUD panels and missions are read.
        int slash = path.IndexOf('/');
        Transform root = GameObject.Find(path.Substring(0, slash)).transform;
        return root.Find(path.Substring(slash + 1)).gameObject;
    }

    // Stands the bus still with its ParkCube over the point (x, z).
    static void ParkAt(TestGame g, float x, float z)
    {
        // Clearing the velocity keeps the bus from sliding off the spot. The two frames give
        // triggers a chance to notice it there.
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

        // After one second on the gas, the speed text must show a two-digit km/H value.
        g.Run("axis Vertical 1", "wait 1");
        Assert.Matches("^[1-9][0-9]km/H$", Text(g, "HUD/Speed/SpeedText"));
        // One more second and a bit makes up the 2.3 s of gas, then the brake half of Leg stops
        // the bus at the first stop. While the passenger walks, the Skip button is shown and the
        // control buttons are scaled to zero.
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
        // Worked example: if Rule.time were 60, the time bonus would be 50 × 60 / 120 = 25, and
        // the coins would become 1000 + 100 + 25 = 1125.
        int timeBonus = (int)(50 * (120 - Rule.time) / 120);
        Assert.Equal(timeBonus.ToString(), Text(g, "HUD/WinPanel/TimeBonus"));
        Assert.Equal(1000 + 100 + timeBonus, g.User.money);
        Assert.Equal(3, LevelData(1).nowStars);
        Assert.Equal(Rule.time, LevelData(1).best);
        Assert.True(LevelData(2).isunlcok);
        Assert.Equal(g.Find("FinalPoint/SkidPoint/ParkPosition").transform.position, Bus.transform.position);
    }

    // The pickup, the drop-off and the bus stop served with the bus set down on each, then the bus just before the
    // final point with the gas on.
    static void FinishMissions(TestGame g)
    {
        // The waits of 3, 4 and 6 seconds match how long the pickup walk, the drop-off walk and
        // the bus-stop boarding take in the first test.
        ParkAt(g, 0, 12);
        g.Run("wait 3");
        ParkAt(g, 0, 24);
        g.Run("wait 4");
        ParkAt(g, 0, 36);
        g.Run("wait 6");
    }

    static void DriveIntoFinal(TestGame g)
    {
        // Places the bus at z = 40.5 and holds the gas for three seconds to carry it into the
        // final point.
        ParkAt(g, 0, 40.5f);
        g.Run("axis Vertical 1", "wait 3", "axis Vertical 0");
    }

    [Fact]
    public void Bus_IsTheUsersCar_WithItsPaintWheelAndUpgradedStats()
    {
        // At level 3, the bus should have maxSpeed 60 + 3 × 4 = 72 and SteerAngle 20 + 3 × 2 = 26,
        // and both saved textures should be applied.
        Level("int car1_nowLevel 3", "string car1_nowpaint car1_Paint3", "string car1_nowwheel car1_Wheel2");
        Assert.Equal("Bus1car", Bus.name);
        PartyBus party = Bus.GetComponent<PartyBus>();
        Assert.Equal("CarTex/car1_Paint3", party.body.GetTexture("_MainTex").name);
        Assert.Equal("CarTex/car1_Wheel2", party.wheel.GetTexture("_MainTex").name);
        var car = Bus.GetComponent<RMCRealisticMotorcycleController>();
        Assert.Equal(60 + 3 * 4, car.maxSpeed);
        Assert.Equal(20 + 3 * 2, car.SteerAngle);
    }

    [Fact]
    public void Win_StarsFollowTheTimeThresholds_AndTheRecordKeepsItsBest()
    {
        var g = Level("int level1_nowStars 3", "float level1_best 50");
        FinishMissions(g);
        // At 90 s the win is worth one star and a star bonus of 33. The stored record of 3 stars
        // and 50 s is better, so it stays.
        Rule.time = 90;
        DriveIntoFinal(g);
        Assert.True(At("HUD/WinPanel").activeSelf);
        Assert.Equal("1/3", Text(g, "HUD/WinPanel/Stars"));
        Assert.Equal("33", Text(g, "HUD/WinPanel/StarBonus"));
        Assert.Equal(3, LevelData(1).nowStars);
        Assert.Equal(50, LevelData(1).best);

        g = Level();
        FinishMissions(g);
        // A fresh game has no stored best. 110 s earns no stars, and the best lands between 110
        // and 114 because the clock keeps running during the drive. Level 2 still unlocks.
        Rule.time = 110;
        DriveIntoFinal(g);
        Assert.Equal("0/3", Text(g, "HUD/WinPanel/Stars"));
        Assert.InRange(LevelData(1).best, 110, 114);
        Assert.True(LevelData(2).isunlcok);
    }

    [Fact]
    public void FinalPoint_StaysShutUntilEveryMissionIsDone()
    {
        var g = Level();
        // Only the pickup is done here, so the final point has not appeared. Driving to its place
        // must not win, and the mission count stays at 0/2.
        ParkAt(g, 0, 12);
        g.Run("wait 3");
        DriveIntoFinal(g);
        Assert.False(At("HUD/WinPanel").activeSelf);
        Assert.Null(g.Find("FinalPoint"));
        Assert.Equal("0/2", Text(g, "HUD/Missions"));
    }

    [Fact]
    public void Fail_LeavingTheArea_OrRunningOutOfTime()
    {
        var g = Level();
        // Reversing for four seconds leaves the area. That fails the level, disables the bus
        // controller and freezes the clock.
        g.Run("axis Vertical -1", "wait 4");
        Assert.True(At("HUD/FailPanel").activeSelf);
        Assert.Equal("Out of the area!", Text(g, "HUD/FailPanel/Hint"));
        Assert.False(Bus.GetComponent<RMCRealisticMotorcycleController>().enabled);
        float stopped = Rule.time;
        g.Run("wait 1");
        Assert.Equal(stopped, Rule.time);

        g = Level();
        // 119 s plus 1.1 s passes the 120 s limit. The fail must not pay any coins, so the balance
        // stays at 1000.
        Rule.time = 119;
        g.Run("wait 1.1");
        Assert.True(At("HUD/FailPanel").activeSelf);
        Assert.Equal("Time over!", Text(g, "HUD/FailPanel/Hint"));
        Assert.Equal("Time over!", Text(g, "HUD/Info"));
        Assert.Equal(1000, g.User.money);
    }

    [Fact]
    public void Pause_StopsTheClockAndTheBus_ResumeGoesOn()
    {
        var g = Level();
        // While paused, Time.timeScale is 0, so neither the clock nor the bus may change during
        // the wait that follows.
        g.Run("axis Vertical 1", "wait 1", "click HUD/Pause", "frames 2");
        Assert.Equal(0, Time.timeScale);
        Assert.True(At("HUD/PausePanel").activeSelf);
        float clock = Rule.time;
        Vector3 place = Bus.transform.position;
        g.Run("wait 1");
        Assert.Equal(clock, Rule.time);
        Assert.Equal(place, Bus.transform.position);

        g.Run("click HUD/PausePanel/Resume", "wait 1.1");
        Assert.Equal(1, Time.timeScale);
        Assert.False(At("HUD/PausePanel").activeSelf);
        Assert.True(Rule.time > clock);
        Assert.True(Bus.transform.position.z > place.z);
    }

    [Fact]
    public void Camera_FollowsTheBus_SwitchesInItsZone_AndShakesOnAHardCrash_WithACrashSound()
    {
        var g = Level();
        SmoothFollow follow = Rule.followCamera;
        g.Run("axis Vertical 1", "wait 2", "axis Vertical 0");
        Assert.InRange((follow.transform.position - Bus.transform.Find("CameraTarget").position).magnitude, 0, 0.5f);
        // z = 30 lies in the Cam2 zone and z = 18 in the Cam1 zone. Parking in each zone switches
        // the active view.
        ParkAt(g, 0, 30);
        Assert.Equal("Cam2", follow.nowFollowData.name);
        ParkAt(g, 0, 18);
        Assert.Equal("Cam1", follow.nowFollowData.name);

        Transform camera = follow.transform.Find("AnchorPoint/MainCamera");
        // Turned sideways and driven from the origin, the bus crashes hard. That shakes the camera
        // and plays the impact sound. The camera returns to zero one second after the gas is
        // released.
        Bus.transform.eulerAngles = new Vector3(0, -90, 0);
        ParkAt(g, 0, 0);
        g.Run("axis Vertical 1", "wait 2.5");
        Assert.True(g.Text.Contains("Shake"), g.Text);
        Assert.Contains("[sound] DefaultCarImpact", g.Text);
        Assert.NotEqual(Vector3.zero, camera.localPosition);
        g.Run("axis Vertical 0", "wait 1");
        Assert.Equal(Vector3.zero, camera.localPosition);

        // A view overridden while it is on: its turning moves the camera, not the stored view.
        SmoothFollowData turning = follow.ReturnCamera("Cam1").Copy();
        turning.useLineRotate = true;
        turning.rotateSpeed = new Vector3(0, 30, 0);
        follow.OverrideCamera(turning);
        g.Run("wait 1");
        Assert.Equal(turning.angleOffset, follow.ReturnCamera("Cam1").angleOffset);
        Assert.NotEqual(turning.angleOffset, follow.nowFollowData.angleOffset);
    }

    [Fact]
    public void AdDoublesTheTimeBonusOnce()
    {
        var g = Level();
        FinishMissions(g);
        DriveIntoFinal(g);
        int money = g.User.money, timeBonus = int.Parse(Text(g, "HUD/WinPanel/TimeBonus")), total = int.Parse(Text(g, "HUD/WinPanel/TotalBonus"));
        // The ad pays the time bonus a second time and doubles the shown bonus. It also scales its
        // own button to zero, so it can only be used once.
        g.Run("click HUD/WinPanel/DoubleReward/WatchAd", "wait 1.5");
        Assert.Contains("[ad] rewarded video", g.Text);
        Assert.Equal(money + timeBonus, g.User.money);
        Assert.Equal((2 * timeBonus).ToString(), Text(g, "HUD/WinPanel/TimeBonus"));
        Assert.Equal((total + timeBonus).ToString(), Text(g, "HUD/WinPanel/TotalBonus"));
        Assert.Equal(Vector3.zero, At("HUD/WinPanel/DoubleReward").transform.localScale);
    }

    [Fact]
    public void NumberAnimation_ChainsFromItsEndEvent_AndRunsAgainWithAPrefix()
    {
        var g = Level();
        FinishMissions(g);
        DriveIntoFinal(g);
        var bonus = g.Find("HUD/WinPanel/TimeBonus").GetComponent<TextChangeAnimation>();
        bool ended = false;
        // The second ChangeNum starts from the first one's end callback, so "20" and ended both
        // show that the chain ran through.
        bonus.ChangeNum(10, () => bonus.ChangeNum(20, () => ended = true));
        g.Run("wait 2.5");
        Assert.Equal("20", Text(g, "HUD/WinPanel/TimeBonus"));
        Assert.True(ended);

        // Starting a second prefixed run after the first has finished must end on "x40".
        bonus.ChangeNum("x", 30);
        g.Run("wait 1.5");
        bonus.ChangeNum("x", 40);
        g.Run("wait 1.5");
        Assert.Equal("x40", Text(g, "HUD/WinPanel/TimeBonus"));
    }

    [Fact]
    public void SkipButton_SeatsTheWalkingPassengerAtOnce()
    {
        var g = Level();
        ParkAt(g, 0, 12);
        // Skipping seats the walking passenger at once, moves on to the drop-off mission, hides
        // Skip and gives control back to the bus.
        g.Run("frames 3", "click HUD/Skip", "wait 0.6");
        MotorPassagerAnimator passager = Bus.GetComponent<MotorDriverAnimator>().currentPassager;
        Assert.True(passager.isGetOn);
        Assert.Equal(Bus.transform.Find("Seat").position, passager.transform.position);
        Assert.True(At("Level/GetOffMission1").activeSelf);
        Assert.False(At("HUD/Skip").activeSelf);
        Assert.True(Bus.GetComponent<RMCRealisticMotorcycleController>().enabled);

        // A skipped walk does not stop the next one: the same passenger's later walks run to their end.
        MotorDriverAnimator driver = Bus.GetComponent<MotorDriverAnimator>();
        // Walks started again after a skip must run to the end without being cut short.
        passager.BeginGetOn(driver.getOnPath, driver.passagerSeat);
        g.Run("wait 3");
        Assert.True(passager.isGetOn);
        ParkAt(g, 0, 24);
        g.Run("frames 3", "click HUD/Skip", "wait 0.6");
        Assert.True(passager.isGetOff);
        passager.BeginGetOff(driver.getOffPath, passager.getOffTargetEndPosition);
        g.Run("wait 3");
        Assert.True(passager.isGetOff);
    }

    [Fact]
    public void NextLevel_LoadsTheNextRecordThroughTheLoadingScreen()
    {
        var g = Level();
        FinishMissions(g);
        DriveIntoFinal(g);
        // The Next button goes through the Loading scene to ingame with level 2, and the star-time
        // text starts with "01:0".
        g.Run("click HUD/WinPanel/Next", "frames 1");
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
        g.Run("wait 1");
        Assert.Equal("ingame", SceneManager.GetActiveScene().name);
        Assert.Equal(2, g.User.nowlevel);
        Assert.StartsWith("01:0", Text(g, "HUD/StarTime"));
    }

    [Fact]
    public void Prop_KnockedAwayByTheBus_IsBackWhereItStoodAfterItsDelay()
    {
        var g = Level();
        Transform cone = g.Find("Props/Cone").transform;
        Vector3 start = cone.position;
        // The bus starts 6 m behind the cone and drives into it. The cone must move more than 2 m,
        // then stand exactly at its start position again 30 s later.
        ParkAt(g, start.x, start.z - 6);
        g.Run("axis Vertical 1", "wait 2", "axis Vertical 0");
        Assert.True(Vector3.Distance(start, cone.position) > 2);
        g.Run("wait 30");
        Assert.Equal(start, cone.position);
    }
}
