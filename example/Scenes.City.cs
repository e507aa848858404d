using System.Collections.Generic;
using FluffyUnderware.Curvy;
using UnityEngine;
using UnityEngine.UI;

// Free mode: the day and night cities ("ingameDay", "ingameNight", loaded additively by
// CityScene), their traffic (EasyTrafficSystem with TrafficInfoPoints and NpcCar prefabs; AICars on Curvy splines),
// the "TrafficInfoPoint" prefab, and the free-mode parts of the ingame scene (BuildFreeModeParts).
public static partial class Scenes
{
    // The city: a one-way ring road of traffic points (a square of CityRing each side of the centre), spline cars
    // on an inner ring (SplineRing), and walls out at CityEdge that end the drive (OutSideTriger).
    public const float CityRing = 100f, SplineRing = 60f, CityEdge = 300f;
    static string[] NpcCarPrefabs => new[] { "NpcCar/Taxi", "NpcCar/Van" };

    static partial void RegisterCity()
    {
        EngineHost.RegisterScene("ingameDay", () => BuildCity("ingameDay", true));
        EngineHost.RegisterScene("ingameNight", () => BuildCity("ingameNight", false));
        EngineHost.RegisterPrefab("TrafficInfoPoint", () => TrafficPoint("TrafficInfoPoint", null).gameObject);
        foreach (string path in NpcCarPrefabs)
            EngineHost.RegisterPrefab(path, () => BuildNpcCar(path.Substring(path.IndexOf('/') + 1)));
    }

    static void BuildCity(string name, bool day)
    {
        GameObject root = Obj(name);
        Add<TwoCityScene>(root);

        Light light = Add<Light>(Obj("Directional light", root.transform));
        light.type = LightType.Directional;
        light.intensity = day ? 1f : 0.3f;
        light.color = day ? Color.white : new Color(0.4f, 0.45f, 0.7f);
        light.transform.eulerAngles = new Vector3(50, -30, 0);

        // The road surface the cars keep to (NpcCar and AICar cast down onto the Ground layer); its top lies just
        // below y 0, so cars standing at 0 don't touch it.
        GameObject ground = Obj("Ground", root.transform);
        ground.layer = LayerMask.NameToLayer("Ground");
        ground.transform.position = new Vector3(0, -0.55f, 0);
        Add<BoxCollider>(ground).size = new Vector3(2 * CityEdge, 1, 2 * CityEdge);

        // The road and ground wear the chosen scene's skin, and its light replaces the city's own (SceneChanger).
        SceneChanger skin = SceneSkin(root);
        Add<MeshRenderer>(ground).sharedMaterials = new[] { skin.ground };
        Add<MeshRenderer>(Obj("Road", root.transform)).sharedMaterials = new[] { skin.road };

        // Out of the city: the player's car entering a wall posts OutSide.
        GameObject outside = Obj("OutSide", root.transform);
        for (int i = 0; i < 4; i++)
        {
            GameObject wall = Obj("Wall" + i, outside.transform);
            wall.transform.eulerAngles = new Vector3(0, 90 * i, 0);
            wall.transform.position = wall.transform.forward * (CityEdge + 5);
            BoxCollider box = Add<BoxCollider>(wall);
            box.isTrigger = true;
            box.size = new Vector3(2 * CityEdge + 20, 20, 10);
            Add<OutSideTriger>(wall);
        }

        BuildTraffic(root.transform);
        BuildSplineCars(root.transform);
    }

    // Traffic points every 50 units round the ring, each facing the next and linked to it (nextTrafficPoint).
    static void BuildTraffic(Transform city)
    {
        GameObject system = Obj("TrafficSystem", city);
        EasyTrafficSystem traffic = Add<EasyTrafficSystem>(system);
        traffic.maxNpc = 4;
        traffic.npcList = new List<NpcCar>();
        traffic.cars = new GameObject[NpcCarPrefabs.Length];
        for (int i = 0; i < NpcCarPrefabs.Length; i++)
            traffic.cars[i] = (GameObject)Resources.Load(NpcCarPrefabs[i]);

        Transform points = Obj("TrafficPoints", system.transform).transform;
        List<Vector3> ring = Ring(CityRing, 50f);
        var list = new List<TrafficInfoPoint>();
        for (int i = 0; i < ring.Count; i++)
        {
            TrafficInfoPoint point = TrafficPoint("TrafficInfoPoint" + i, points);
            point.index = i;
            point.transform.position = ring[i];
            point.transform.forward = ring[(i + 1) % ring.Count] - ring[i];
            list.Add(point);
        }
        for (int i = 0; i < list.Count; i++)
            list[i].nextTrafficPoint = list[(i + 1) % list.Count];
    }

