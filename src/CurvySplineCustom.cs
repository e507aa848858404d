/*
 * Finds the control point of the attached spline that lies nearest to paintedPosition. It keeps
 * the winning point, its distance, its transform and the last difference vector in public fields.
 */
using UnityEngine;
using FluffyUnderware.Curvy;

[DisallowMultipleComponent]
public class CurvySplineCustom : MonoBehaviour {

    public CurvySpline targetCurvySpline;
    public CurvySplineSegment nearstPoint;
    public float minDistance;
    public Vector3 distanceVector3;
    public Transform temptransform;

    public Vector3 paintedPosition = new Vector3(-10000000f, 0f, 0f);

    public void Reset()
    {
        targetCurvySpline = gameObject.GetComponent<CurvySpline>();
    }

    public void CheckNearestPoint()
    {
        // Starting at float.MaxValue lets the first point always win. If the spline has no control
        // points, nearstPoint stays null.
        minDistance = float.MaxValue;
        nearstPoint = null;
        for (int i = 0; i < targetCurvySpline.ControlPoints.Count; i++)
        {
            distanceVector3 = targetCurvySpline.ControlPoints[i].Position - paintedPosition;

            // The comparison is strict, so on a tie the earlier control point is kept.
            if (distanceVector3.magnitude < minDistance)
            {
                minDistance = distanceVector3.magnitude;
                nearstPoint = targetCurvySpline.ControlPoints[i];
                temptransform = nearstPoint.transform;
            }
        }
    }
}
