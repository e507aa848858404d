using System.Collections.Generic;
using FluffyUnderware.Curvy;
using UnityEngine;
using UnityEngine.UI;

// The "ingame" scene: the rule, the follow camera, the player's bus, the HUD with
// its panels and control buttons; then either a small level laid out along +z (a pickup, its drop-off, a bus stop and
// the final point, a few metres apart) or, in free mode, the city's parts (BuildFreeModeParts, Scenes.City.cs).
public static partial class Scenes
{
    // Common ingame objects for BuildFreeModeParts: ingameBus "Bus<n>car" (RMC, PartyBus,
    // CarMachineCtrl, MotorDriverAnimator; ParkCube, CameraTarget; the rest in IngameBusParts),
    // ingameStart "StartPoint" (origin, facing +z), ingameHud "HUD" (CarParkUICtrl).
    public static GameObject ingameBus, ingameStart, ingameHud;

    static partial void BuildFreeModeParts();

    static partial void RegisterIngame()
    {
        EngineHost.RegisterScene("ingame", IngameBuild);
        EngineHost.RegisterPrefab("Effects/ContactSparkle", IngameSparkle);
    }

    static void IngameBuild()
    {
        // The rule first: its Awake listens for SetStartPoint, which StartPoint posts from its own Awake.
        CarParkGameRule rule = Add<CarParkGameRule>(Obj("GameRule"));
        ingameStart = Obj("StartPoint");
        Add<StartPoint>(ingameStart);

        SmoothFollow follow = IngameBuildCamera();
        RMCRealisticMotorcycleController car = IngameBuildBus(follow);
        CarParkUICtrl ui = IngameBuildHud(rule, car.GetComponent<MotorDriverAnimator>());
        rule.userCar = car;
        rule.followCamera = follow;
        rule.mainCamera = follow.transform.Find("AnchorPoint/MainCamera").gameObject;
        rule.uiCtrl = ui;

        if (ModeInfo.GetSington().IsInFreeMode())
            BuildFreeModeParts();
        else
            rule.finalPoint = IngameBuildLevel();
    }

    static SmoothFollow IngameBuildCamera()
    {
        SmoothFollow follow = Add<SmoothFollow>(Obj("FollowCamera"));
        follow.cameraList = new List<SmoothFollowData>
        {
            IngameCameraView("Cam1", 8, new Vector3(0, 3, 0), new Vector3(15, 0, 0)),
            IngameCameraView("Cam2", 14, new Vector3(0, 8, 0), new Vector3(35, 0, 0)),
        };
        follow.nowFollowData = follow.cameraList[0].Copy();
        GameObject anchor = Obj("AnchorPoint", follow.transform);
        GameObject camera = Obj("MainCamera", anchor.transform);
        camera.tag = "MainCamera";
        Add<Camera>(camera);
        return follow;
    }

    static SmoothFollowData IngameCameraView(string name, float distance, Vector3 position, Vector3 angle)
    {
        return new SmoothFollowData
        {
            name = name, motionType = CameraMotionType.EulerMode, distance = distance, distanceDamping = 3,
            positionOffset = position, angleOffset = angle, rotationVec3Damping = new Vector3(0, 3, 0),
        };
    }

