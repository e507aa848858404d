/*
 * Builds the level-editing workbench scene and registers the prefabs it is assembled from.
 * RegisterTools maps each "LevelEditor/..." key to a builder lambda, and EdLoad asks Resources for
 * those same keys, so the tiles, points, areas and mission nodes placed in the scene are the
 * registered builds. BuildLevelEditor makes the root groups in turn, and the LevelMap made under
 * Maps is handed on to the mission creator. Most groups first place child objects and then call
 * the tool's own gathering method (GetParkingAreaList, GetPointList, Reset), so each tool sees the
 * children made before it.
 */
using System.Collections.Generic;
using FluffyUnderware.Curvy;
using UnityEngine;
using UnityEngine.UI;

// The designer's workbench scene "LevelEditor": the objects the level-building
// tools work on, saved as a designer leaves them before running a context menu. Groups are roots: Maps, Missions,
// Traffic, Splines, Selection, Looks. The tile and mission prefabs it points at are registered as "LevelEditor/...";
// TrafficInfoPoint.AddNewOne loads the "TrafficInfoPoint" prefab of Scenes.City.cs.
public static partial class Scenes
{
    /// <summary>
    /// Tile arguments are level, exit direction and whether the tile gets parking areas: CurveRight
    /// passes 1 and (1,0), so it is a medium tile leaving to the right with no areas.
    /// </summary>
    static partial void RegisterTools()
    {
        EngineHost.RegisterPrefab("LevelEditor/StraightEasy", () => EdTile("StraightEasy", 0, new Vector2(0, 1), true));
        EngineHost.RegisterPrefab("LevelEditor/CurveRight", () => EdTile("CurveRight", 1, new Vector2(1, 0), false));
        EngineHost.RegisterPrefab("LevelEditor/CurveLeft", () => EdTile("CurveLeft", 1, new Vector2(-1, 0), false));
        EngineHost.RegisterPrefab("LevelEditor/Narrow", () => EdTile("Narrow", 2, new Vector2(0, 1), true));
        // Level -1 matches none of 0, 1 or 2, so start and end tiles leave easy, medium and hard
        // all false.
        EngineHost.RegisterPrefab("LevelEditor/StartTile", () => EdTile("StartTile", -1, new Vector2(0, 1), false));
        EngineHost.RegisterPrefab("LevelEditor/EndTile", () => EdTile("EndTile", -1, new Vector2(0, 1), false));
        EngineHost.RegisterPrefab("LevelEditor/PassagerPoint", () => Obj("PassagerPoint"));
        EngineHost.RegisterPrefab("LevelEditor/CarStart", () => { var go = Obj("CarStart"); Add<StartPoint>(go); return go; });
        EngineHost.RegisterPrefab("LevelEditor/FinalPoint", () => Obj("FinalPoint"));
        EngineHost.RegisterPrefab("LevelEditor/GetOnArea", () => EdArea("GetOnArea", true));
        EngineHost.RegisterPrefab("LevelEditor/GetOffArea", () => EdArea("GetOffArea", false));
        EngineHost.RegisterPrefab("LevelEditor/MissionNode", () =>
        {
            var go = Obj("MissionNode");
            // The node names its own registry key as its asset, the same key EdNode writes into
            // every node's data.
            Add<EasyPrefabNode>(go).assetName = "LevelEditor/MissionNode";
            Add<MissionNode>(go);
            return go;
        });
        EngineHost.RegisterScene("LevelEditor", BuildLevelEditor);
    }

    static void BuildLevelEditor()
    {
        // EdMaps runs first because EdMissions needs the LevelMap it returns; the other groups
        // take nothing from each other.
        LevelMap levelMap = EdMaps(Obj("Maps"));
        EdMissions(Obj("Missions"), levelMap);
        EdTraffic(Obj("Traffic"));
        EdSplines(Obj("Splines").transform);
        EdSelection(Obj("Selection").transform);
        EdLooks(Obj("Looks").transform);
    }

    static GameObject EdLoad(string name) => Resources.Load<GameObject>("LevelEditor/" + name);

