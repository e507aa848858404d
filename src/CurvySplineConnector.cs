/*
 * Joins splines end to start. For each source spline it looks for another source spline whose
 * first visible control point lies within connectMaxOffset of its own last visible control point.
 * When one is found, that spline's control point positions are appended to the first spline and
 * its GameObject is destroyed. The same index is then checked again, so a whole chain of touching
 * splines can be merged into its first spline.
 */
using UnityEngine;
using System.Collections.Generic;
using FluffyUnderware.Curvy;

public class CurvySplineConnector : MonoBehaviour {

    public float connectMaxOffset = 0.5f;
    public bool ignoreHeighOffset = true;
    public bool combineTheTwoConnectPointToOnePoint = true;

    public List<CurvySpline> sourceSplineList = new List<CurvySpline>();
    public List<CurvySpline> resultSplineList = new List<CurvySpline>();

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void Reset()
    {
        // Appends to whatever the list already holds, so it does not replace earlier entries.
        sourceSplineList.AddRange(gameObject.GetComponentsInChildren<CurvySpline>());
    }

    [ContextMenu("ConnectCurvySplines")]
    public void ConnectCurvySplines()
    {
        for(int i=0;i<sourceSplineList.Count;i++)
        {
            if (sourceSplineList[i] == null)
                continue;
            CurvySpline tmpSpline = SearchConnectableSpline(sourceSplineList[i], sourceSplineList);
            CurvySpline targetSpline = sourceSplineList[i];
            if(tmpSpline != null)
            {
                AddConnectSpline(ref targetSpline, ref tmpSpline, combineTheTwoConnectPointToOnePoint);
                ExtensityMethodLibrary.ExtensityMethod.DestroyObject(tmpSpline.gameObject);
                // Stepping back makes the loop check the same spline again. Its end is now the
                // merged spline's end, so in a chain A→B→C, B is merged into A, and the next pass
                // merges C.
                i--;
            }

        }
        ExtensityMethodLibrary.ExtensityMethod.ClearNullItem(ref sourceSplineList);
    }

    public void AddConnectSpline(ref CurvySpline target,ref CurvySpline additionConnectSpline, bool ignoreFirstPoint)
    {
        if (additionConnectSpline == null)
            return;

        List<Vector3> tmpSplinePoint = new List<Vector3>();

        for (int i = 0; i < additionConnectSpline.ControlPointCount; i++)
        {
            // With ignoreFirstPoint set, the appended spline's first point is dropped because it
            // sits at the join. A 4-point spline therefore adds 3 points.
            if (ignoreFirstPoint && i == 0)
                continue;
            tmpSplinePoint.Add(additionConnectSpline.ControlPoints[i].Position);
        }

        target.Add(tmpSplinePoint.ToArray());
    }

    public CurvySpline SearchConnectableSpline(CurvySpline target, List<CurvySpline> searchList)
    {
        CurvySpline tmpSpline = null;

        // The spline is refreshed first so that LastVisibleControlPoint and
        // FirstVisibleControlPoint reflect its current control points.
        target.RefreshImmediately(true, true, false);

        Vector3 tmpVector3 = Vector3.zero;
        Transform targetTransform = target.LastVisibleControlPoint.Transform;

        for (int i=0;i<searchList.Count;i++)
        {
            if (searchList[i] == null || searchList[i] == target)
                continue;
            searchList[i].RefreshImmediately(true, true, false);

            tmpVector3 = targetTransform.position - searchList[i].FirstVisibleControlPoint.Transform.position;

            if (ignoreHeighOffset)
            {
                // Only horizontal distance counts here. An end at (0,5,0) and a start at
                // (0.3,0,0.2) are 0.36 apart, which is under the default 0.5, so they connect.
                tmpVector3.y = 0;
            }

            if (tmpVector3.magnitude < connectMaxOffset)
            {
                tmpSpline = searchList[i];
                Debug.Log("Connect : " + target.name + " --> " + searchList[i].name);
                // The first spline in list order that is within range wins, even if a later one is
                // closer.
                break;
            }
        }

        return tmpSpline;
    }
}
