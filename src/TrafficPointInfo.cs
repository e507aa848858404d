/*
 * Sits on a spline control point and lists the segments a car may continue onto, drawing
 * half-transparent green lines to them in the editor. GetNextPath returns the spline of a random
 * listed segment, which AICar uses when it reaches a spline's end.
 */
using System.Collections.Generic;
using UnityEngine;
using FluffyUnderware.Curvy;

public class TrafficPointInfo : MonoBehaviour
{
    /// <summary>
    /// 相邻节点
    /// </summary>
    public List<CurvySplineSegment> nextSegments = new List<CurvySplineSegment>();
    private void OnDrawGizmos()
    {
        Gizmos.color = new Color(0, 1, 0, 0.5f);
        for (int i = 0; i < nextSegments.Count; i++)
        {
            if(nextSegments[i]!=null)
            Gizmos.DrawLine(transform.position, nextSegments[i].transform.position);
        }
    }

    internal CurvySpline GetNextPath()
    {
        // Integer Range(0, Count) never returns Count; an empty list makes the indexing throw.
        return nextSegments[UnityEngine.Random.Range(0, nextSegments.Count)].Spline;
    }
}
