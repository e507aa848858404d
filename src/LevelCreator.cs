/*
 * Generates and manages a parking-route level from points supplied by currentLevelMap, mostly
 * through editor context-menu commands. CreateLevel clears old objects and places a car start
 * anywhere on the map. It then places a final point and missionCount pairs of pick-up and drop-off
 * areas near the start, with no point used twice. The pick-up and drop-off lists are paired by
 * index, and the MotorBikeEnd methods use that pairing at play time to show only the areas for the
 * next step.
 */
using UnityEngine;
using System.Collections.Generic;
using ExtensityMethodLibrary;

public class LevelCreator : MonoBehaviour
{
    public GameObject finalPoint;
    public GameObject startPoint;
    public float maxDistanceFarFromStartPoint;
    public LevelMap currentLevelMap;
    public int missionCount = 4;
    public List<ParkingGetOnArea> motorGetOnAreaList = new List<ParkingGetOnArea>();
    public List<ParkingGetOffArea> motorGetOffAreaList = new List<ParkingGetOffArea>();

    //临时变量
    public List<MotorMissionPoint> tempAvailableMission = new List<MotorMissionPoint>();
    public List<MotorMissionPoint> availableMissionList = new List<MotorMissionPoint>();
    public List<MotorMissionPoint> allMissionList = new List<MotorMissionPoint>();


    /// <summary>
    /// Rebuilds both area lists from existing children, and finds a child named FinalPoint if none
    /// is set.
    /// </summary>
    [ContextMenu("重新获取节点信息")]
    public void GetLevelInfo()
    {
        motorGetOnAreaList.Clear();
        motorGetOffAreaList.Clear();
        motorGetOnAreaList.AddRange(GetComponentsInChildren<ParkingGetOnArea>());
        motorGetOffAreaList.AddRange(GetComponentsInChildren<ParkingGetOffArea>());
        if (finalPoint == null)
        {
            if (transform.FindChild("FinalPoint"))
            {
                finalPoint = transform.FindChild("FinalPoint").gameObject;
            }
        }
    }
    void Start()
    {
        // At play time the mission count equals the number of drop-off areas found, replacing the
        // inspector value.
        missionCount = motorGetOffAreaList.Count;
    }

    void Update()
    {



    }

    [ContextMenu("CreateLevel")]
    void CreateLevel()
    {
        ClearLevel();
        CreateCarStart();
        CreateMissionPointAndFinalPoint();
    }

    [ContextMenu("CreateMissionPointAndFinalPoint")]
    void CreateMissionPointAndFinalPoint()
    {
        ClearMissionPointsAndFinalPoint();
        MotorMissionPoint tempMission = null;
        availableMissionList = currentLevelMap.GetAvailableMotorMissionPointList(currentLevelMap.motorMissionPointList, startPoint.transform, maxDistanceFarFromStartPoint, 3f);
        tempAvailableMission.Clear();
        tempAvailableMission.AddRange(availableMissionList);
        // Each mission needs one get-on and one get-off point, plus one final point, so a
        // missionCount of 4 needs at least 9 points.
        if (availableMissionList.Count < missionCount * 2 + 1)
        {
            Debug.LogError("Error Not Enough MissionPoints");
            return;
        }
        // The int overload of Random.Range excludes the upper bound. For 9 points it returns
        // 0..899, and % 9 turns that into an index from 0 to 8.
        tempMission = availableMissionList[Random.Range(0, availableMissionList.Count * 100) % availableMissionList.Count];
        finalPoint = CreateMissionPoint(tempMission, currentLevelMap.finalPointPrefab, true);
        finalPoint.transform.parent = transform;
        // Removing each chosen point keeps any two objects from sharing a location.
        availableMissionList.Remove(tempMission);

        for (int i = 0; i < missionCount; i++)
        {
            tempMission = availableMissionList[Random.Range(0, availableMissionList.Count * 100) % availableMissionList.Count];
            GameObject go = CreateMissionPoint(tempMission, currentLevelMap.motorGetOnAreaPrefab, false);
            // Both lists grow together, so entry i of each belongs to the same mission.
            motorGetOnAreaList.Add(go.GetComponentInChildren<ParkingGetOnArea>());
            go.transform.parent = transform;
            go.name = "GetOnMission" + (i + 1);
            availableMissionList.Remove(tempMission);
            tempMission = availableMissionList[Random.Range(0, availableMissionList.Count * 100) % availableMissionList.Count];
            go = CreateMissionPoint(tempMission, currentLevelMap.motorGetOffAreaPrefab, false);
            motorGetOffAreaList.Add(go.GetComponentInChildren<ParkingGetOffArea>());
            go.transform.parent = transform;
            go.name = "GetOffMission" + (i + 1);
            availableMissionList.Remove(tempMission);
        }
    }