    // The user's car (nowcar "carN" -> "BusNcar": PartyBus reads the digit, DoorTrigger wants "car" in the name).
    static RMCRealisticMotorcycleController IngameBuildBus(SmoothFollow follow)
    {
        string nowcar = Main.Sington().GetUserData().nowcar;
        ingameBus = Obj("Bus" + nowcar.Substring(3) + "car");
        ingameBus.tag = "Player";
        ingameBus.layer = LayerMask.NameToLayer("Vehicle");
        Transform bus = ingameBus.transform;
        Add<Rigidbody>(ingameBus);
        BoxCollider body = Add<BoxCollider>(ingameBus);
        body.center = new Vector3(0, 1.5f, 0);
        body.size = new Vector3(2.5f, 3, 8);
        var car = Add<RMCRealisticMotorcycleController>(ingameBus);

        AddPartyBus(ingameBus);

        Add<CarMachineCtrl>(ingameBus).nearLight = Obj("NearLight", bus);

        MotorDriverAnimator driver = Add<MotorDriverAnimator>(ingameBus);
        driver.passagerSeat = Obj("Seat", bus).transform;
        driver.passagerSeat.localPosition = new Vector3(0, 1, 1);
        Vector3 door = new Vector3(1.5f, 0, 2);
        driver.getOnPath = IngameSpline("GetOnPath", bus, new Vector3(3, 0, 2), door, driver.passagerSeat.localPosition);
        driver.getOffPath = IngameSpline("GetOffPath", bus, door, new Vector3(3, 0, 2));

        GameObject parkCube = Obj("ParkCube", bus);
        parkCube.transform.localPosition = new Vector3(0, 0.5f, 0);
        Add<BoxCollider>(parkCube).isTrigger = true;
        GameObject target = Obj("CameraTarget", bus);
        target.transform.localPosition = new Vector3(0, 1.5f, 0);
        follow.target = target.transform;

        // Where bus-stop passengers walk in: the door, then inside.
        GameObject doorPoint = Obj("Door", bus);
        doorPoint.transform.localPosition = door;
        GameObject inside = Obj("Inside", bus);
        inside.transform.localPosition = new Vector3(0, 0, 2);
        Add<BusRoadInfo>(doorPoint).list = new[] { doorPoint.transform, inside.transform };
        IngameBusParts(ingameBus, "ShowBus/Bus" + nowcar.Substring(3));
        return car;
    }

    // The crash sparks: a short burst that does not loop.
    static GameObject IngameSparkle()
    {
        ParticleSystem sparks = Add<ParticleSystem>(Obj("ContactSparkle"));
        sparks.loop = false;
        sparks.duration = 0.5f;
        return sparks.gameObject;
    }

    // The rest of the bus prefab, which the designer's show-bus tool (PartyBus.OneKeyChangeToShowBus) strips or
    // keeps: police lights, speed readout, minimap icon, get-on control, spline walker, crash sparks and sounds (no
    // mesh to deform), centre of mass, dust, air colliders, and the chassis with the body, wheels and steering.
    // copyAttribute is this car's garage show bus, whose pose and camera the tool copies.
    static void IngameBusParts(GameObject bus, string showBus)
    {
        Transform t = bus.transform;
        Add<RMCPoliceLights>(bus);
        Add<RigidbodyInfoShow>(bus);
        Add<MiniMapPoint>(bus);
        Add<MotorDriverGetOnAnimatorControl>(bus);
        Add<SplineWalker>(bus);
        CarShakeSpark crash = Add<CarShakeSpark>(bus);
        crash.deformableMeshFilters = new MeshFilter[0];
        crash.contactSparkle = Resources.Load<GameObject>("Effects/ContactSparkle");
        Obj("COM", t).transform.localPosition = new Vector3(0, 0.8f, 0);
        Obj("MotorWheelDust", t);
        Obj("AirColliders", t);
        Transform chassis = Obj("Chassis", t).transform;
        Obj("motor05_Body", chassis);
        Wheels(Obj("WheelTransforms", chassis).transform);
        Obj("SteeringMain", chassis).transform.localPosition = new Vector3(-0.8f, 1.5f, 3.5f);
        bus.GetComponent<PartyBus>().copyAttribute = Resources.Load<GameObject>(showBus).transform;
    }

    static CurvySpline IngameSpline(string name, Transform parent, params Vector3[] points)
    {
        GameObject go = Obj(name, parent);
        CurvySpline spline = Add<CurvySpline>(go);
        for (int i = 0; i < points.Length; i++)
            Add<CurvySplineSegment>(Obj("CP" + i, go.transform)).transform.localPosition = points[i];
        return spline;
    }

