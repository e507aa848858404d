/*
 * Runs each ride as a chain of notifications handled by method name. Awake subscribes and places a
 * passenger at every pickup, and Start asks LevelCreator for its after-drop-off step, so play
 * begins as if a ride had just ended. A GetOnAreaPark note starts the walk on along getOnPath;
 * EndGetOn seats the passenger, after which LateUpdate pins it to passagerSeat. GetOffAreaPark
 * unseats the passenger and starts the walk off, and EndGetOff clears it and hands back to
 * LevelCreator.
 */
using UnityEngine;
using FluffyUnderware.Curvy;

/// <summary>
/// The driver: gives each pickup a waiting passenger, takes the passenger on at a ParkingGetOnArea and
/// off at the paired ParkingGetOffArea, and shows the level's areas as the ride goes on.
/// </summary>
public class MotorDriverAnimator : MonoBehaviour
{
    public MotorPassagerAnimator currentPassager;
    public RMCRealisticMotorcycleController targetMotorcycle;
    public CurvySpline getOnPath;
    public CurvySpline getOffPath;
    public Transform passagerSeat;

    LevelCreator levelCreator;
    ParkingGetOnArea getOnArea;
    bool passagerSeated;

    void Awake()
    {
        targetMotorcycle = GetComponent<RMCRealisticMotorcycleController>();
        // Each name must match a handler below, since posts reach the handlers through
        // SendMessage.
        foreach (string note in new string[] { "SetPassagerDirection", "MotorBikeGetOnAreaPark", "MotorBikeEndGetOn", "MotorBikeGetOffAreaPark", "MotorBikeEndGetOff" })
        {
            NotificationCenter.DefaultCenter.AddObserver(this, note);
        }
        levelCreator = FindObjectOfType<LevelCreator>();
        if (levelCreator)
        {
            // Placed before the passengers' Start, which grounds them and keeps their rotation.
            PassagerLoader loader = FindObjectOfType<PassagerLoader>();
            // Expects a PassagerLoader in the scene whenever a LevelCreator is present.
            foreach (ParkingGetOnArea area in levelCreator.motorGetOnAreaList)
            {
                area.passager = loader.RandomPassager();
                area.passager.transform.position = area.passagerTargetTransform.position;
                area.passager.transform.rotation = area.passagerTargetTransform.rotation;
            }
        }
    }

    void Start()
    {
        if (levelCreator)
        {
            levelCreator.MotorBikeEndGetOff();
        }
    }

    /// <summary>
    /// LateUpdate runs after every Update, so the seat pose used here is the one for this frame.
    /// </summary>
    void LateUpdate()
    {
        if (passagerSeated)
        {
            currentPassager.transform.position = passagerSeat.position;
            currentPassager.transform.rotation = passagerSeat.rotation;
        }
    }

    void SetPassagerDirection(NotificationCenter.Notification note)
    {
        ((PassagerSoundEffectTrigger)note.sender).SetFaceToMotorDriver(this);
    }

    void MotorBikeGetOnAreaPark(NotificationCenter.Notification note)
    {
        // Kept for MotorBikeEndGetOn, which passes this same area to LevelCreator.
        getOnArea = (ParkingGetOnArea)note.sender;
        currentPassager = getOnArea.passager;
        currentPassager.getOnParkingArea = getOnArea.transform.parent.gameObject;
        currentPassager.BeginGetOn(getOnPath, passagerSeat);
    }

    void MotorBikeEndGetOn()
    {
        passagerSeated = true;
        levelCreator.MotorBikeEndGetOn(getOnArea);
    }

    void MotorBikeGetOffAreaPark(NotificationCenter.Notification note)
    {
        ParkingGetOffArea area = (ParkingGetOffArea)note.sender;
        // Cleared first so LateUpdate stops pinning the passenger before the walk off starts.
        passagerSeated = false;
        currentPassager.getOffParkingArea = area.transform.parent.gameObject;
        currentPassager.BeginGetOff(getOffPath, area.passagerTargetTransform);
    }

    void MotorBikeEndGetOff()
    {
        currentPassager = null;
        levelCreator.MotorBikeEndGetOff();
    }

    /// <summary>
    /// The skip button: the walking passenger is set at the end of the walk at once.
    /// </summary>
    public void SkipPassagerWalk()
    {
        // Needs a current passenger, since currentPassager is null between a drop-off and the next
        // pickup. The flag is cleared before the passenger is moved to the end of the walk.
        if (currentPassager.isGettingOn)
        {
            currentPassager.isGettingOn = false;
            currentPassager.SetToWalkOnTargetPosition();
            currentPassager.SkipWalkOn();
        }
        else if (currentPassager.isGettingOff)
        {
            currentPassager.isGettingOff = false;
            currentPassager.SetToWalkOffTargetPosition();
            currentPassager.SkipWalkOff();
        }
    }
}