    [ContextMenu("CreateCarStart")]
    void CreateCarStart()
    {
        // A null origin and a distance of float.MaxValue let the start be picked from the whole
        // map.
        allMissionList = currentLevelMap.GetAvailableMotorMissionPointList(currentLevelMap.motorMissionPointList, null, float.MaxValue, 0f);
        availableMissionList = new List<MotorMissionPoint>();
        availableMissionList.AddRange(allMissionList);
        MotorMissionPoint tempMission = availableMissionList[Random.Range(0, availableMissionList.Count * 100) % availableMissionList.Count];

        // The car start and final point use the park-area position derived by the map, while
        // mission areas use the raw point position.
        startPoint = CreateMissionPoint(tempMission, currentLevelMap.carStartPointPrefab, true);
        startPoint.transform.parent = transform;
    }

    [ContextMenu("ClearLevel")]
    void ClearLevel()
    {
        if (startPoint != null)
        {
            startPoint.DestroyObject();
        }
        ClearMissionPointsAndFinalPoint();
    }

    void ClearMissionPointsAndFinalPoint()
    {
        if (finalPoint != null)
        {
            finalPoint.DestroyObject();
        }
        for (int i = 0; i < motorGetOffAreaList.Count; i++)
        {
            if (motorGetOffAreaList[i] != null)
            {
                // Destroys the object one level above the area component, which is the root that
                // CreateMissionPoint instantiated.
                motorGetOffAreaList[i].transform.parent.gameObject.DestroyObject();
            }
        }
        ExtensityMethod.ClearNullItem(ref motorGetOffAreaList);
        for (int i = 0; i < motorGetOnAreaList.Count; i++)
        {
            if (motorGetOnAreaList[i] != null)
            {
                motorGetOnAreaList[i].transform.parent.gameObject.DestroyObject();
            }
        }
        ExtensityMethod.ClearNullItem(ref motorGetOnAreaList);

    }

    public GameObject CreateMissionPoint(MotorMissionPoint targetPoint, GameObject targetPrefab, bool useParkAreaPosition)
    {
        GameObject go = null;
        if (go == null)
        {
            go = Instantiate(targetPrefab);
        }
        go.transform.rotation = targetPoint.transform.rotation;
        if (useParkAreaPosition)
        {
            go.transform.position = currentLevelMap.MissionPointPositionToParkAreaPosition(targetPoint);
        }
        else
        {
            go.transform.position = targetPoint.transform.position;
        }
        return go;
    }

    public void MotorBikeEndGetOff()
    {
        HideAllGetOffArea();
        for (int i = 0; i < motorGetOnAreaList.Count; i++)
        {
            // Pick-up areas whose component is disabled stay hidden.
            if (motorGetOnAreaList[i].enabled)
            {
                motorGetOnAreaList[i].transform.parent.gameObject.SetActive(true);
            }

        }
    }

    public void MotorBikeEndGetOn(ParkingGetOnArea getOnArea)
    {
        HideAllGetOnArea();
        for (int i = 0; i < motorGetOffAreaList.Count; i++)
        {
            // Both lists are indexed with the same i, so motorGetOnAreaList must be at least as
            // long as motorGetOffAreaList.
            if (motorGetOnAreaList[i] == getOnArea)
            {
                motorGetOffAreaList[i].transform.parent.gameObject.SetActive(true);
            }
            else
            {
                // Hides every other drop-off area, so only the one paired with the reached pick-up
                // stays visible.
                if (motorGetOffAreaList[i].enabled || motorGetOffAreaList[i].transform.parent.gameObject.activeSelf)
                {
                    motorGetOffAreaList[i].transform.parent.gameObject.SetActive(false);
                }

            }

        }

    }

    public void HideAllGetOnArea()
    {
        for (int i = 0; i < motorGetOnAreaList.Count; i++)
        {
            // Only roots that are currently active get deactivated.
            if (motorGetOnAreaList[i].transform.parent.gameObject.activeSelf)
            {
                motorGetOnAreaList[i].transform.parent.gameObject.SetActive(false);
            }
        }
    }


    public void HideAllGetOffArea()
    {
        for (int i = 0; i < motorGetOffAreaList.Count; i++)
        {
            if (motorGetOffAreaList[i].transform.parent.gameObject.activeSelf)
            {
                motorGetOffAreaList[i].transform.parent.gameObject.SetActive(false);
            }
        }
    }
}