    // A road tile: level 0/1/2 = easy/medium/hard, -1 = none (start and end); areas: a ParkingAreas group
    // with two parking places, listed by the tile's ParkingAreaMaker as its prefab was saved.
    static GameObject EdTile(string name, int level, Vector2 exit, bool areas)
    {
        var tile = Obj(name);
        var map = Add<Map>(tile);
        // For levels 0 to 2 exactly one of the three flags ends up true.
        map.easy = level == 0;
        map.medium = level == 1;
        map.hard = level == 2;
        map.outMapVec = exit;
        if (areas)
        {
            var maker = Add<ParkingAreaMaker>(tile);
            // The parking places are made before GetParkingAreaList is called, so they already
            // exist under the tile when the maker gathers them.
            EdParkingAreas(tile.transform);
            maker.GetParkingAreaList();
        }
        return tile;
    }

    static void EdParkingAreas(Transform tile)
    {
        var group = Obj("ParkingAreas", tile).transform;
        // The two places are point-mirrored about the tile origin: 8 units to either side and 30
        // units back or forward.
        Obj("Area1", group).transform.localPosition = new Vector3(8, 0, -30);
        Obj("Area2", group).transform.localPosition = new Vector3(-8, 0, 30);
    }

    // A mission area prefab: the area component on the child "Area", its passenger target under it.
    static GameObject EdArea(string name, bool getOn)
    {
        var root = Obj(name);
        var area = Obj("Area", root.transform);
        var target = Obj("PassagerTarget", area.transform).transform;
        Add<MeshRenderer>(target.gameObject);
        // The area component goes on the child "Area", not the prefab root, and its target is that
        // child's own child.
        if (getOn) Add<ParkingGetOnArea>(area).passagerTargetTransform = target;
        else Add<ParkingGetOffArea>(area).passagerTargetTransform = target;
        return root;
    }

    static LevelMap EdMaps(GameObject maps)
    {
        var creatorObject = Obj("RoadMapCreator", maps.transform);
        var creator = Add<RoadMapCreator>(creatorObject);
        creator.autoCreat = false;
        // By the tiles' flags the pool holds one easy tile (StraightEasy), two medium tiles (the
        // curves) and one hard tile (Narrow).
        creator.maps = new[] { EdLoad("StraightEasy"), EdLoad("CurveRight"), EdLoad("CurveLeft"), EdLoad("Narrow") };
        creator.easyCount = 2;
        creator.mediumCount = 2;
        creator.hardCount = 1;
        creator.startMap = EdLoad("StartTile");
        creator.endMap = EdLoad("EndTile");
        // The three lists start empty and are not filled here.
        creator.mapsName = new List<string>();
        creator.mapsPosition = new List<Vector3>();
        creator.mapsAnlge = new List<Vector3>();
        creator.levelParkingAreaMaker = Add<LevelParkingAreaMaker>(creatorObject);
        creator.levelParkingAreaMaker.passagerPointPrefab = EdLoad("PassagerPoint");

        // A tile the designer is making: parking places added, not listed yet.
        var tile = Obj("MapTile", maps.transform);
        tile.transform.position = new Vector3(-500, 0, 0);
        Add<Map>(tile).easy = true;
        // Unlike EdTile, GetParkingAreaList is not called on this maker, so its parking places
        // stay ungathered.
        Add<ParkingAreaMaker>(tile);
        EdParkingAreas(tile.transform);

        // The mission points of a level map: two streets of six and a depot of two (not a street).
        var levelMap = Add<LevelMap>(Obj("LevelMap", maps.transform));
        levelMap.root = levelMap.transform;
        // The key "Street" appears in StreetA and StreetB but not in Depot.
        levelMap.parentKeyStr = "Street";
        levelMap.carStartPointPrefab = EdLoad("CarStart");
        levelMap.finalPointPrefab = EdLoad("FinalPoint");
        levelMap.motorGetOnAreaPrefab = EdLoad("GetOnArea");
        levelMap.motorGetOffAreaPrefab = EdLoad("GetOffArea");
        // The numbering continues across streets: StreetA holds P1 to P6 at x 1000 and StreetB
        // holds P7 to P12 at x 1040, so no name repeats. Depot holds D1 and D2 at x 960.
        EdMissionPoints(levelMap.transform, "StreetA", "P", 1, 6, 1000);
        EdMissionPoints(levelMap.transform, "StreetB", "P", 7, 6, 1040);
        EdMissionPoints(levelMap.transform, "Depot", "D", 1, 2, 960);
        // Called after all three groups exist, so every point is present when the list is built.
        levelMap.GetPointList();
        return levelMap;
    }

