/*
 * Runs one parking level against the record of the player's current level. Awake loads that record
 * and subscribes to the scene's notifications. Start either restores the free-mode car or spends a
 * life and counts the missions. Update then advances the clock and tests for parking whenever the
 * car is nearly still. Passenger and bus events hold and release the car and count finished
 * missions, which reveal the final point, and a skid event ends the level with a win.
 */
using UnityEngine;
using GameDataEditor;

/// <summary>
/// The level's rule. A level runs from the current level's record: clock, passengers and bus stops,
/// the final point, win or fail. In free mode there is no clock; fuel is spent while driving and the
/// car's place is kept between visits.
/// </summary>
public class CarParkGameRule : MonoBehaviour
{
    public static CarParkGameRule instanse;

    public RMCRealisticMotorcycleController userCar;
    public SmoothFollow followCamera;
    public GameObject mainCamera;
    public CarParkUICtrl uiCtrl;
    public GameObject finalPoint;
    public bool isFreeMode;
    /// <summary>
    /// Seconds since the level started, used for the clock, stars, best time and bonus; it advances
    /// only outside free mode.
    /// </summary>
    public float time;

    GDELevelDataData level;
    LevelCreator levelCreator;
    Transform parkCube;
    /// <summary>
    /// Fixed in Start; MissionDone counts up toward it.
    /// </summary>
    int missionCount;
    int missionDone;
    /// <summary>
    /// Set by StopCar; afterwards Update does nothing, OutSide and MotorSkid are ignored and
    /// HoldCar cannot enable the car again.
    /// </summary>
    bool isOver;
    ModeInfo modeInfo;
    OilAdder oilAdder;
    /// <summary>
    /// Free-mode pose copied every frame and stored in OnDestroy; a stored zero position means
    /// Start finds nothing to restore.
    /// </summary>
    Vector3 carPosition;
    Vector3 carAngle;

