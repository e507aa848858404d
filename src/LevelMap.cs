/*
 * Holds the scene's mission points and filters them by distance. Awake stores the latest instance
 * in a static field returned by GetInstance. The list is filled from editor menus, either with
 * every MotorMissionPoint under this object or by a recursive walk from root that keeps only
 * points whose parent name contains parentKeyStr; GetAvailableMotorMissionPointList then picks
 * those inside a horizontal distance band.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelMap : MonoBehaviour {

	public GameObject carStartPointPrefab;
	public GameObject finalPointPrefab;
	public MotorMissionPoint motorMissionPointPrefab;
	public GameObject motorGetOnAreaPrefab;
	public GameObject motorGetOffAreaPrefab;

	public List<MotorMissionPoint> motorMissionPointList = new List<MotorMissionPoint>();
	public Transform root;
	public string parentKeyStr;
	private static LevelMap _Instance = null;
	public static LevelMap GetInstance ()
	{
		return _Instance;
	}
	void Awake()
	{
		_Instance = this;
	}
	void Start() {
		
	}


	[ContextMenu("GetPointList")]
	public void GetPointList ()
	{
		motorMissionPointList.Clear ();
		motorMissionPointList.AddRange (gameObject.GetComponentsInChildren<MotorMissionPoint> ());
	}

	public List<MotorMissionPoint> GetAvailableMotorMissionPointList (List<MotorMissionPoint> targetList, Transform targetTransform = null, float maxDistance = float.MaxValue, float minDistance = 0)
	{
		// A null or empty input returns null rather than an empty list, so callers must check for
		// null.
		if (targetList == null || targetList.Count < 1) {
			return null;
		}
		Vector3 v = Vector3.zero;
		List<MotorMissionPoint> resultList = new List<MotorMissionPoint> ();
		for (int i = 0; i < targetList.Count; i++) {
			if (targetTransform != null) {
				v = targetList [i].transform.position - targetTransform.position;
				v.y = 0;
			}

			// Without a target transform every point is kept; otherwise both bounds are exclusive,
			// so with minDistance 0 a point exactly at the target is left out.
			if (targetTransform == null || (targetTransform != null && v.magnitude < maxDistance && v.magnitude > minDistance)) {
				resultList.Add (targetList [i]);
			}
		}

		return resultList;
	}

	[ContextMenu("SearchChildrenTrashPointList")]
	public void SearchChildrenTrashPointList ()
	{
		if (root == null) {
			return;
		}
		motorMissionPointList.Clear ();
		SearchChildrenTrashPointList (root, ref motorMissionPointList);
	}

	public void SearchChildrenTrashPointList (Transform target, ref List<MotorMissionPoint> resultList)
	{
		Transform currentChild;
		MotorMissionPoint currentTrashPoint;
		for (int i = 0; i < target.childCount; i++) {
			currentChild = target.GetChild (i);

			currentTrashPoint = currentChild.gameObject.GetComponent<MotorMissionPoint> ();
			if (currentTrashPoint != null) {
				// The test is on the parent's name, not the point's own; an empty parentKeyStr
				// matches every name.
				if (target.name.Contains(parentKeyStr)) {
					resultList.Add (currentTrashPoint);
				}
			} else {
				// The walk descends only into children that carry no MotorMissionPoint, so points
				// nested under another point are not collected.
				SearchChildrenTrashPointList (currentChild, ref resultList);
			}
		}
	}

	public Vector3 MissionPointPositionToParkAreaPosition (MotorMissionPoint targetMissionPoint)
	{
		// Shifts the point sideways along its right axis by the local x of its first child, which
		// must exist.
		return targetMissionPoint.transform.position + targetMissionPoint.transform.right * targetMissionPoint.transform.GetChild (0).localPosition.x;
	}
}
