/*
 * Tests for the editor tools on the LevelEditor workbench scene, each run with "call object
 * Type.Method" as a designer would. The map tests chain road tiles, checking that each tile is
 * entered from the previous exit, and rebuild them as scene roots from the recorded names,
 * positions and angles. The mission tests place start, final and mission areas among the map's
 * points and run a loaded mission tree through start, complete and jump. The remaining tests cover
 * the traffic-point tools, spline joining, object selection and the grid and ground layouts, the
 * day/night material swap and image digits, and the show-bus conversion of a running level's bus.
 */
using System.Collections.Generic;
using System.Linq;
using FluffyUnderware.Curvy;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The level-building tools, run as a designer runs them: `call` on the LevelEditor workbench scene.
public class ToolsTests
{
    /// <summary>
    /// Every editor test starts from a fresh game with the LevelEditor scene loaded, then runs its
    /// own lines.
    /// </summary>
    static TestGame Editor(params string[] lines) => new TestGame().Run("load LevelEditor").Run(lines);

    static T Get<T>(TestGame g, string path) => g.Find(path).GetComponent<T>();

    /// <summary>
    /// Vectors are compared within 0.01 units, and a failure message gives both values.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) =>
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + ", got " + actual);

    /// <summary>
    /// Maps a 2D tile direction (x, y) onto the ground plane as (x, 0, y).
    /// </summary>
    static Vector3 Flat(Vector2 v) => new Vector3(v.x, 0, v.y);

    /// <summary>
    /// Rebuilt tiles and points are instantiated at the scene root, so the search is by root name.
    /// </summary>
    static IEnumerable<Transform> Roots(string name) =>
        Object.FindObjectsOfType<Transform>().Where(t => t.parent == null && t.name == name);

    // Maps

    [Fact]
    public void CreatMapLaysAChainOfTilesWithStopsAndCreatLevelRebuildsItFromTheRecord()
    {
        // The default budget gives five tiles: two StraightEasy, two curves and one Narrow, with a
        // best time of 65.
        var g = Editor("call Maps/RoadMapCreator RoadMapCreator.CrearWorld");
        var creator = Get<RoadMapCreator>(g, "Maps/RoadMapCreator");
        Assert.Equal(2, creator.mapsName.Count(n => n == "StraightEasy"));
        Assert.Equal(2, creator.mapsName.Count(n => n.StartsWith("Curve")));
        Assert.Equal(new[] { "Narrow" }, creator.mapsName.Where(n => n == "Narrow"));
        Assert.Equal(65f, creator.BestTime);
        Near(Vector3.zero, creator.startMapPosition);
        Vector3 cell = Vector3.zero;
        Vector2 exit = new Vector2(0, 1);
        // Each tile's centre lies 130 units beyond the last one along the previous exit. The first
        // exit is (0, 1), which puts tile 0 at (0, 0, 130). loadmap runs one ahead of the tiles,
        // so entry i + 1 holds tile i's exit.
        for (int i = 0; i < 5; i++)
        {
            cell += Flat(exit) * 130;
            Near(cell, creator.mapsPosition[i]);
            exit = creator.loadmap[i + 1].outMapVec;
        }
        // The end tile sits a further 130 units along the last exit.
        Near(cell + Flat(exit) * 130, creator.endMapPosition);
        // One stop per tile with parking areas (the straight and narrow ones), on one of its areas.
        var areas = creator.GetComponentsInChildren<ParkingAreaMaker>().SelectMany(m => m.parkingAreaPositions).Select(t => t.position).ToList();
        var stops = creator.levelParkingAreaMaker.pointsPosition;
        // Three stops: two straight tiles and one narrow tile.
        Assert.Equal(3, stops.Count);
        Assert.All(stops, s => Assert.Contains(areas, a => Vector3.Distance(a, s) < 0.01f));

        // CreatLevel instantiates each recorded tile at its position and angle, then the end tile,
        // then one passenger point per stop.
        g.Run("call Maps/RoadMapCreator RoadMapCreator.CreatLevel");
        for (int i = 0; i < 5; i++)
            Assert.Contains(Roots(creator.mapsName[i] + "(Clone)"), t => Vector3.Distance(t.position, creator.mapsPosition[i]) < 0.01f
                && Quaternion.Angle(t.rotation, Quaternion.Euler(creator.mapsAnlge[i])) < 0.1f);
        Near(creator.endMapPosition, Roots("EndTile(Clone)").Single().position);
        var placed = Roots("PassagerPoint(Clone)").Select(t => t.position).ToList();
        Assert.Equal(3, placed.Count);
        Assert.All(stops, s => Assert.Contains(placed, p => Vector3.Distance(p, s) < 0.01f));
    }

    [Fact]
    public void EachTileIsEnteredFromThePreviousExitAndTheRoadNeverTurnsBack()
    {
        var g = Editor();
        var creator = Get<RoadMapCreator>(g, "Maps/RoadMapCreator");
        // A budget of 6, 10 and 4 gives 20 tiles.
        creator.easyCount = 6;
        creator.mediumCount = 10;
        creator.hardCount = 4;
        g.Run("call Maps/RoadMapCreator RoadMapCreator.CrearWorld");
        Assert.Equal(20, creator.mapsName.Count);
        Vector3 heading = Vector3.forward;
        for (int i = 0; i < 20; i++)
        {
            Quaternion turn = Quaternion.Euler(creator.mapsAnlge[i]);
            Vector3 prefabExit = Flat(creator.maps.First(m => m.name == creator.mapsName[i]).GetComponent<Map>().outMapVec);
            Vector3 exit = Flat(creator.loadmap[i + 1].outMapVec);
            // A tile fits forward when its local forward matches the heading and its rotated
            // prefab exit matches the recorded exit.
            bool forward = Vector3.Distance(turn * Vector3.forward, heading) < 0.01f && Vector3.Distance(turn * prefabExit, exit) < 0.01f;
            // A tile fits in reverse when it is entered through its prefab exit and left through
            // its back.
            bool reverse = Vector3.Distance(turn * -prefabExit, heading) < 0.01f && Vector3.Distance(turn * -Vector3.forward, exit) < 0.01f;
            Assert.True(forward || reverse, "tile " + i + " " + creator.mapsName[i]);
            // A dot product above -0.5 keeps each exit within 120 degrees of the heading, so the
            // road never doubles back.
            Assert.True(Vector3.Dot(exit, heading) > -0.5f, "tile " + i + " turns back");
            heading = exit;
        }
        // The end tile faces back along the last exit.
        Near(-heading, Quaternion.Euler(creator.endMapAngle) * Vector3.forward);
    }

    [Fact]
    public void CreatMapAgainReplacesTheOldMapAndAKindWithoutBudgetIsLeftOut()
    {
        // The first run uses the default budget.
        var g = Editor("call Maps/RoadMapCreator RoadMapCreator.CrearWorld");
        var creator = Get<RoadMapCreator>(g, "Maps/RoadMapCreator");
        // With no hard or medium budget, only the two easy tiles are laid.
        creator.hardCount = 0;
        creator.mediumCount = 0;
        g.Run("call Maps/RoadMapCreator RoadMapCreator.CrearWorld");
        Assert.Equal(new[] { "StraightEasy", "StraightEasy" }, creator.mapsName);
        // Four children in all, so the five tiles of the first run are gone.
        Assert.Equal(4, creator.transform.childCount);
        // Two easy tiles give a best time of 26 and two stops.
        Assert.Equal(26f, creator.BestTime);
        Assert.Equal(2, creator.levelParkingAreaMaker.pointsPosition.Count);
    }

    [Fact]
    public void GetParkingAreaListListsTheTilesParkingAreasAndHidesThem()
    {
        // Lists the tile's parking areas in child order and deactivates each one.
        var g = Editor("call Maps/MapTile ParkingAreaMaker.GetParkingAreaList");
        var maker = Get<ParkingAreaMaker>(g, "Maps/MapTile");
        Assert.Equal(new[] { "Area1", "Area2" }, maker.parkingAreaPositions.Select(t => t.name));
        Assert.All(maker.parkingAreaPositions, t => Assert.False(t.gameObject.activeSelf));
    }

    [Fact]
    public void LevelMapCollectsAllPointsOrOnlyThoseUnderAKeyedParentOnce()
    {
        // The search runs twice yet lists P1 to P12 once each.
        var g = Editor("call Maps/LevelMap LevelMap.SearchChildrenTrashPointList", "call Maps/LevelMap LevelMap.SearchChildrenTrashPointList");
        var map = Get<LevelMap>(g, "Maps/LevelMap");
        Assert.Equal(Enumerable.Range(1, 12).Select(i => "P" + i), map.motorMissionPointList.Select(p => p.name));
        g.Run("call Maps/LevelMap LevelMap.GetPointList");
        // GetPointList collects 14 points, two more than the search.
        Assert.Equal(14, map.motorMissionPointList.Count);
        // Distances are taken on the ground plane, both bounds exclusive.
        var from = g.Find("Maps/LevelMap/StreetA/P1").transform;
        // P1 is raised 50 units, which must not change the result.
        from.position += Vector3.up * 50;
        // With bounds 40.1 and 20 from P1, the points that qualify are P3, P7 and D1, in that
        // order.
        Assert.Equal(new[] { "P3", "P7", "D1" }, map.GetAvailableMotorMissionPointList(map.motorMissionPointList, from, 40.1f, 20).Select(p => p.name));
    }

    // Missions

    [Fact]
    public void CreateLevelPlacesStartFinalAndMissionAreasAndClearLevelRemovesThem()
    {
        // CreateLevel places the car start, then the final point, then a get-on and a get-off area
        // per mission, in that child order.
        var g = Editor("call Missions/LevelCreator LevelCreator.CreateLevel");
        var creator = Get<LevelCreator>(g, "Missions/LevelCreator");
        Assert.Equal(new[] { "CarStart(Clone)", "FinalPoint(Clone)", "GetOnMission1", "GetOffMission1", "GetOnMission2", "GetOffMission2" },
            Enumerable.Range(0, creator.transform.childCount).Select(i => creator.transform.GetChild(i).name));
        Assert.Equal(2, creator.motorGetOnAreaList.Count);
        // The lists keep mission order, so index 1 of the get-off list is mission 2's area.
        Assert.Equal(g.Find("Missions/LevelCreator/GetOffMission2/Area").GetComponent<ParkingGetOffArea>(), creator.motorGetOffAreaList[1]);
        // The start and the final point stand at their mission points' park areas.
        var points = creator.currentLevelMap.motorMissionPointList;
        // Child 0 of a mission point is its park area, where the start and the final point stand.
        Assert.Contains(points, p => Vector3.Distance(p.transform.GetChild(0).position, creator.startPoint.transform.position) < 0.01f);
        Assert.Contains(points, p => Vector3.Distance(p.transform.GetChild(0).position, creator.finalPoint.transform.position) < 0.01f);

        g.Run("call Missions/LevelCreator LevelCreator.ClearLevel");
        Assert.Equal(0, creator.transform.childCount);
        Assert.Empty(creator.motorGetOnAreaList);
        Assert.Empty(creator.motorGetOffAreaList);
    }

    [Fact]
    public void MissionAreasTakeDistinctPointsAwayFromTheStartWithinTheMaxDistance()
    {
        var g = Editor();
        var creator = Get<LevelCreator>(g, "Missions/LevelCreator");
        // Four missions within 90 units of the start.
        creator.missionCount = 4;
        creator.maxDistanceFarFromStartPoint = 90;
        g.Run("call Missions/LevelCreator LevelCreator.CreateLevel");
        // The final point stands 2 to the right of its mission point (at the park area), the areas on theirs.
        var used = new List<Vector3> { creator.finalPoint.transform.position - creator.finalPoint.transform.right * 2 };
        used.AddRange(creator.motorGetOnAreaList.Concat<Component>(creator.motorGetOffAreaList).Select(a => a.transform.parent.position));
        // Positions are rounded to whole x and z, and nine distinct ones remain: the final point
        // plus four get-on and four get-off areas.
        Assert.Equal(9, used.Select(p => Mathf.Round(p.x) + "," + Mathf.Round(p.z)).Distinct().Count());
        var start = creator.startPoint.transform.position;
        // Every used point lies between 3 and 90 units from the start.
        Assert.All(used, p => Assert.InRange(Vector3.Distance(p, start), 3f, 90f));
    }

    [Fact]
    public void TooFewPointsInReachLogsAnErrorAndPlacesOnlyTheStart()
    {
        var g = Editor();
        // Within 15 units too few points are found, so after the start is placed the error is
        // logged and nothing else is built.
        Get<LevelCreator>(g, "Missions/LevelCreator").maxDistanceFarFromStartPoint = 15;
        g.Run("call Missions/LevelCreator LevelCreator.CreateLevel");
        Assert.Contains("[error] Error Not Enough MissionPoints", g.Text);
        Assert.Equal(new[] { "CarStart(Clone)" }, g.Find("Missions/LevelCreator").transform.Cast<Transform>().Select(t => t.name));
    }

    [Fact]
    public void GetLevelInfoRereadsTheAreasLeftAfterOneIsDeletedByHand()
    {
        var g = Editor("call Missions/LevelCreator LevelCreator.CreateLevel");
        // A get-off area is removed by hand, outside the tool.
        Object.DestroyImmediate(g.Find("Missions/LevelCreator/GetOffMission1"));
        g.Run("call Missions/LevelCreator LevelCreator.GetLevelInfo");
        var creator = Get<LevelCreator>(g, "Missions/LevelCreator");
        // GetLevelInfo rereads the children: both get-on areas remain, while only mission 2's
        // get-off area does.
        Assert.Equal(2, creator.motorGetOnAreaList.Count);
        Assert.Equal(new[] { "GetOffMission2" }, creator.motorGetOffAreaList.Select(a => a.transform.parent.name));
    }

    [Fact]
    public void LoadAssetBuildsTheSavedMissionTreeAndGetNowDataRecordsIt()
    {
        // LoadAsset builds the saved tree: Delivery with PickUp and DropOff under it, then Bonus,
        // Skipped and Finish.
        var g = Editor("call Missions/MissionTree EasyPrefabNode.LoadAsset");
        Assert.NotNull(g.Find("Missions/MissionTree/Delivery/DropOff"));
        var bonus = Get<MissionNode>(g, "Missions/MissionTree/Bonus");
        // Bonus jumps with target 3, which is Finish's place among the four top-level nodes, and
        // completes itself.
        Assert.Equal((MissionNode.JumpType.JUMP, 3, true), (bonus.jumpType, bonus.JumpTo, bonus.isAutoComplete));
        Assert.Equal(new[] { "Delivery", "Bonus", "Skipped", "Finish" }, g.Find("Missions/MissionTree").transform.Cast<Transform>().Select(t => t.name));

        g.Run("call Missions/MissionTree EasyPrefabNode.GetNowData");
        var nodes = Get<EasyPrefabNode>(g, "Missions/MissionTree").nodeList;
        // GetNowData flattens the tree depth-first, so the two children of Delivery follow it with
        // depth 1.
        Assert.Equal(new[] { 0, 1, 1, 0, 0, 0 }, nodes.Select(n => n.depth));
        // Each node's name is stored as a nodeName entry in its exData, and Bonus, fourth in the
        // list, stores its JUMP type there too.
        Assert.Equal(new[] { "Delivery", "PickUp", "DropOff", "Bonus", "Skipped", "Finish" }, nodes.Select(n => n.exData.Single(d => d.Name == "nodeName").value));
        Assert.Contains(nodes[3].exData, d => d.Name == "jumpType" && d.value == "JUMP");

        // The cleaned nodes are gone only after a frame has passed, and a second LoadAsset
        // rebuilds the same four top-level nodes.
        g.Run("call Missions/MissionTree EasyPrefabNode.CleanNodes", "frames 1");
        Assert.Equal(0, g.Find("Missions/MissionTree").transform.childCount);
        g.Run("call Missions/MissionTree EasyPrefabNode.LoadAsset");
        Assert.NotNull(g.Find("Missions/MissionTree/Delivery/DropOff"));
        Assert.Equal(4, g.Find("Missions/MissionTree").transform.childCount);
    }

    [Fact]
    public void MissionNodesStartInOrderCompleteTheirParentAndJump()
    {
        // Starting a node renames it with "--Running..." and starts its first child only; DropOff
        // waits.
        var g = Editor("call Missions/MissionTree EasyPrefabNode.LoadAsset", "call Missions/MissionTree/Delivery MissionNode.MissionStart");
        Assert.NotNull(g.Find("Missions/MissionTree/Delivery--Running.../PickUp--Running..."));
        Assert.NotNull(g.Find("Missions/MissionTree/Delivery--Running.../DropOff"));
        // Completing PickUp starts its next sibling, DropOff.
        g.Run("call Missions/MissionTree/Delivery--Running.../PickUp--Running... MissionNode.MissionComplete");
        Assert.NotNull(g.Find("Missions/MissionTree/Delivery--Running.../DropOff--Running..."));
        // DropOff completes Delivery, whose NEXT starts Bonus; Bonus completes itself and jumps over Skipped to Finish.
        g.Run("call Missions/MissionTree/Delivery--Running.../DropOff--Running... MissionNode.MissionComplete");
        // Skipped is never started and keeps its plain name; Finish is left running and active.
        Assert.Equal(new[] { "Delivery--Done", "Bonus--Done", "Skipped", "Finish--Running..." },
            g.Find("Missions/MissionTree").transform.Cast<Transform>().Select(t => t.name));
        Assert.True(Get<MissionNode>(g, "Missions/MissionTree/Finish--Running...").isActive);

        // A mission at the top of the scene has no next sibling to start.
        new GameObject("Solo").AddComponent<MissionNode>().nodeName = "Solo";
        g.Run("call Solo MissionNode.MissionComplete");
        // Completing that node must not throw.
        Assert.DoesNotContain("NullReferenceException", g.Text);
    }

    // Traffic

    [Fact]
    public void TrafficPointToolsCombineMoveResizeHideLinkAndAdd()
    {
        // CombineTrafficPoint rebuilds the road's list as A to D. Point C moves to (20.3, 0, 0.2)
        // and links to D, and the tool logs its completion message.
        var g = Editor("call Traffic/Road1 CopyTrafficPoint.CombineTrafficPoint");
        var road = Get<CopyTrafficPoint>(g, "Traffic/Road1");
        Assert.Equal(new[] { "A", "B", "C", "D" }, road.allTrafficInfoPoint.Select(p => p.name));
        Near(new Vector3(20.3f, 0, 0.2f), road.allTrafficInfoPoint[2].transform.position);
        Assert.Equal("D", road.allTrafficInfoPoint[2].nextTrafficPoint.name);
        Assert.Contains("合并完毕", g.Text);

        // TransferObject moves the first half of the four points, A and B, to Road2. AddColl gives
        // every point a trigger radius of 2. HideAllPath deactivates the points, which
        // GameObject.Find then cannot see.
        g.Run("call Traffic/Road1 CopyTrafficPoint.TransferObject", "call Traffic/Road1 CopyTrafficPoint.AddColl", "call Traffic/Road1 CopyTrafficPoint.HideAllPath");
        Assert.Equal(new[] { "A", "B" }, g.Find("Traffic/Road2").transform.Cast<Transform>().Select(t => t.name));
        Assert.All(road.allTrafficInfoPoint, p => Assert.Equal(2f, p.triggerbox.radius));
        Assert.Null(g.Find("Traffic/Road1/C"));
        g.Run("call Traffic/Road1 CopyTrafficPoint.ShowAllPath");
        Assert.NotNull(g.Find("Traffic/Road1/C"));

        // CreatPoints logs a size of 8. Out1 is linked to In1 and placed at (100, 0, 0), while
        // Out2 gets no link.
        g.Run("call Traffic EasyTrafficSystem.CreatPoints", "call Traffic/Junction/Tail TrafficInfoPoint.AddNextTrafficPoint");
        Assert.Contains("sIZE:8", g.Text);
        var out1 = Get<TrafficInfoPoint>(g, "Traffic/Junction/Out1");
        Assert.Equal("In1", out1.nextTrafficPoint.name);
        Near(new Vector3(100, 0, 0), out1.transform.position);
        Assert.Null(Get<TrafficInfoPoint>(g, "Traffic/Junction/Out2").nextTrafficPoint);
        var tail = Get<TrafficInfoPoint>(g, "Traffic/Junction/Tail");
        var added = Get<TrafficInfoPoint>(g, "Traffic/Junction/TrafficInfoPoint");
        // AddNextTrafficPoint creates a new point at the tail's position and links the tail to it.
        // The tail is marked as in and the new point as not in.
        Assert.Equal((true, added, false), (tail.isIn, tail.nextTrafficPoint, added.isIn));
        Near(tail.transform.position, added.transform.position);
    }

    [Fact]
    public void ClearNodeDestroysEveryPointPastAHandDeletedOne()
    {
        var g = Editor();
        // Once B is deleted by hand, ClearNode empties the list and removes every remaining child.
        Object.DestroyImmediate(g.Find("Traffic/Road1/B"));
        g.Run("call Traffic/Road1 CopyTrafficPoint.ClearNode");
        Assert.Empty(Get<CopyTrafficPoint>(g, "Traffic/Road1").allTrafficInfoPoint);
        Assert.Equal(0, g.Find("Traffic/Road1").transform.childCount);
    }

    [Fact]
    public void RemoveNullNodeDropsHandDeletedPointsAndTransferMovesTheFirstHalfRoundedUp()
    {
        var g = Editor();
        // The deleted C2 leaves a gap in the list that RemoveNullNode drops.
        Object.DestroyImmediate(g.Find("Traffic/Road1/C2"));
        g.Run("call Traffic/Road1 CopyTrafficPoint.RemoveNullNode");
        var road = Get<CopyTrafficPoint>(g, "Traffic/Road1");
        Assert.Equal(new[] { "A", "B", "C", "D" }, road.allTrafficInfoPoint.Select(p => p.name));
        // With a fifth point added, the first half rounded up is three points, so A, B and C move
        // and the added point does not.
        road.allTrafficInfoPoint.Add(Get<TrafficInfoPoint>(g, "Traffic/Junction/Tail"));
        g.Run("call Traffic/Road1 CopyTrafficPoint.TransferObject");
        Assert.Equal(new[] { "A", "B", "C" }, g.Find("Traffic/Road2").transform.Cast<Transform>().Select(t => t.name));
    }

    // Splines

    [Fact]
    public void SplineToolsJoinPiecesSelectByParentAndFindTheNearestPoint()
    {
        // With the default settings, RoadA is joined to RoadB and to RoadC; RoadB is absorbed and
        // its object removed. RoadA ends with control points at x = 0, 10, 20 and 30.
        var g = Editor("call Splines/Connector CurvySplineConnector.ConnectCurvySplines");
        Assert.Contains("Connect : RoadA --> RoadB", g.Text);
        Assert.Contains("Connect : RoadA --> RoadC", g.Text);
        var connector = Get<CurvySplineConnector>(g, "Splines/Connector");
        Assert.Equal(new[] { "RoadA", "Lane" }, connector.sourceSplineList.Select(s => s.name));
        Assert.Equal(new[] { 0f, 10f, 20f, 30f }, connector.sourceSplineList[0].ControlPoints.Select(p => p.Position.x));
        Assert.Null(g.Find("Splines/Connector/RoadB"));

        // The search runs twice yet lists S1, S2 and S4 once each.
        g.Run("call Splines/Selector CurvySplineSelector.SearchChildrenSpline", "call Splines/Selector CurvySplineSelector.SearchChildrenSpline");
        Assert.Equal(new[] { "S1", "S2", "S4" }, Get<CurvySplineSelector>(g, "Splines/Selector").childrenSpline.Select(s => s.name));

        g.Run("call Splines/Painted CurvySplineCustom.CheckNearestPoint");
        var custom = Get<CurvySplineCustom>(g, "Splines/Painted");
        Assert.Equal("CP0001", custom.nearstPoint.name);
        // √5 ≈ 2.236, compared to three decimals.
        Assert.Equal(Mathf.Sqrt(5), custom.minDistance, 3);
    }

    [Fact]
    public void HeightCountsWhenNotIgnoredAndJoinedEndsKeepBothPointsWhenNotCombined()
    {
        var g = Editor();
        var connector = Get<CurvySplineConnector>(g, "Splines/Connector");
        // With height counted, RoadC is not joined; with ends kept apart, both of the joined
        // points at 10 and 10.3 remain.
        connector.ignoreHeighOffset = false;
        connector.combineTheTwoConnectPointToOnePoint = false;
        g.Run("call Splines/Connector CurvySplineConnector.ConnectCurvySplines");
        Assert.Equal(new[] { "RoadA", "RoadC", "Lane" }, connector.sourceSplineList.Select(s => s.name));
        Assert.Equal(new[] { 0f, 10f, 10.3f, 20f }, connector.sourceSplineList[0].ControlPoints.Select(p => p.Position.x));
    }

    [Fact]
    public void AnAbsoluteRangeKeepsItsEndUntilTheSplineLengthBoundsIt()
    {
        CurvyRange range = CurvyRange.Absolute(2, 8);
        Assert.Equal((2f, 8f), (range.From, range.To));
        // Validating against a spline length of 5 clamps the end from 8 down to 5.
        range.Validate(5);
        Assert.Equal(5f, range.To);
    }

    // Selection and layout

    [Fact]
    public void SelectionAndLayoutToolsFindFilterSortAndGround()
    {
        var g = Editor("call Selection/ColliderSelector SelectorComponentCondition.CullResultWithResearch",
            "call Selection/ImageSelector SelectorImageCondition.CullResultWithResearch",
            "call Selection/Demo DemoScript1.GetComponentList",
            "call Selection/Grid GridSetPosition.SortPosition",
            "call Selection/Barrel SetGroundPosition.SetTOGround");
        // The collider condition keeps Crate1 and Crate3, and the image condition keeps Star1,
        // Star2 and Coin.
        Assert.Equal(new[] { "Crate1", "Crate3" }, Get<GameObjectSelector>(g, "Selection/ColliderSelector").results.Select(c => c.name));
        Assert.Equal(new[] { "Star1", "Star2", "Coin" }, Get<GameObjectSelector>(g, "Selection/ImageSelector").results.Select(c => c.name));
        var demo = Get<DemoScript1>(g, "Selection/Demo");
        Assert.Equal("A", demo.current.name);
        // GetComponentList sets current to A and lists A and D.
        Assert.Equal(new[] { "A", "D" }, demo.list.Select(c => c.name));
        // After sorting, Box5 sits at (10, 0, 10) and Box7 at (0, 5, 0) in the grid's local space.
        Near(new Vector3(10, 0, 10), g.Find("Selection/Grid/Items/Box5").transform.localPosition);
        Near(new Vector3(0, 5, 0), g.Find("Selection/Grid/Items/Box7").transform.localPosition);
        // SetTOGround puts the barrel at a height of 0.05.
        Near(new Vector3(200, 0.05f, 3), g.Find("Selection/Barrel").transform.position);
    }

    [Fact]
    public void AssetSearchFiltersNameUnityTypesByTheirKind()
    {
        // The filter string follows the asset kind: a GameObject is a Prefab and a MonoBehaviour a
        // Script.
        Assert.Equal("t:Prefab", GameObjectSelector.GetFilterStr<GameObject>());
        Assert.Equal("t:Script", GameObjectSelector.GetFilterStr<MonoBehaviour>());
        Assert.Equal("t:Material", GameObjectSelector.GetFilterStr<Material>());
    }

    [Fact]
    public void SelectorConditionsKeepTheUnmatchedOnesWhenAskedAndSkipInactiveOnesWhenTold()
    {
        var g = Editor();
        var colliders = Get<SelectorComponentCondition>(g, "Selection/ColliderSelector");
        // Keeps objects lacking the component, and skips inactive ones.
        colliders.expectComponent = false;
        colliders.targetSelector.includeInactive = false;
        var images = Get<SelectorImageCondition>(g, "Selection/ImageSelector");
        // With no expected sprites, every image is kept, Frame included.
        images.expectSprites.Clear();
        g.Run("call Selection/ColliderSelector SelectorComponentCondition.CullResultWithResearch",
            "call Selection/ImageSelector SelectorImageCondition.CullResultWithResearch");
        Assert.Equal(new[] { "Props", "Crate2", "Lamp" }, colliders.targetSelector.results.Select(c => c.name));
        Assert.Equal(new[] { "Star1", "Star2", "Coin", "Frame" }, images.targetSelector.results.Select(c => c.name));
    }

    [Fact]
    public void GridNeedsSortingAgainOnlyWhenItsChildrenOrSettingsChange()
    {
        // Right after sorting, the check logs "= False"; a new child, Box8, makes it log "= True".
        var g = Editor("call Selection/Grid GridSetPosition.SortPosition", "call Selection/Grid GridSetPosition.CheckNeedSortPosition");
        Assert.EndsWith("= False", g.Text);
        new GameObject("Box8").transform.SetParent(g.Find("Selection/Grid/Items").transform, false);
        g.Run("call Selection/Grid GridSetPosition.CheckNeedSortPosition");
        Assert.EndsWith("= True", g.Text);
    }

    // Looks

    [Fact]
    public void LookToolsSwapDayAndNightShowNumbersReadColoursAndToggleRenderers()
    {
        // At night the road and wall materials swap to their night versions; Glass and the Sky
        // cloud keep theirs, and the lamp exists.
        var g = Editor("call Looks/City MaterialReplace.SearchChildrenTargetType", "call Looks/City MaterialReplace.SearchChildrenPointLightTargetType",
            "call Looks/City MaterialReplace.ChangeToNight");
        Assert.Equal("Materials/RoadNight", Get<MeshRenderer>(g, "Looks/City/Blocks/BlockA/Road").sharedMaterials[0].name);
        Assert.Equal(new[] { "Materials/WallNight", "Materials/Glass" }, Get<MeshRenderer>(g, "Looks/City/Blocks/BlockA/House").sharedMaterials.Select(m => m.name));
        Assert.Equal("Materials/WallDay", Get<MeshRenderer>(g, "Looks/City/Blocks/Sky/Cloud").sharedMaterials[0].name);
        Assert.NotNull(g.Find("Looks/City/Blocks/BlockA/Lamp"));
        // Day swaps the materials back, and the lamp can no longer be found.
        g.Run("call Looks/City MaterialReplace.ChangeToDay");
        Assert.Equal("Materials/RoadDay", Get<MeshRenderer>(g, "Looks/City/Blocks/BlockA/Road").sharedMaterials[0].name);
        Assert.Null(g.Find("Looks/City/Blocks/BlockA/Lamp"));

        // For "00120" the leading zeros hide Element1 and Element2, and the digits 1, 2 and 0 show
        // on elements 3 to 5.
        g.Run("call Looks/Score ImageNumberFont.GetItems", "call Looks/Score ImageNumberFont.SetText 00120", "show Looks/Score");
        // The newline appended to the output lets the expected block end with one.
        Assert.Contains("Score\n  Element3\n    Digit [img Font/1]\n  Element4\n    Digit [img Font/2]\n  Element5\n    Digit [img Font/0]\n", g.Text + "\n");

        g.Run("call Looks/ColorPicker GetColorData.GetColor", "call Looks/Markers ToggleRenderEnable.GetRendererList",
            "call Looks/Markers ToggleRenderEnable.ToggleRender false", "call Looks/Rider AnimatorIKControl.DisableRender", "call Looks/Batch BatchScene.ClearPre");
        // The picked colour is written as "127,255,0,255".
        Assert.Equal("127,255,0,255", Get<GetColorData>(g, "Looks/ColorPicker").colordata);
        Assert.Equal(new[] { "Cone", "Flag" }, Get<ToggleRenderEnable>(g, "Looks/Markers").targetRenderers.Select(r => r.name));
        Assert.False(Get<SpriteRenderer>(g, "Looks/Markers/Flag").enabled);
        Assert.False(Get<MeshRenderer>(g, "Looks/Rider/FootTarget").enabled);
        // ClearPre removes every EvolvePrefab component under Batch.
        Assert.Empty(g.Find("Looks/Batch").GetComponentsInChildren<PrefabEvolution.EvolvePrefab>());
        g.Run("call Looks/Rider AnimatorIKControl.EnableRender", "call Looks/People RandomMainTexture.RandomTexture");
        Assert.True(Get<MeshRenderer>(g, "Looks/Rider/HandTarget").enabled);
        // RandomTexture sets the material's main texture to one from Textures/People.
        Assert.StartsWith("Textures/People", Get<RandomMainTexture>(g, "Looks/People").targetMaterial.GetTexture("_MainTex").name);
    }

    [Fact]
    public void NumbersWiderThanTheLimitAreScaledDownAndAZeroStillShows()
    {
        var g = Editor("call Looks/Score ImageNumberFont.GetItems", "call Looks/Score ImageNumberFont.SetText 12345");
        var score = Get<ImageNumberFont>(g, "Looks/Score");
        // Five digits scale the number down to 0.75.
        Assert.Equal(0.75f, score.transform.localScale.x, 3);
        g.Run("call Looks/Score ImageNumberFont.SetText 00000");
        // An all-zero value still shows the last element and restores the scale to 1.
        Assert.Equal(new[] { "Element5" }, score.elements.Where(e => e.activeSelf).Select(e => e.name));
        Assert.Equal(1f, score.transform.localScale.x, 3);
        g.Run("call Looks/Score ImageNumberFont.SetText 0012");
        // "0012" shows only Element4 and Element5.
        Assert.Equal(new[] { "Element4", "Element5" }, score.elements.Where(e => e.activeSelf).Select(e => e.name));
    }

    // The show-bus tool, on level 1's bus

    [Fact]
    public void OneKeyChangeToShowBusKeepsBodyWheelsAndSteeringAtTheShowBusPoseWithItsCamera()
    {
        // The bus is converted after a second of throttle, so it is moving when the conversion
        // runs.
        var g = new TestGame().Run("load ingame", "axis Vertical 1", "wait 1", "call Bus1car PartyBus.OneKeyChangeToShowBus");
        Assert.DoesNotContain("error", g.Text);
        Transform bus = g.Find("Bus1car").transform, show = bus.GetComponent<PartyBus>().copyAttribute;
        // The physics body and Chassis are removed, while the body mesh, wheel and steering are
        // kept.
        Assert.Null(bus.GetComponent<Rigidbody>());
        Assert.Null(bus.Find("Chassis"));
        Assert.All(new[] { "motor05_Body", "WheelTransforms/Wheel3", "SteeringMain" }, p => Assert.NotNull(bus.Find(p)));
        // The bus takes the pose of the copyAttribute transform, and its camera target position
        // and rotation are copied too.
        Assert.Equal(show.position, bus.position);
        Assert.Equal(show.rotation, bus.rotation);
        Assert.Equal(show.GetComponent<ShowCarCameraInfo>().targetPosition, bus.GetComponent<ShowCarCameraInfo>().targetPosition);
        Assert.Equal(show.GetComponent<ShowCarCameraInfo>().targetRotation, bus.GetComponent<ShowCarCameraInfo>().targetRotation);
    }
}