    static void EdMissionPoints(Transform map, string street, string prefix, int first, int count, float x)
    {
        var group = Obj(street, map).transform;
        for (int i = 0; i < count; i++)
        {
            var point = Add<MotorMissionPoint>(Obj(prefix + (first + i), group));
            // Point i sits 20 units further along z: i = 3 gives z 60, and 3 % 2 = 1 gives a yaw
            // of 90.
            point.transform.position = new Vector3(x, 0, i * 20);
            point.transform.rotation = Quaternion.Euler(0, 90 * (i % 2), 0);
            // The ParkArea child is offset 2 units along the point's local x. At yaw 0 that is
            // world +x; at yaw 90 the offset turns to (0, 0, -2).
            Obj("ParkArea", point.transform).transform.localPosition = new Vector3(2, 0, 0);
        }
    }

    static void EdMissions(GameObject missions, LevelMap levelMap)
    {
        var creator = Add<LevelCreator>(Obj("LevelCreator", missions.transform));
        creator.currentLevelMap = levelMap;
        creator.maxDistanceFarFromStartPoint = 200;
        creator.missionCount = 2;

        // A mission tree saved as a node list (not built yet): Delivery (PickUp, DropOff), Bonus (jumps to
        // Finish), Skipped, Finish.
        var tree = Add<EasyPrefabNode>(Obj("MissionTree", missions.transform));
        tree.assetName = "MissionTree";
        GameObject node = EdLoad("MissionNode");
        // Depth 0 marks a top-level node and depth 1 a child of the depth-0 node before it, so
        // PickUp and DropOff belong to Delivery.
        tree.nodeList.Add(EdNode(node, 0, "Delivery", "isParent", true));
        tree.nodeList.Add(EdNode(node, 1, "PickUp"));
        tree.nodeList.Add(EdNode(node, 1, "DropOff", "isCompleteParent", true));
        // JumpTo 3 is Finish's place among the depth-0 nodes (Delivery 0, Bonus 1, Skipped 2,
        // Finish 3), not its index 5 in the whole list.
        tree.nodeList.Add(EdNode(node, 0, "Bonus", "isAutoComplete", true, "jumpType", MissionNode.JumpType.JUMP, "JumpTo", 3));
        tree.nodeList.Add(EdNode(node, 0, "Skipped"));
        tree.nodeList.Add(EdNode(node, 0, "Finish", "useJump", false));
    }

    /// <summary>
    /// The name argument is stored as "nodeName", while every node's data name is the shared
    /// registry key. The fields are name-value pairs, so an odd count fails on the missing value.
    /// </summary>
    static EasyPrefabNodeData EdNode(GameObject prefab, int depth, string name, params object[] fields)
    {
        var data = new EasyPrefabNodeData { name = "LevelEditor/MissionNode", depth = depth, prefab = prefab, scale = Vector3.one };
        data.exData = new List<EasyPrefabsStringData> { new EasyPrefabsStringData { Name = "nodeName", type = "System.String", value = name } };
        for (int i = 0; i < fields.Length; i += 2)
            data.exData.Add(new EasyPrefabsStringData { Name = (string)fields[i], type = fields[i + 1].GetType().FullName, value = fields[i + 1].ToString() });
        return data;
    }