    static TrafficInfoPoint TrafficPoint(string name, Transform parent)
    {
        TrafficInfoPoint point = Add<TrafficInfoPoint>(Obj(name, parent));
        point.connnetPoints = new TrafficInfoPoint[0];
        return point;
    }

    // The square ring (corners at +-half) as points every step units, counter-clockwise seen from above, from the
    // south-west corner.
    static List<Vector3> Ring(float half, float step)
    {
        Vector3[] corners = { new Vector3(-half, 0, -half), new Vector3(half, 0, -half), new Vector3(half, 0, half), new Vector3(-half, 0, half) };
        var ring = new List<Vector3>();
        for (int c = 0; c < 4; c++)
        {
            Vector3 from = corners[c], to = corners[(c + 1) % 4];
            int n = Mathf.RoundToInt(Vector3.Distance(from, to) / step);
            for (int k = 0; k < n; k++)
                ring.Add(Vector3.Lerp(from, to, (float)k / n));
        }
        return ring;
    }

    // A traffic car: NpcCar on the NpcCar layer with its body, a ray at its nose that looks for cars ahead, and
    // four wheels.
    static GameObject BuildNpcCar(string name)
    {
        GameObject car = Obj(name);
        car.layer = LayerMask.NameToLayer("NpcCar");
        Add<Rigidbody>(car);
        BoxCollider body = Add<BoxCollider>(car);
        body.center = new Vector3(0, 0.8f, 0);
        body.size = new Vector3(2, 1.5f, 4);
        NpcCar npc = Add<NpcCar>(car);
        npc.speed = 5;
        npc.rayDistance = 4;
        npc.groundLayer = 1 << LayerMask.NameToLayer("Ground");
        npc.barrierLayer = (1 << LayerMask.NameToLayer("Vehicle")) | (1 << LayerMask.NameToLayer("NpcCar"));
        npc.ray = Obj("Ray", car.transform).transform;
        npc.ray.localPosition = new Vector3(0, 0.8f, 2.2f);
        npc.wheels = Wheels(car.transform);
        return car;
    }

