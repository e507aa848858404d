/*
 * Holds a list of parking spot transforms and picks one at random as the current target.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParkingAreaMaker : MonoBehaviour {

    public int currentTargetIndex;
    public List<Transform> parkingAreaPositions = new List<Transform>();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public int RandomParkingAreaPositions()
    {
        // Returns -1 when the list is empty.
        currentTargetIndex = -1;

        if ( parkingAreaPositions.Count > 0)
        {
            // Random.Range with ints excludes the upper bound. Example: 3 spots give 0..299, and %
            // 3 gives 0..2.
            currentTargetIndex = (Random.Range(0, parkingAreaPositions.Count * 100) % parkingAreaPositions.Count);
        }
        return currentTargetIndex;
    }

    public Transform GetParkingAreaPosition(bool needRandomIndex = false)
    {
        if (needRandomIndex)
        {
            RandomParkingAreaPositions();
        }

        // An index of -1 or one past a shrunk list returns null instead of throwing.
        if(currentTargetIndex >= 0 && currentTargetIndex < parkingAreaPositions.Count)
        {
            return parkingAreaPositions[currentTargetIndex];
        }
        return null;
    }

    [ContextMenu("GetParkingAreaList")]
    public void GetParkingAreaList()
    {
        // Only direct children of a child named ParkingAreas are gathered, and the list is rebuilt
        // only when that child exists.
        Transform parkingAreaParent = transform.Find("ParkingAreas");
        if( parkingAreaParent != null)
        {
            parkingAreaPositions.Clear();

            for (int i = 0; i < parkingAreaParent.childCount; i++)
            {
                parkingAreaPositions.Add(parkingAreaParent.GetChild(i));
            }
        }

        // Deactivates every listed spot, including a list left over when ParkingAreas is missing.
        for (int i = 0;i < parkingAreaPositions.Count; i++)
        {
            parkingAreaPositions[i].gameObject.SetActive(false);
        }
    }
}