    static void EdTraffic(GameObject traffic)
    {
        var system = Add<EasyTrafficSystem>(traffic);
        // The system starts with no cars and an empty NPC list.
        system.cars = new GameObject[0];
        system.npcList = new List<NpcCar>();

        // A road whose points were copied in: C2 lies on C (0.36 apart) and carries the link on to D.
        var road = Add<CopyTrafficPoint>(Obj("Road1", traffic.transform));
        road.targetOBJ = Obj("Road2", traffic.transform).transform;
        TrafficInfoPoint a = EdPoint("A", road.transform, 0, 0, true), b = EdPoint("B", road.transform, 10, 0, true),
            c = EdPoint("C", road.transform, 20, 0, true), c2 = EdPoint("C2", road.transform, 20.3f, 0.2f, true),
            d = EdPoint("D", road.transform, 30, 0, true);
        // The chain is A to B to C, then C2 to D. C itself gets no next point, so only the copied
        // C2 carries the link on.
        a.nextTrafficPoint = b;
        b.nextTrafficPoint = c;
        c2.nextTrafficPoint = d;
        road.allTrafficInfoPoint.AddRange(new[] { a, b, c, c2, d });

        // A junction: Out1 ends 0.58 from In1, Out2 far from any in point; Tail is where the road goes on.
        var junction = Obj("Junction", traffic.transform).transform;
        EdPoint("In1", junction, 100, 0, true);
        EdPoint("Out1", junction, 100.5f, 0.3f, false);
        // The junction points are placed but left unlinked; only In1 is flagged as an in point.
        EdPoint("Out2", junction, 110, 0, false);
        EdPoint("Tail", junction, 120, 0, false);
    }

    static TrafficInfoPoint EdPoint(string name, Transform parent, float x, float z, bool isIn)
    {
        var point = Add<TrafficInfoPoint>(Obj(name, parent));
        point.transform.position = new Vector3(x, 0, z);
        point.isIn = isIn;
        // Each point starts with no connections.
        point.connnetPoints = new TrafficInfoPoint[0];
        point.triggerbox = Add<SphereCollider>(point.gameObject);
        point.triggerbox.isTrigger = true;
        // With radius 1, triggers of points less than 2 units apart overlap, as C with C2 (about
        // 0.36) and In1 with Out1 (about 0.58) do.
        point.triggerbox.radius = 1;
        return point;
    }

    static CurvySpline EdSpline(string name, Transform parent, params Vector3[] points)
    {
        var spline = Add<CurvySpline>(Obj(name, parent));
        // The control points are added in the order given, which sets each spline's start and end.
        spline.Add(points);
        return spline;
    }

    static void EdSplines(Transform splines)
    {
        // Road pieces drawn one by one: A ends 0.3 from B's start, B ends 0.2 (and 2 below) from C's; Lane is apart.
        var connector = Add<CurvySplineConnector>(Obj("Connector", splines));
        EdSpline("RoadA", connector.transform, new Vector3(0, 0, 0), new Vector3(10, 0, 0));
        EdSpline("RoadB", connector.transform, new Vector3(10.3f, 0, 0), new Vector3(20, 0, 0));
        EdSpline("RoadC", connector.transform, new Vector3(20, 2, 0.2f), new Vector3(30, 0, 0));
        EdSpline("Lane", connector.transform, new Vector3(50, 0, 0), new Vector3(60, 0, 0));
        // Reset runs after all four child splines are in place under the connector.
        connector.Reset();

        var selector = Add<CurvySplineSelector>(Obj("Selector", splines));
        var network = Obj("Network", selector.transform).transform;
        selector.root = network;
        // The key "Road" matches RoadsNorth and RoadsSouth, the latter nested inside Misc, but not
        // Footpaths. S1 ends exactly where S2 starts, at z 110.
        selector.parentKeyStr = "Road";
        var north = Obj("RoadsNorth", network).transform;
        EdSpline("S1", north, new Vector3(0, 0, 100), new Vector3(0, 0, 110));
        EdSpline("S2", north, new Vector3(0, 0, 110), new Vector3(0, 0, 120));
        EdSpline("S3", Obj("Footpaths", network).transform, new Vector3(5, 0, 100), new Vector3(5, 0, 120));
        EdSpline("S4", Obj("RoadsSouth", Obj("Misc", network).transform).transform, new Vector3(0, 0, -100), new Vector3(0, 0, -120));

        var painted = EdSpline("Painted", splines, new Vector3(0, 0, 200), new Vector3(10, 0, 200), new Vector3(20, 0, 200));
        var custom = Add<CurvySplineCustom>(painted.gameObject);
        // Reset comes before paintedPosition is set. The point (11, 0, 202) lies 2 units off the
        // painted line at z 200, beside its middle control point.
        custom.Reset();
        custom.paintedPosition = new Vector3(11, 0, 202);
    }