    static Transform[] Wheels(Transform car)
    {
        var wheels = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            wheels[i] = Obj("Wheel" + i, car).transform;
            wheels[i].localPosition = new Vector3(i % 2 == 0 ? -0.9f : 0.9f, 0.4f, i < 2 ? 1.3f : -1.3f);
        }
        return wheels;
    }

    // Two splines that make an inner ring (each ends where the other begins; its last control point's
    // TrafficPointInfo names the next one), and an AICar on each.
    static void BuildSplineCars(Transform city)
    {
        GameObject group = Obj("SplineCars", city);
        List<Vector3> ring = Ring(SplineRing, 2 * SplineRing);
        CurvySpline north = Spline("Path1", group.transform, ring[0], ring[1], ring[2]);
        CurvySpline south = Spline("Path2", group.transform, ring[2], ring[3], ring[0]);
        north.LastVisibleControlPoint.gameObject.AddComponent<TrafficPointInfo>().nextSegments.Add(south.FirstVisibleControlPoint);
        south.LastVisibleControlPoint.gameObject.AddComponent<TrafficPointInfo>().nextSegments.Add(north.FirstVisibleControlPoint);
        SplineCar("AICar1", group.transform, north);
        SplineCar("AICar2", group.transform, south);
    }

    static CurvySpline Spline(string name, Transform parent, params Vector3[] points)
    {
        CurvySpline spline = Add<CurvySpline>(Obj(name, parent));
        for (int i = 0; i < points.Length; i++)
            Add<CurvySplineSegment>(Obj("CP" + i.ToString("D4"), spline.transform)).Position = points[i];
        return spline;
    }

    static AICar SplineCar(string name, Transform parent, CurvySpline path)
    {
        GameObject car = Obj(name, parent);
        car.layer = LayerMask.NameToLayer("Vehicle");
        Rigidbody body = Add<Rigidbody>(car);
        BoxCollider box = Add<BoxCollider>(car);
        box.center = new Vector3(0, 0.8f, 0);
        box.size = new Vector3(2, 1.5f, 4);
        AICar ai = Add<AICar>(car);
        ai.path = path;
        ai.speed = 6;
        ai.aiRigidbody = body;
        ai.aiCollider = box;
        ai.groundLayer = 1 << LayerMask.NameToLayer("Ground");
        ai.Vehicle = 1 << LayerMask.NameToLayer("Vehicle");
        ai.carModel = Obj("Model", car.transform);
        ai.wheels = Wheels(ai.carModel.transform);
        return ai;
    }

    // What free mode adds to the ingame scene (called by IngameBuild, Scenes.Ingame.cs): the city loader, the player's
    // CarMainTrigger (traffic points it reaches spawn cars; cars that leave it go), the fuel gauge and the fuel panel,
    // and the minimap with the bus's icon, its tracker and its scale control.
    public const float CarMainTriggerRadius = 50f;

    static partial void BuildFreeModeParts()
    {
        Add<CityScene>(Obj("City"));

        SphereCollider zone = Add<SphereCollider>(Obj("CarMainTrigger", ingameBus.transform));
        zone.isTrigger = true;
        zone.radius = CarMainTriggerRadius;

        Transform hud = ingameHud.transform;
        GameObject gauge = Ui("Oil", hud);
        gauge.GetComponent<RectTransform>().anchoredPosition = new Vector2(-450, 320);
        OilShowPanel oil = Add<OilShowPanel>(gauge);
        oil.pesentText = Label("Percent", gauge.transform);
        oil.pesentImage = Img("Bar", gauge.transform);
        oil.remainText = Label("Remain", gauge.transform);
        oil.button = Btn("Add", gauge.transform, oil, "OnBuyOil").gameObject;

        BuildOilAddCanvas();
        BuildMiniMap(hud);
    }

    // The fuel panel (UITween "oilAddPanel", off screen until shown): the ad's share, the purchase, the waits, the
    // way back to the garage, close.
    static void BuildOilAddCanvas()
    {
        GameObject canvas = Ui("OilAddCanvas", null);
        OilAddCanvas add = Add<OilAddCanvas>(canvas);
        GameObject panel = Ui("oilAddPanel", canvas.transform);
        IngameTween(panel, "oilAddPanel");
        Transform p = panel.transform;

        Button watch = Btn("WatchAd", p, null, null);
        add.WatchReward = Add<RewardWatchAdButton>(watch.gameObject);
        watch.onClick.AddPersistentListener(add.WatchReward, "OnClickWatchVideo");
        add.watchAdAwardPesentText = Label("Percent", watch.transform);
        add.watchADsMask = Img("Mask", watch.transform).gameObject;

        add.buyButton = Btn("Buy", p, add, "OnRealMoneyBuy").gameObject;
        add.realMoneyText = Label("Price", add.buyButton.transform);
        add.buyButtonMask = Img("Mask", add.buyButton.transform).gameObject;
        add.waitBuyButton = Img("WaitBuy", p).gameObject;
        add.remainTime_24Hour = Label("Remain24Hour", add.waitBuyButton.transform);
        add.remainTime_OneLife = Label("RemainOne", p);

        Btn("Garage", p, add, "OnGarage");
        Btn("Close", p, add, "OnClose");
    }

    // The minimap: icons sit at world x,z times MiniMap.scale on the map image; the tracker (an arrow over the map)
    // follows the player's icon; ChangeMapScale resizes the map by mapscale from the base it keeps (a designer's
    // larger map, applied by its ChangeSize menu).
    static void BuildMiniMap(Transform hud)
    {
        GameObject root = Ui("MiniMap", hud);
        root.GetComponent<RectTransform>().anchoredPosition = new Vector2(480, 200);
        MiniMap map = Add<MiniMap>(root);
        map.scale = 0.25f;
        RectTransform image = Img("Map", root.transform).rectTransform;
        image.sizeDelta = new Vector2(150, 150);

        MiniMapPoint player = ingameBus.GetComponent<MiniMapPoint>();
        player.type = MiniMapPoint.MiniPointType.Player;
        player.inMiniMapUI = Img("PlayerIcon", image);

        GameObject arrow = Img("PlayerArrow", root.transform).gameObject;
        MiniMapPointTrack track = Add<MiniMapPointTrack>(arrow);
        track.targetMapType = MiniMapPoint.MiniPointType.Player;
        track.alwayTrack = true;
        track.currentTransform = arrow.GetComponent<RectTransform>();

        ChangeMapScale scale = Add<ChangeMapScale>(root);
        scale.mapimage = image;
        scale.minmap = map;
        scale.defaultScale = map.scale;
        scale.defaultPosition = image.anchoredPosition;
        scale.defaultSize = image.sizeDelta;
        scale.mapscale = 2;
    }
}