    void Awake()
    {
        instanse = this;
        modeInfo = ModeInfo.GetSington();
        isFreeMode = modeInfo.IsInFreeMode();
        if (isFreeMode)
        {
            oilAdder = OilAdder.GetSington();
        }
        // nowlevel counts from 1 and the record list from 0, so level 3 reads record 2.
        level = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel - 1);
        // Registered in Awake: StartPoint posts SetStartPoint from its own Awake.
        foreach (string note in new string[] { "SetStartPoint", "OutSide", "MotorSkid", "MotorBikeBeginGetOn", "MotorBikeBeginGetOff", "MotorBikeEndGetOn", "MotorBikeEndGetOff", "BusPeopleGoInOver" })
        {
            // Each name matches a handler method of this class.
            NotificationCenter.DefaultCenter.AddObserver(this, note);
        }
    }

    void Start()
    {
        if (isFreeMode)
        {
            // Nothing stored yet reads as zero: the car stays at the start point.
            if (modeInfo.oldCarPosition() != Vector3.zero)
            {
                userCar.transform.position = modeInfo.oldCarPosition();
                userCar.transform.eulerAngles = modeInfo.oldCarAngle();
            }
            // Free mode skips lives, missions and the final point, which keeps its scene state.
            return;
        }
        // Every start outside free mode costs one life.
        PPAdder.GetSington().DecreasePLayerLife();
        levelCreator = FindObjectOfType<LevelCreator>();
        parkCube = userCar.transform.FindChild("ParkCube");
        // Only get-off areas and bus stops count; get-on areas do not. With 2 get-off areas and 1
        // bus stop this is 3, and without a LevelCreator only bus stops count.
        missionCount = (levelCreator ? levelCreator.motorGetOffAreaList.Count : 0) + FindObjectsOfType<BusParkMission>().Length;
        // A level without missions shows the final point at once.
        finalPoint.SetActive(missionCount == 0);
        uiCtrl.FreashGoodData(missionDone + "/" + missionCount);
    }

    void Update()
    {
        if (isOver)
        {
            return;
        }
        if (isFreeMode)
        {
            // Fuel drains only on frames with non-zero oil input.
            oilAdder.decreaseOil = ModeInfo.CurrentOilInputValue() != 0;
            carPosition = userCar.transform.position;
            carAngle = userCar.transform.eulerAngles;
            return;
        }
        time += Time.deltaTime;
        // Shows the seconds left in the current star tier. With g3st 30 at time 12 it shows 18,
        // and past 30 it counts toward g2st.
        uiCtrl.FreashStarTime(StarTime() - time);
        // The limit is tested before parking, so a stop on the last frame does not count.
        if (time >= level.Time)
        {
            Fail("Time over!");
        }
        else if (userCar.Speed < 1f)
        {
            CheckParking();
        }
    }

    void OnDestroy()
    {
        if (isFreeMode)
        {
            oilAdder.decreaseOil = false;
            modeInfo.StoreCarPosition(carPosition, carAngle);
        }
    }

    /// <summary>
    /// The stopped car's ParkCube inside a shown stop's box (on the ground plane) parks it there.
    /// </summary>
    void CheckParking()
    {
        if (levelCreator)
        {
            foreach (ParkingGetOnArea area in levelCreator.motorGetOnAreaList)
            {
                // ParkngIn runs again on every frame the stopped car stays inside.
                if (IsParkedIn(area.transform))
                    area.ParkngIn();
            }
            foreach (ParkingGetOffArea area in levelCreator.motorGetOffAreaList)
            {
                if (IsParkedIn(area.transform))
                    area.ParkngIn();
            }
        }
        // A served bus stop is scaled to zero by its ParkOK.
        foreach (BusParkMission stop in FindObjectsOfType<BusParkMission>())
        {
            if (stop.transform.localScale != Vector3.zero && IsParkedIn(stop.transform))
            {
                // The stop receives the car's BusRoadInfo object, and the car is held with no skip
                // button until BusPeopleGoInOver releases it.
                stop.SendMessage("ParkOK", userCar.GetComponentInChildren<BusRoadInfo>().gameObject);
                HoldCar(true, false);
            }
        }
    }

    bool IsParkedIn(Transform area)
    {
        BoxCollider box = area.GetComponent<BoxCollider>();
        // Moves the cube into the area's local space, relative to the box centre, and compares x
        // and z with half the box size; height is ignored. A box of size (4,1,6) contains a cube
        // at local (1.5, 3, -2.9).
        Vector3 p = area.InverseTransformPoint(parkCube.position) - box.center;
        return area.gameObject.activeInHierarchy && Mathf.Abs(p.x) <= box.size.x / 2 && Mathf.Abs(p.z) <= box.size.z / 2;
    }

    void SetStartPoint(NotificationCenter.Notification note)
    {
        userCar.transform.position = note.sender.transform.position;
        userCar.transform.rotation = note.sender.transform.rotation;
    }

    public void OutSide()
    {
        if (!isOver)
        {
            Fail("Out of the area!");
        }
    }

    void MotorBikeBeginGetOn()
    {
        HoldCar(true, true);
    }

    void MotorBikeBeginGetOff()
    {
        HoldCar(true, true);
    }

    void MotorBikeEndGetOn()
    {
        HoldCar(false, true);
    }

    void MotorBikeEndGetOff()
    {
        HoldCar(false, true);
        // Only a finished get-off counts as a mission; getting on does not.
        MissionDone();
    }

    void BusPeopleGoInOver()
    {
        HoldCar(false, false);
        MissionDone();
    }

    /// <summary>
    /// While passengers walk the car stands and the controls hide; a walk can be skipped.
    /// </summary>
    void HoldCar(bool hold, bool canSkip)
    {
        // Once the level is over, releasing the hold leaves the car disabled.
        userCar.enabled = !hold && !isOver;
        userCar.GetRigid.velocity = Vector3.zero;
        NotificationCenter.DefaultCenter.PostNotification(this, hold ? "HideControlButtons" : "ShowControlButtons");
        // Bike walks show a skip button while the car is held; a bus stop hides the control panel
        // instead.
        if (canSkip)
            uiCtrl.SetSkipButtonState(hold);
        else
            uiCtrl.SetControlShow(!hold);
    }

    void MissionDone()
    {
        missionDone++;
        uiCtrl.FreashGoodData(missionDone + "/" + missionCount);
        if (missionDone >= missionCount)
        {
            finalPoint.SetActive(true);
        }
    }

    void MotorSkid(NotificationCenter.Notification note)
    {
        if (isOver)
        {
            return;
        }
        // The car is moved onto the skid target before the win is scored.
        Transform skid = ((MotorSkidPosition)note.sender).targetTransformPosition;
        userCar.transform.position = skid.position;
        userCar.transform.rotation = skid.rotation;
        Win();
    }

    int Stars()
    {
        // Tiers are tested from best down. With g3st 30, g2st 45 and g1st 60, a time of 40 gives 2
        // stars and 61 gives 0.
        return time <= level.g3st ? 3 : time <= level.g2st ? 2 : time <= level.g1st ? 1 : 0;
    }

    float StarTime()
    {
        // Returns the limit of the tier the time falls in, or level.Time once past all tiers.
        return time <= level.g3st ? level.g3st : time <= level.g2st ? level.g2st : time <= level.g1st ? level.g1st : level.Time;
    }

    void Win()
    {
        StopCar();
        int stars = Stars();
        // Integer maths with the multiplication first: money 300 with 2 stars gives 600/3 = 200.
        int starBonus = level.money * stars / 3;
        // Share of extarMoney for unused time, truncated: 100 with Time 120 and time 90 gives 25.
        int timeBonus = (int)(level.extarMoney * (level.Time - time) / level.Time);
        if (stars > level.nowStars)
        {
            level.nowStars = stars;
        }
        // A best of 0 means no time is stored yet.
        if (level.best == 0 || time < level.best)
        {
            level.best = time;
        }
        int nowlevel = Main.Sington().GetUserData().nowlevel;
        // Because nowlevel counts from 1, index nowlevel is the next level; at the last level
        // nothing is unlocked.
        if (nowlevel < Main.Sington().GetKeysBySchema("LevelData").Count)
        {
            Main.Sington().GetNowLevelData(nowlevel).isunlcok = true;
        }
        uiCtrl.OpenWin();
        // Elapsed time as mm:ss, so 75.4 s shows 01:15.
        uiCtrl.SetWinInfo(starBonus, timeBonus, stars + "/3", ((int)time / 60).ToString("00") + ":" + ((int)time % 60).ToString("00"));
        RewardMoneyScript reward = uiCtrl.win.GetComponentInChildren<RewardMoneyScript>();
        RewardWatchAdButton ad = reward.GetComponentInChildren<RewardWatchAdButton>();
        // The ad button shows a rewarded video and, once it is watched, multiplies the level
        // reward.
        ad.availableActionButton = target => ZallalinSDK.Instance().WatchRewardUnityVideoAd(target);
        ad.finishWatchAdAction = reward.LevelRewardMultiply;
        reward.RewardMoney(starBonus + timeBonus);
    }

    void Fail(string info)
    {
        StopCar();
        uiCtrl.ShowInfo(info);
        uiCtrl.OpenFail();
    }

    /// <summary>
    /// Also ends a free drive: no more fuel is spent, and the next visit starts at the start point.
    /// </summary>
    void StopCar()
    {
        isOver = true;
        carPosition = Vector3.zero;
        if (isFreeMode)
            oilAdder.decreaseOil = false;
        userCar.enabled = false;
        userCar.GetRigid.velocity = Vector3.zero;
    }

    public void Pause()
    {
        // A zero time scale makes Time.deltaTime zero, so the clock in Update stops.
        Time.timeScale = 0;
        uiCtrl.OpenPause();
    }

    public void Resume()
    {
        Time.timeScale = 1;
        uiCtrl.ClosePause();
    }

    public void Restart()
    {
        LoadLevel();
    }

    /// <summary>
    /// Moves on only when the load goes ahead; a refused one leaves the level as it was.
    /// </summary>
    public void NextLevel()
    {
        // LoadLevel runs first, and the increment follows only if it returned true; at the last
        // level nowlevel stays, so that level loads again.
        if (LoadLevel() && Main.Sington().GetUserData().nowlevel < Main.Sington().GetKeysBySchema("LevelData").Count)
        {
            Main.Sington().GetUserData().nowlevel++;
        }
    }

    public void BackToMenu()
    {
        Time.timeScale = 1;
        Loading.LoadScene("Garage", "Loading", false);
    }

    bool LoadLevel()
    {
        if (!isFreeMode && Main.Sington().GetUserData().gamePP <= 0)
        {
            uiCtrl.ShowInfo("No lives left!");
            return false;
        }
        Time.timeScale = 1;
        Loading.LoadScene("ingame", "Loading", false);
        return true;
    }
}