    static void EdSelection(Transform selection)
    {
        var props = Obj("Props", selection).transform;
        // The props differ in collider and activity: Crate1 has a box collider, Crate3 a sphere
        // collider and is inactive, and Crate2 and Lamp have none.
        Add<BoxCollider>(Obj("Crate1", props));
        Obj("Crate2", props);
        var crate3 = Obj("Crate3", props);
        Add<SphereCollider>(crate3);
        crate3.SetActive(false);
        Obj("Lamp", props);
        var colliders = Add<SelectorComponentCondition>(Obj("ColliderSelector", selection));
        // Reset runs before targetSelector is used, the same order the image selector below
        // follows.
        colliders.Reset();
        colliders.expectComponent = true;
        colliders.targetSelector.roots.Add(props);

        var panel = Ui("Panel", selection).transform;
        Img("Star1", panel).sprite = Resources.Load<Sprite>("UI/Star");
        Img("Star2", panel).sprite = Resources.Load<Sprite>("UI/Star");
        Img("Coin", panel).sprite = Resources.Load<Sprite>("UI/Coin");
        Img("Lock", panel).sprite = Resources.Load<Sprite>("UI/Lock");
        Img("Frame", panel);
        var images = Add<SelectorImageCondition>(Obj("ImageSelector", selection));
        images.Reset();
        images.targetSelector.roots.Add(panel);
        // Lock is excluded, Star and Coin are expected, and Frame has no sprite at all.
        images.exceptSprites.Add(Resources.Load<Sprite>("UI/Lock"));
        images.expectSprites.Add(Resources.Load<Sprite>("UI/Star"));
        images.expectSprites.Add(Resources.Load<Sprite>("UI/Coin"));

        var demo = Add<DemoScript1>(Obj("Demo", selection));
        demo.targetTypeName = "DemoScript2";
        Add<DemoScript2>(Obj("A", demo.transform));
        // The DemoScript2 targets cover an active child (A), an inactive child (B) and a
        // grandchild nested under a plain object (D under C).
        Add<DemoScript2>(Obj("B", demo.transform)).gameObject.SetActive(false);
        Add<DemoScript2>(Obj("D", Obj("C", demo.transform).transform));

        var grid = Add<GridSetPosition>(Obj("Grid", selection));
        grid.targetRoot = Obj("Items", grid.transform).transform;
        // Seven boxes against a grid of 3 columns by 2 rows, which has 6 cells.
        for (int i = 1; i <= 7; i++) Obj("Box" + i, grid.targetRoot);
        grid.columnCount = 3;
        grid.rowCount = 2;
        grid.offset = new Vector3(10, 5, 10);

        var ground = Obj("Ground", selection);
        ground.layer = LayerMask.NameToLayer("Ground");
        ground.transform.position = new Vector3(200, -0.5f, 0);
        // The 1-unit-high box centred at y -0.5 has its top face at y 0, and it spans x 180 to 220
        // and z -20 to 20. The barrel at (200, 0.7, 3) therefore hangs 0.7 above that face.
        Add<BoxCollider>(ground).size = new Vector3(40, 1, 40);
        // SetGroundPosition is an internal class of the game: added and set by name, as the scene file does.
        var barrel = Obj("Barrel", selection);
        barrel.transform.position = new Vector3(200, 0.7f, 3);
        // The type is looked up by name in the assembly that holds Map; GetType returns null when
        // no type of that name exists there.
        System.Type setGround = typeof(Map).Assembly.GetType("SetGroundPosition");
        // The mask has the single bit of the Ground layer set: layer 8, for example, gives 1 << 8
        // = 256.
        setGround.GetField("groundLayer").SetValue(barrel.AddComponent(setGround), (LayerMask)(1 << LayerMask.NameToLayer("Ground")));
    }