    static CarParkUICtrl IngameBuildHud(CarParkGameRule rule, MotorDriverAnimator driver)
    {
        ingameHud = Ui("HUD", null);
        Transform hud = ingameHud.transform;
        CarParkUICtrl ui = Add<CarParkUICtrl>(ingameHud);
        ui.gameRule = rule;
        ui.gameTimeText = Label("Time", hud, "00:00");
        ui.starTimeText = Label("StarTime", hud, "00:00");
        ui.goodText = Label("Missions", hud, "0/0");
        ui.infoText = Label("Info", hud);
        IngameTween(ui.infoText.gameObject, "ShowInfo");
        ui.blackmask = Img("BlackMask", hud).gameObject;

        GameObject speed = Ui("Speed", hud);
        SpeedInfo speedInfo = Add<SpeedInfo>(speed);
        speedInfo.fillSlot = Img("Fill", speed.transform);
        speedInfo.pointer = Ui("Pointer", speed.transform).GetComponent<RectTransform>();
        speedInfo.pointerRotationLimit = new Vector2(120, -120);
        speedInfo.SpeedText = Label("SpeedText", speed.transform, "0km/H");
        speedInfo.maxSpeed = 100;
        speedInfo.speedFactor = 1;
        speedInfo.fillSpeed = 2;
        ui.speedInfo = speedInfo;

        Btn("Pause", hud, rule, "Pause");
        ui.skipButton = Btn("Skip", hud, driver, "SkipPassagerWalk");
        ui.skipButton.gameObject.SetActive(false);
        ui.controlButtonsRoot = IngameBuildControls(hud);

        ui.pause = IngamePanel("PausePanel", hud, "Pause");
        Btn("Resume", ui.pause.transform, rule, "Resume");
        Btn("Restart", ui.pause.transform, rule, "Restart");
        Btn("Menu", ui.pause.transform, rule, "BackToMenu");

        ui.win = IngamePanel("WinPanel", hud, "win");
        Transform win = ui.win.transform;
        ui.starInfo = Label("Stars", win);
        ui.timeInfo = Label("TimeUsed", win);
        ui.starBonue = Label("StarBonus", win, "0");
        ui.timeBonus = Label("TimeBonus", win, "0");
        ui.totalBonus = Label("TotalBonus", win, "0");
        GameObject doubleReward = Ui("DoubleReward", win);
        RewardMoneyScript reward = Add<RewardMoneyScript>(doubleReward);
        reward.showMoney = Label("Money", win);
        reward.Oextrat = Add<TextChangeAnimation>(ui.timeBonus.gameObject);
        reward.Totaltext = Add<TextChangeAnimation>(ui.totalBonus.gameObject);
        RewardWatchAdButton ad = Add<RewardWatchAdButton>(Btn("WatchAd", doubleReward.transform, null, null).gameObject);
        ad.GetComponent<Button>().onClick.AddPersistentListener(ad, "OnClickWatchVideo");
        Btn("Next", win, rule, "NextLevel");
        Btn("Restart", win, rule, "Restart");
        Btn("Menu", win, rule, "BackToMenu");

        ui.fail = IngamePanel("FailPanel", hud, "Fail");
        ui.failHint = Label("Hint", ui.fail.transform);
        Btn("Restart", ui.fail.transform, rule, "Restart");
        Btn("Menu", ui.fail.transform, rule, "BackToMenu");
        return ui;
    }

