using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The stops of a RoadMapCreator road: a new map picks one parking area on each tile that has
/// some (the tile's ParkingAreaMaker) and records it; building the level puts a stop at each
/// recorded place.
/// </summary>
public class LevelParkingAreaMaker : MonoBehaviour
{
    public GameObject passagerPointPrefab;
    public List<Vector3> pointsPosition = new List<Vector3>();
    public List<Vector3> pointsAngle = new List<Vector3>();

    public void CreateWorldPassagerPoint()
    {
        pointsPosition.Clear();
        pointsAngle.Clear();
        foreach (ParkingAreaMaker tile in GetComponentsInChildren<ParkingAreaMaker>())
        {
            Transform area = tile.GetParkingAreaPosition(true);
            if (area != null)
            {
                pointsPosition.Add(area.position);
                pointsAngle.Add(area.eulerAngles);
            }
        }
    }

    public void CreateLevelPassagerPoints()
    {
        for (int i = 0; i < pointsPosition.Count; i++)
        {
            Instantiate(passagerPointPrefab, pointsPosition[i], Quaternion.Euler(pointsAngle[i]));
        }
    }
}