    static void EdLooks(Transform looks)
    {
        // Day materials on the blocks, the street lamp off; Sky is not a block, so its cloud keeps its material.
        var city = Add<MaterialReplace>(Obj("City", looks));
        city.root = Obj("Blocks", city.transform).transform;
        city.parentKeyStr = "Block";
        Material roadDay = Resources.Load<Material>("Materials/RoadDay"), wallDay = Resources.Load<Material>("Materials/WallDay");
        // The day and night lists pair by index: RoadDay with RoadNight and WallDay with
        // WallNight. Glass on the house appears in neither list.
        city.dayMaterialList.AddRange(new[] { roadDay, wallDay });
        city.nightMaterialList.AddRange(new[] { Resources.Load<Material>("Materials/RoadNight"), Resources.Load<Material>("Materials/WallNight") });
        var block = Obj("BlockA", city.root).transform;
        Add<MeshRenderer>(Obj("Road", block)).sharedMaterials = new[] { roadDay };
        Add<MeshRenderer>(Obj("House", block)).sharedMaterials = new[] { wallDay, Resources.Load<Material>("Materials/Glass") };
        var lamp = Obj("Lamp", block);
        Add<Light>(lamp).type = LightType.Point;
        lamp.SetActive(false);
        var sky = Obj("Sky", city.root).transform;
        Add<Light>(Obj("Sun", sky)).type = LightType.Directional;
        // The cloud uses WallDay, a listed day material, but it sits under Sky rather than a
        // "Block" object.
        Add<MeshRenderer>(Obj("Cloud", sky)).sharedMaterials = new[] { wallDay };

        var font = Add<ImageNumberFontData>(Obj("NumberFont", looks));
        font.fontChars = new ImageNumberFontChar[10];
        for (int i = 0; i < 10; i++)
            font.fontChars[i] = new ImageNumberFontChar { source = Resources.Load<Sprite>("Font/" + i), minWidth = 40, minHeight = 60 };
        var score = Add<ImageNumberFont>(Ui("Score", looks));
        score.fontData = font;
        // Five items of minimum width 40 need 200 units against a limit of 150.
        score.limitWidth = 150;
        for (int i = 0; i < 5; i++)
        {
            var item = Ui("Item" + i, score.transform);
            Add<LayoutElement>(item).minWidth = 40;
            Img("Digit", item.transform);
        }

        Add<GetColorData>(Obj("ColorPicker", looks)).nowColor = new Color(0.5f, 1, 0, 1);

        var markers = Add<ToggleRenderEnable>(Obj("Markers", looks));
        Add<MeshRenderer>(Obj("Cone", markers.transform));
        Add<SpriteRenderer>(Obj("Flag", markers.transform));
        // Spare is the one marker left inactive.
        Add<MeshRenderer>(Obj("Spare", markers.transform)).gameObject.SetActive(false);

        var rider = Add<AnimatorIKControl>(Obj("Rider", looks));
        rider.animator = rider.GetComponent<Animator>();
        var hand = Obj("HandTarget", rider.transform);
        var foot = Obj("FootTarget", rider.transform);
        Add<MeshRenderer>(hand);
        Add<MeshRenderer>(foot);
        // Two IK goals are set up: the left hand follows HandTarget and the right foot follows
        // FootTarget.
        rider.iKConfigures.Add(new IKConfigure { ikActive = true, targetIk = AvatarIKGoal.LeftHand, targetTransform = hand.transform });
        rider.iKConfigures.Add(new IKConfigure { ikActive = true, targetIk = AvatarIKGoal.RightFoot, targetTransform = foot.transform });

        var batch = Add<BatchScene>(Obj("Batch", looks));
        Add<PrefabEvolution.EvolvePrefab>(Obj("House1", batch.transform));
        // EvolvePrefab sits on House1 itself but only on House2's child Door, and Tree has none.
        Add<PrefabEvolution.EvolvePrefab>(Obj("Door", Obj("House2", batch.transform).transform));
        Obj("Tree", batch.transform);

        var people = Add<RandomMainTexture>(Obj("People", looks));
        people.targetMaterial = Resources.Load<Material>("Materials/People");
        // The texture list holds People1 to People3, in that order.
        for (int i = 1; i <= 3; i++) people.targetTextureList.Add(Resources.Load<Texture2D>("Textures/People" + i));
    }
}
