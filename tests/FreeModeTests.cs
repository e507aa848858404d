/*
 * Runs free-mode driving end to end. It covers reaching the garage and city from the cover,
 * burning and refilling fuel and the fuel panel. It also covers the day or night city, leaving the
 * area, EasyTrafficSystem's NPC traffic, the spline AICars and the minimap. Most tests start from
 * FreeCity, then drive with the Vertical axis and timed waits. Prefs persist through Restart, so
 * positions and fuel can be checked after a new start.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Free mode: fuel, the city, traffic, minimap.
public class FreeModeTests
{
    /// <summary>
    /// Ten levels at three stars each make 30 in all, which unlocks free mode without a purchase.
    /// </summary>
    static readonly string[] Stars = Enumerable.Range(1, 10).Select(i => "int level" + i + "_nowStars 3").ToArray();

    // The ingame scene in free mode, with the city loaded (3 s first: traffic points ignore the first 3 s of play).
    static TestGame FreeCity(params string[] prefs)
    {
        var g = new TestGame(prefs.Concat(new[] { "int FristTime_Set 1", "int IsFreeMode 1" }).ToArray());
        return g.Run("wait 3", "load ingame", "frames 3");
    }

    static Vector2 Anchored(TestGame g, string path) => g.Find(path).GetComponent<RectTransform>().anchoredPosition;

    static GameObject Bus => Scenes.ingameBus;

    [Fact]
    public void FreeMode_OpensByStars_DrivesTheCityOnFuel_AndKeepsTheBusPlace()
    {
        var g = new TestGame(Stars);
        g.Run("click Canvas/Menu/FreeMode", "wait 3");
        Assert.Equal("Garage", SceneManager.GetActiveScene().name);
        Assert.Contains("Percent \"100%\"", g.Run("show Canvas/OilPanel").Text);

        g.Run("click Canvas/Play", "wait 3");
        Assert.Equal("ingame", SceneManager.GetActiveScene().name);
        Assert.NotNull(g.Find("ingameDay").GetComponent<TwoCityScene>());
        Assert.Null(g.Find("ingameNight"));
        // Four seconds of throttle and eight of coasting burn between 2 and 4 of the 100 units,
        // and the level timer stays at 0 in free mode.
        g.Run("axis Vertical 1", "wait 4", "axis Vertical 0", "wait 8");
        Assert.Equal(0f, CarParkGameRule.instanse.time);
        float oil = g.User.gameOil;
        Assert.InRange(oil, 96f, 98f);
        Vector3 left = Bus.transform.position;
        Assert.True(left.z > 20);

        g.Run("click HUD/Pause", "click HUD/PausePanel/Menu", "wait 3");
        Assert.Equal("Garage", SceneManager.GetActiveScene().name);
        // Leaving through the pause menu saves the bus position, compared to two decimals, and the
        // city object outlives the scene change.
        Assert.Equal(left.z, PlayerPrefs.GetFloat("carPosition_Z"), 2);
        Assert.NotNull(g.Find("ingameDay"));

        g.Restart();
        g.Run("click Canvas/Menu/FreeMode", "wait 3", "click Canvas/Play", "wait 3");
        Assert.Equal(left.z, Bus.transform.position.z, 1);
        // Kept, and perhaps a unit more: the garage refills one every 6 s.
        Assert.InRange(g.User.gameOil, oil, oil + 1);
    }

    [Fact]
    public void EmptyTank_OpensTheFuelPanel_AdAddsItsShare_PurchaseRefused_GarageLeaves()
    {
        var g = FreeCity("float UserData_gameOil 0.1");
        // (0, 800) is the fuel panel's hidden place above the screen; (0, 0) means it is shown.
        Assert.Equal(new Vector2(0, 800), Anchored(g, "OilAddCanvas/oilAddPanel"));
        // With 0.1 units, one second of throttle empties the tank, which opens the panel.
        g.Run("axis Vertical 1", "wait 1", "axis Vertical 0", "wait 1");
        Assert.Equal(0f, g.User.gameOil);
        Assert.Equal(Vector2.zero, Anchored(g, "OilAddCanvas/oilAddPanel"));
        Assert.Contains("Percent \"0%\"", g.Run("show HUD/Oil").Text);

        g.Run("click OilAddCanvas/oilAddPanel/Buy", "frames 2");
        Assert.Contains("[billing] OilKey_2.99: not paid", g.Text);
        Assert.Equal(0f, g.User.gameOil);
        Assert.Equal(0, PlayerPrefs.GetInt("realMoneyBuy_Oil"));

        // The ad adds 50 units, half of MaxOil 100, and hides the panel again.
        g.Run("click OilAddCanvas/oilAddPanel/WatchAd", "wait 1");
        Assert.Contains("[ad] rewarded video", g.Text);
        Assert.Equal(50f, g.User.gameOil);
        Assert.Equal(new Vector2(0, 800), Anchored(g, "OilAddCanvas/oilAddPanel"));

        g.Run("click OilAddCanvas/oilAddPanel/Garage", "wait 3");
        Assert.Equal("Garage", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Fuel_RefillsOutsideTheCityUpToMax_NotInIt_KeptAcrossRestarts()
    {
        // Last refill due 60 s ago, 6 s a unit (oilAddTime 600 / MaxOil 100): 10 units owed.
        var g = FreeCity("float UserData_gameOil 50", "int fristStart_Oil 1", "string lastRemainTime_Oil " + TestGame.Now(-60));
        // In the city no refill happens, even though 10 units are owed.
        g.Run("wait 1");
        Assert.Equal(50f, g.User.gameOil);

        g.Restart("int fristStart_Oil 1", "string lastRemainTime_Oil " + TestGame.Now(-60));
        // In the garage the owed units are added: 50 + 10 = 60. The remaining 40 units at 6 s each
        // take 240 s, so the remaining time starts with 04:.
        g.Run("load Garage", "frames 4");
        Assert.Equal(60f, g.User.gameOil);
        Assert.Contains("Percent \"60%\"", g.Run("show Canvas/OilPanel").Text);
        Assert.Contains("Remain \"04:", g.Text);

        // An hour back owes 600 units, but the garage fills only up to MaxOil 100; a start at the
        // cover alone refills nothing.
        g.Restart("string lastRemainTime_Oil " + TestGame.Now(-3600));
        Assert.Equal(60f, g.User.gameOil);
        g.Run("load Garage", "frames 2");
        Assert.Equal(100f, g.User.gameOil);
    }

    [Fact]
    public void City_FollowsTheDayFlag_WearsTheChosenScenesLight_IsKeptAcrossScenes_AndSwitched()
    {
        var g = new TestGame("int FristTime_Set 1", "int IsFreeMode 1");
        // Night is chosen with isDayTime false, and the night city carries the scene3 light of
        // intensity 0.9.
        g.User.isDayTime = false;
        g.User.nowScene = "scene3";
        g.Run("load ingame", "frames 3");
        Assert.Null(g.Find("ingameDay"));
        Assert.Equal(0.9f, g.Find("ingameNight/Directional light").GetComponent<Light>().intensity);

        g.Run("load Garage", "frames 2", "load ingame", "frames 3");
        // Coming back to ingame reuses the city instead of adding a second TwoCityScene.
        Assert.Single(UnityEngine.Object.FindObjectsOfType<TwoCityScene>());

        g.User.isDayTime = true;
        g.Run("load Garage", "load ingame", "frames 3");
        Assert.Null(g.Find("ingameNight"));
        Assert.Equal(0.9f, g.Find("ingameDay/Directional light").GetComponent<Light>().intensity);
    }

    [Fact]
    public void LeavingTheCity_FailsTheDrive_StopsTheFuel_AndTheNextVisitStartsAtTheStartPoint()
    {
        // Starting at x 290, turned 90 degrees, four seconds of throttle leave the area.
        var g = FreeCity("float carPosition_X 290", "float carAngle_Y 90");
        g.Run("axis Vertical 1", "wait 4");
        Assert.Equal("Out of the area!", g.Find("HUD/FailPanel/Hint").GetComponent<UnityEngine.UI.Text>().text);
        Assert.True(g.Find("HUD/FailPanel").activeSelf);
        float oil = g.User.gameOil;
        // Two more seconds with the throttle on burn no fuel after the failure.
        g.Run("wait 2");
        Assert.Equal(oil, g.User.gameOil);

        g.Run("axis Vertical 0", "click HUD/FailPanel/Restart", "wait 3");
        // Restart after a failure puts the bus at ingameStart, not at the saved position.
        Assert.Equal(Scenes.ingameStart.transform.position, Bus.transform.position);
    }

    // The bus keeps 10 m above the car, so the car stays in its zone (CarMainTrigger) and nothing of the bus is in its way.
    static void Ride(TestGame g, NpcCar car, float seconds)
    {
        // Runs six steps of five frames for each second: Ride(g, car, 1) runs 30 frames, and
        // Ride(g, car, 0.5f) runs 15, since the loop stops at i < 3.
        for (int i = 0; i < seconds * 6; i++)
        {
            Bus.transform.position = car.transform.position + Vector3.up * 10;
            g.Run("frames 5");
        }
    }

    [Fact]
    public void Traffic_SpawnsAtPointsTheBusReaches_UpToTheLimit_DrivesPointToPoint_AndGoesOutOfReach()
    {
        // The bus left inside the south-west corner: its zone reaches three traffic points.
        var g = FreeCity("float carPosition_X -70", "float carPosition_Z -70");
        EasyTrafficSystem traffic = EasyTrafficSystem.single;
        // One to three cars spawn at the points in reach at the start.
        Assert.InRange(traffic.npcList.Count, 1, 3);
        NpcCar car = traffic.npcList[0];
        var seen = new System.Collections.Generic.List<TrafficInfoPoint> { car.target };
        // Following the first car for 24 rides records each new target it drives to; every target
        // must be the previous one's nextTrafficPoint.
        for (int i = 0; i < 24; i++)
        {
            Ride(g, car, 1);
            if (car.target != seen.Last()) seen.Add(car.target);
        }
        Assert.True(seen.Count >= 3);
        for (int i = 1; i < seen.Count; i++)
            Assert.Same(seen[i - 1].nextTrafficPoint, seen[i]);

        Bus.transform.position = seen[0].transform.position;
        g.Run("frames 2");
        // Forty spawn calls at one point stop at maxNpc cars.
        for (int i = 0; i < 40; i++)
            traffic.CreatCar(seen[0]);
        Assert.Equal(traffic.maxNpc, traffic.npcList.Count);

        g.Run("frames 2");
        // Far from every point, all cars are destroyed, and their list entries then compare equal
        // to null through Unity's overloaded ==.
        Bus.transform.position = new Vector3(250, 0, 250);
        g.Run("frames 3");
        Assert.All(traffic.npcList, c => Assert.True(c == null));
    }

    [Fact]
    public void NpcCar_SlowsForWhatIsAhead_AndPausesWhenHit()
    {
        var g = FreeCity("float carPosition_X -70", "float carPosition_Z -70");
        NpcCar car = EasyTrafficSystem.single.npcList[0];
        Ride(g, car, 1);
        Assert.Equal(5f, car.nowSpeed);

        var block = new GameObject("Block") { layer = LayerMask.NameToLayer("Vehicle") };
        block.AddComponent<BoxCollider>().size = new Vector3(4, 4, 4);
        // A Vehicle-layer box 4 m ahead of the car's ray origin stops the car within 15 frames.
        // Once the box is removed, the car speeds back up to between 2 and 4 within 30 frames.
        block.transform.position = car.ray.position + car.ray.forward * 4;
        Ride(g, car, 0.5f);
        Assert.Equal(0f, car.nowSpeed);
        UnityEngine.Object.Destroy(block);
        Ride(g, car, 1);
        Assert.InRange(car.nowSpeed, 2f, 4f);

        var hit = new GameObject("Hit");
        hit.AddComponent<Rigidbody>();
        hit.AddComponent<BoxCollider>().size = new Vector3(4, 4, 4);
        // A Rigidbody box on the car for two frames counts as a hit: the car stays in place in the
        // hit state, and after 150 more frames it is running again.
        hit.transform.position = car.transform.position;
        g.Run("frames 2");
        UnityEngine.Object.Destroy(hit);
        Vector3 at = car.transform.position;
        Ride(g, car, 1);
        Assert.Equal(NpcCar.NpcCarState.hit, car.state);
        Assert.Equal(at, car.transform.position);
        Ride(g, car, 5);
        Assert.Equal(NpcCar.NpcCarState.run, car.state);
    }

    [Fact]
    public void SplineCars_FollowTheirPath_GoOnToTheNext_AndGhostHidesAndRestores()
    {
        var g = FreeCity();
        AICar car = g.Find("ingameDay/SplineCars/AICar1").GetComponent<AICar>();
        Assert.Equal("Path1", car.path.name);
        // Ten seconds bring AICar1 to z -60 on Path1, and 35 more take it onto Path2 at z 60;
        // precision 0 rounds both sides to whole units.
        g.Run("wait 10");
        Assert.Equal(-60f, car.transform.position.z, 0);
        Assert.InRange(car.transform.position.x, -5f, 10f);
        g.Run("wait 35");
        Assert.Equal("Path2", car.path.name);
        Assert.Equal(60f, car.transform.position.z, 0);

        g.Run("call ingameDay/SplineCars/AICar1 AICar.SetGhost true");
        Assert.False(car.carModel.activeSelf);
        Assert.False(car.aiCollider.enabled);
        // Turning ghost off restores the model and collider without moving the car from z 60.
        g.Run("call ingameDay/SplineCars/AICar1 AICar.SetGhost false", "wait 1");
        Assert.True(car.carModel.activeSelf && car.aiCollider.enabled);
        Assert.Equal(60f, car.transform.position.z, 0);
    }

    [Fact]
    public void SplineCar_HitByAVehicle_DrivesOnOnceItIsBackOnTheGround()
    {
        var g = FreeCity();
        AICar car = g.Find("ingameDay/SplineCars/AICar1").GetComponent<AICar>();
        var hit = new GameObject("Hit") { layer = LayerMask.NameToLayer("Vehicle") };
        hit.AddComponent<Rigidbody>();
        hit.AddComponent<BoxCollider>().size = new Vector3(4, 4, 4);
        hit.transform.position = car.transform.position;
        g.Run("frames 2");
        UnityEngine.Object.Destroy(hit);
        Assert.False(car.isRun);
        car.aiRigidbody.velocity = Vector3.zero;
        Vector3 ground = car.transform.position;
        // Lifted 3 m after the hit, the car stays stopped for 4.5 s; put back on the ground, it
        // drives on within 4 s.
        car.transform.position = ground + Vector3.up * 3;
        g.Run("wait 4.5");
        Assert.False(car.isRun);
        car.transform.position = ground;
        g.Run("wait 4");
        Assert.True(car.isRun);
    }

    [Fact]
    public void MiniMap_IconFollowsTheBus_TrackerFollowsTheIcon_ScaleResizes()
    {
        var g = FreeCity("float carPosition_X 40", "float carPosition_Z -20");
        g.Run("frames 1");
        // The bus at (40, -20) puts the icon at (10, -5), a quarter of the world offset;
        // ChangeSize doubles that to (20, -10) on the 300 by 300 map.
        Assert.Equal(new Vector2(10, -5), Anchored(g, "HUD/MiniMap/Map/PlayerIcon"));
        Assert.Equal(g.Find("HUD/MiniMap/Map/PlayerIcon").transform.position, g.Find("HUD/MiniMap/PlayerArrow").transform.position);

        g.Run("call HUD/MiniMap ChangeMapScale.ChangeSize", "frames 1");
        Assert.Equal(new Vector2(300, 300), g.Find("HUD/MiniMap/Map").GetComponent<RectTransform>().sizeDelta);
        Assert.Equal(new Vector2(20, -10), Anchored(g, "HUD/MiniMap/Map/PlayerIcon"));
        Assert.Equal(g.Find("HUD/MiniMap/Map/PlayerIcon").transform.position, g.Find("HUD/MiniMap/PlayerArrow").transform.position);
    }
}
