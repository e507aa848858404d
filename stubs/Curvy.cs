// Replacement for Curvy splines (FluffyUnderware.Curvy 2.x): a linear spline through its child control points.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FluffyUnderware.DevTools.Attributes
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class LabelAttribute : Attribute
    {
        public string Tooltip { get; set; }
    }
}

namespace FluffyUnderware.Curvy.Utils
{
    public static class CurvyUtility
    {
        public static float DeltaTime
        {
            get { return Time.deltaTime; }
        }

        public static void SetEditorTiming()
        {
        }
    }
}

namespace FluffyUnderware.Curvy
{
    public enum CurvyUpdateMethod { }

    public enum CurvyInterpolation { }

    public enum CurvyClamping { Clamp, Loop }

    public class CurvySpline : MonoBehaviour
    {
        List<CurvySplineSegment> controlPoints;

        void Start()
        {
            RefreshImmediately(true, true, false);
        }

        public List<CurvySplineSegment> ControlPoints
        {
            get
            {
                if (controlPoints == null || controlPoints.Count == 0 || controlPoints[0] == null || controlPoints[0].transform.parent != transform)
                    RefreshImmediately(true, true, false);
                return controlPoints;
            }
        }

        public int ControlPointCount
        {
            get { return ControlPoints.Count; }
        }

        public bool IsInitialized
        {
            get { return ControlPointCount >= 2; }
        }

        public CurvySplineSegment FirstVisibleControlPoint
        {
            get { return ControlPointCount > 0 ? controlPoints[0] : null; }
        }

        public CurvySplineSegment LastVisibleControlPoint
        {
            get { return ControlPointCount > 0 ? controlPoints[controlPoints.Count - 1] : null; }
        }

        public float Length
        {
            get
            {
                float length = 0;
                List<CurvySplineSegment> cps = ControlPoints;
                for (int i = 1; i < cps.Count; i++)
                    length += Vector3.Distance(cps[i - 1].Position, cps[i].Position);
                return length;
            }
        }

        /// <summary>
        /// All three arguments are ignored in this stub, which only rebuilds the list of direct
        /// child control points. In Curvy, the flags choose which cached length and orientation
        /// data to recompute.
        /// </summary>
        public void RefreshImmediately(bool refreshLength, bool refreshOrientation, bool skipIfInitialized)
        {
            controlPoints = new List<CurvySplineSegment>();
            for (int i = 0; i < transform.childCount; i++)
            {
                CurvySplineSegment cp = transform.GetChild(i).GetComponent<CurvySplineSegment>();
                if (cp != null)
                    controlPoints.Add(cp);
            }
        }

        public CurvySplineSegment[] Add(params Vector3[] positions)
        {
            List<CurvySplineSegment> cps = ControlPoints;
            CurvySplineSegment[] added = new CurvySplineSegment[positions.Length];
            for (int i = 0; i < positions.Length; i++)
            {
                GameObject go = new GameObject("CP" + cps.Count.ToString("D4"));
                go.transform.SetParent(transform, false);
                added[i] = go.AddComponent<CurvySplineSegment>();
                added[i].Position = positions[i];
                cps.Add(added[i]);
            }
            return added;
        }

        /// <summary>
        /// In this stub tf is the share of the whole length, so on a 100-unit spline tf 0.5 is 50
        /// units however the segments differ. In Curvy each segment takes an equal tf range, so the
        /// two agree only when the segments are equally long.
        /// </summary>
        public float TFToDistance(float tf)
        {
            return Mathf.Clamp01(tf) * Length;
        }

        public float DistanceToTF(float distance)
        {
            float length = Length;
            return length > 0 ? Mathf.Clamp01(distance / length) : 0;
        }

        public Vector3 Interpolate(float tf)
        {
            int i;
            float f;
            Locate(tf, out i, out f);
            List<CurvySplineSegment> cps = ControlPoints;
            if (cps.Count < 2)
                return cps.Count == 1 ? cps[0].Position : transform.position;
            return Vector3.Lerp(cps[i].Position, cps[i + 1].Position, f);
        }

        public Quaternion GetOrientationFast(float tf)
        {
            int i;
            float f;
            Locate(tf, out i, out f);
            List<CurvySplineSegment> cps = ControlPoints;
            if (cps.Count < 2)
                return transform.rotation;
            return Quaternion.LookRotation(cps[i + 1].Position - cps[i].Position, Vector3.up);
        }

        public Vector3 MoveBy(ref float tf, ref int direction, float fDistance, CurvyClamping clamping)
        {
            tf += direction * fDistance;
            if (clamping == CurvyClamping.Clamp)
                tf = Mathf.Clamp01(tf);
            else if (tf < 0 || tf > 1)
                tf -= (float)Math.Floor(tf);
            return Interpolate(tf);
        }

        public Vector3 MoveFast(ref float tf, ref int direction, float fDistance, CurvyClamping clamping)
        {
            return MoveBy(ref tf, ref direction, fDistance, clamping);
        }

        public Vector3 MoveByLengthFast(ref float tf, ref int direction, float distance, CurvyClamping clamping)
        {
            float length = Length;
            return MoveBy(ref tf, ref direction, length > 0 ? distance / length : 0, clamping);
        }

        // Segment index i (from control point i to i + 1) and the fraction f along it at tf.
        void Locate(float tf, out int i, out float f)
        {
            List<CurvySplineSegment> cps = ControlPoints;
            i = 0;
            f = 0;
            float remaining = Mathf.Clamp01(tf) * Length;
            for (; i < cps.Count - 1; i++)
            {
                float segment = Vector3.Distance(cps[i].Position, cps[i + 1].Position);
                if (remaining <= segment || i == cps.Count - 2)
                {
                    f = segment > 0 ? Mathf.Clamp01(remaining / segment) : 0;
                    return;
                }
                remaining -= segment;
            }
            i = 0;
        }
    }

    public class CurvySplineSegment : MonoBehaviour
    {
        public Vector3 Position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public CurvySpline Spline
        {
            get { return transform.parent != null ? transform.parent.GetComponent<CurvySpline>() : null; }
        }

        public Transform Transform
        {
            get { return transform; }
        }
    }
}