    // The control buttons (CtrlChoose's three schemes, which CarControlUI also switches) under the root that
    // CarParkUICtrl scales; the first-start choice panel and, once chosen, the button that reopens it.
    static RectTransform IngameBuildControls(Transform hud)
    {
        GameObject root = Ui("Controls", hud);
        GameObject buttons = Ui("ControlButtons", root.transform);
        CtrlChoose choose = Add<CtrlChoose>(buttons);
        CarControlUI schemes = Add<CarControlUI>(buttons);
        choose.controlTypes = new GameObject[3];
        string[][] parts = { new[] { "Left", "Right", "Gas", "Brake" }, new[] { "Wheel", "Gas", "Brake" }, new[] { "Stick" } };
        for (int i = 0; i < 3; i++)
        {
            choose.controlTypes[i] = Ui("Ctrl" + (i + 1), buttons.transform);
            foreach (string part in parts[i])
                Img(part, choose.controlTypes[i].transform);
        }
        schemes.contrls = choose.controlTypes;

        GameObject panel = Ui("ControlChoice", hud);
        choose.firstSetControlType = panel;
        choose.yess = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            Button option = Btn("Choose" + (i + 1), panel.transform, choose, "Choose" + (i + 1));
            choose.yess[i] = Img("Yes", option.transform).gameObject;
        }
        Btn("OK", panel.transform, null, null).onClick.AddListener(() => { panel.SetActive(false); choose.hasSetControlType.SetActive(true); });
        Button reopen = Btn("ControlSetting", hud, null, null);
        reopen.onClick.AddListener(() => panel.SetActive(true));
        choose.hasSetControlType = reopen.gameObject;
        return root.GetComponent<RectTransform>();
    }

    static GameObject IngamePanel(string name, Transform parent, string tween)
    {
        GameObject panel = Ui(name, parent);
        IngameTween(panel, tween);
        panel.SetActive(false);
        return panel;
    }

    static UITween IngameTween(GameObject go, string name)
    {
        UITween tween = Add<UITween>(go);
        tween.tweenName = name;
        tween.showStartPosition = new Vector2(0, 800);
        tween.showTargetPosition = Vector2.zero;
        go.GetComponent<RectTransform>().anchoredPosition = tween.showStartPosition;
        return tween;
    }

    // The level along +z from the start: the pickup at z 12, its drop-off at 24, the camera zone at 30, the bus stop at 36,
    // the final point at 50; props beside the road, dead zones at the sides and behind, OutSide past the end, and a wall off
    // the road at x -13.
    static GameObject IngameBuildLevel()
    {
        GameObject level = Obj("Level");
        LevelCreator creator = Add<LevelCreator>(level);
        creator.startPoint = ingameStart;
        creator.motorGetOnAreaList.Add(IngameStop<ParkingGetOnArea>("GetOnMission1", level.transform, 12).GetComponent<ParkingGetOnArea>());
        creator.motorGetOffAreaList.Add(IngameStop<ParkingGetOffArea>("GetOffMission1", level.transform, 24).GetComponent<ParkingGetOffArea>());
        foreach (ParkingGetOnArea area in creator.motorGetOnAreaList)
            area.passagerTargetTransform = area.transform.Find("PassagerPoint");
        foreach (ParkingGetOffArea area in creator.motorGetOffAreaList)
            area.passagerTargetTransform = area.transform.Find("PassagerPoint");

        PassagerLoader loader = Add<PassagerLoader>(Obj("Passagers"));
        loader.passagers = new List<MotorPassagerAnimator>();
        for (int i = 1; i <= 2; i++)
        {
            GameObject man = Obj("Passager" + i, loader.transform);
            man.transform.position = new Vector3(-6, 0, 3 * i);
            Animator animator = Add<Animator>(man);
            MotorPassagerAnimator walker = Add<MotorPassagerAnimator>(man);
            walker.passagerIkAnimator = Add<AnimatorIKControl>(man);
            walker.moveSpeed = 3;
            PassagerSoundEffectTrigger voice = Add<PassagerSoundEffectTrigger>(man);
            voice.motorPassager = walker;
            voice.targetAnimator = animator;
            loader.passagers.Add(walker);
        }

        // A bus stop: BusParkMission on a child of the stop's root, the waiting crowd beside it.
        GameObject busStop = Obj("BusStop1");
        busStop.transform.position = new Vector3(0, 0, 36);
        GameObject stop = Obj("Stop", busStop.transform);
        BoxCollider stopBox = Add<BoxCollider>(stop);
        stopBox.isTrigger = true;
        stopBox.size = new Vector3(6, 2, 6);
        BusParkMission mission = Add<BusParkMission>(stop);
        mission.list = new List<DancePeople>();
        for (int i = 1; i <= 5; i++)
        {
            GameObject man = Obj("People" + i, busStop.transform);
            man.transform.localPosition = new Vector3(4, 0, i - 3);
            mission.list.Add(Add<DancePeople>(man));
        }

        GameObject zone = Obj("CameraZone");
        zone.transform.position = new Vector3(0, 0, 30);
        Add<MeshRenderer>(zone);
        IngameTrigger(zone, new Vector3(8, 4, 4));
        Add<CameraTrigger>(zone).cameraName = "Cam2";

        // The final point: its doors open when the bus comes in, the skid point deeper inside ends the level.
        GameObject final = Obj("FinalPoint");
        final.transform.position = new Vector3(0, 0, 50);
        IngameTrigger(final, new Vector3(6, 3, 8));
        DoorTrigger doors = Add<DoorTrigger>(final);
        doors.targetLayerName = "Vehicle";
        doors.showTweens = new[] { IngameDoor("LeftDoor", final.transform, -3), IngameDoor("RightDoor", final.transform, 3) };
        doors.hideTweens = doors.showTweens;
        GameObject skid = Obj("SkidPoint", final.transform);
        skid.transform.localPosition = new Vector3(0, 0, 2);
        IngameTrigger(skid, new Vector3(4, 2, 2));
        MotorSkidPosition skidPosition = Add<MotorSkidPosition>(skid);
        skidPosition.targetDoorTrigger = doors;
        skidPosition.targetTransformPosition = Obj("ParkPosition", skid.transform).transform;
        creator.finalPoint = final;

        IngameProps();
        GameObject edges = Obj("Edges");
        foreach (var (name, x, z, size) in new[] { ("DeadZoneLeft", -20f, 25f, new Vector3(4, 4, 80)), ("DeadZoneRight", 20f, 25f, new Vector3(4, 4, 80)), ("DeadZoneBack", 0f, -12f, new Vector3(44, 4, 4)) })
        {
            GameObject dead = Obj(name, edges.transform);
            dead.transform.position = new Vector3(x, 0, z);
            IngameTrigger(dead, size);
            Add<DeadZone>(dead);
        }
        GameObject outside = Obj("OutSide", edges.transform);
        outside.transform.position = new Vector3(0, 0, 62);
        IngameTrigger(outside, new Vector3(44, 4, 4));
        Add<OutSideTriger>(outside);
        GameObject wall = Obj("Wall");
        wall.transform.position = new Vector3(-13, 1, 0);
        Add<BoxCollider>(wall).size = new Vector3(1, 2, 10);

        // The road and ground wear the chosen scene's skin, under its light (SceneChanger, Scenes.SceneSelect.cs).
        SceneChanger skin = SceneSkin(level);
        Add<MeshRenderer>(Obj("Road", level.transform)).sharedMaterials = new[] { skin.road };
        Add<MeshRenderer>(Obj("Ground", level.transform)).sharedMaterials = new[] { skin.ground };
        Add<Light>(Obj("Directional light")).type = LightType.Directional;
        return final;
    }

    // Props beside the road that a vehicle knocks away (RigdbodyAnimation: isHit, so the hit gives them the vehicle's
    // speed) and that come back after its delay: a cone on the right at z 6, a barrel on the left at z 18.
    static void IngameProps()
    {
        Transform props = Obj("Props").transform;
        foreach (var (name, x, z, size) in new[] { ("Cone", 4f, 6f, new Vector3(0.5f, 0.8f, 0.5f)), ("Barrel", -4f, 18f, new Vector3(0.8f, 1.2f, 0.8f)) })
        {
            GameObject prop = Obj(name, props);
            prop.transform.position = new Vector3(x, 0, z);
            BoxCollider box = Add<BoxCollider>(prop);
            box.center = new Vector3(0, size.y / 2, 0);
            box.size = size;
            Add<RigdbodyAnimation>(prop).isHit = true;
        }
    }

    // A mission root at z with its area (a child: the component, its box) and the passenger's place beside the road.
    static GameObject IngameStop<T>(string name, Transform level, float z) where T : Component
    {
        GameObject root = Obj(name, level);
        root.transform.position = new Vector3(0, 0, z);
        GameObject area = Obj("Area", root.transform);
        IngameTrigger(area, new Vector3(6, 2, 6));
        Add<T>(area);
        Obj("PassagerPoint", area.transform).transform.localPosition = new Vector3(4, 0, 0);
        return area;
    }

    static void IngameTrigger(GameObject go, Vector3 size)
    {
        BoxCollider box = Add<BoxCollider>(go);
        box.isTrigger = true;
        box.size = size;
    }

    static UITween IngameDoor(string name, Transform final, float x)
    {
        GameObject door = Ui(name, final);
        UITween tween = Add<UITween>(door);
        tween.tweenName = "FinalDoor";
        tween.showStartPosition = new Vector2(x, 0);
        tween.showTargetPosition = new Vector2(3 * x, 0);
        door.GetComponent<RectTransform>().anchoredPosition = tween.showStartPosition;
        return tween;
    }
}
