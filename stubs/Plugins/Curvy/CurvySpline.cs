// Stand-in for the Curvy spline plug-in: a spline through its child control points, linear or Catmull-Rom, with TF 0..1 by length.
using System.Collections.Generic;
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    /// <summary>
    /// The control points are the children holding a CurvySplineSegment, in child order. Positions and
    /// tangents are in the spline's local space; ToWorldPosition turns a point into world space.
    /// Linear joins the points with straight lines; any other interpolation uses Catmull-Rom.
    /// </summary>
    public class CurvySpline : MonoBehaviour
    {
        const int CurveSteps = 10;

        public CurvyInterpolation Interpolation;

        List<CurvySplineSegment> controlPoints;
        // Length along the spline at each sample; sample k lies at parameter k / steps.
        readonly List<float> sampleDistances = new List<float>();
        float length;

        public List<CurvySplineSegment> ControlPoints
        {
            get
            {
                if (controlPoints == null)
                {
                    Refresh();
                }
                return controlPoints;
            }
        }

        public float Length
        {
            get
            {
                if (controlPoints == null)
                {
                    Refresh();
                }
                return length;
            }
        }

        int Steps
        {
            get { return Interpolation == CurvyInterpolation.Linear ? 1 : CurveSteps; }
        }

        /// <summary>
        /// Gathers the control points again and measures the spline.
        /// </summary>
        public void Refresh()
        {
            controlPoints = new List<CurvySplineSegment>();
            for (int i = 0; i < transform.childCount; i++)
            {
                CurvySplineSegment point = transform.GetChild(i).GetComponent<CurvySplineSegment>();
                if (point != null)
                {
                    controlPoints.Add(point);
                }
            }

            sampleDistances.Clear();
            length = 0f;
            sampleDistances.Add(0f);
            int samples = Mathf.Max(controlPoints.Count - 1, 0) * Steps;
            Vector3 previous = PointAt(0f);
            for (int k = 1; k <= samples; k++)
            {
                Vector3 current = PointAt((float)k / Steps);
                length += Vector3.Distance(previous, current);
                sampleDistances.Add(length);
                previous = current;
            }
        }

        internal float ControlPointTF(CurvySplineSegment point)
        {
            int index = ControlPoints.IndexOf(point);
            return length > 0f && index >= 0 ? sampleDistances[index * Steps] / length : 0f;
        }

        public float DistanceToTF(float distance)
        {
            return Mathf.Clamp01(distance / Length);
        }

        public Vector3 GetExtrusionPoint(float tf)
        {
            return PointAt(TFToParameter(tf));
        }

        public Vector3 GetTangent(float tf)
        {
            return TangentAt(TFToParameter(tf)).normalized;
        }

        public Vector3 ToWorldPosition(Vector3 localPosition)
        {
            return transform.TransformPoint(localPosition);
        }

        // Parameter u runs from 0 at the first control point to Count - 1 at the last.
        float TFToParameter(float tf)
        {
            float distance = Mathf.Clamp01(tf) * Length;
            for (int k = 1; k < sampleDistances.Count; k++)
            {
                if (distance <= sampleDistances[k])
                {
                    float span = sampleDistances[k] - sampleDistances[k - 1];
                    float f = span > 0f ? (distance - sampleDistances[k - 1]) / span : 0f;
                    return (k - 1 + f) / Steps;
                }
            }
            return (float)(sampleDistances.Count - 1) / Steps;
        }

        Vector3 LocalPoint(int index)
        {
            index = Mathf.Clamp(index, 0, controlPoints.Count - 1);
            return transform.InverseTransformPoint(controlPoints[index].transform.position);
        }

        Vector3 PointAt(float u)
        {
            if (controlPoints.Count < 2)
            {
                return controlPoints.Count == 1 ? LocalPoint(0) : Vector3.zero;
            }
            int i = Mathf.Min((int)u, controlPoints.Count - 2);
            float t = u - i;
            Vector3 p0 = LocalPoint(i - 1), p1 = LocalPoint(i), p2 = LocalPoint(i + 1), p3 = LocalPoint(i + 2);
            if (Interpolation == CurvyInterpolation.Linear)
            {
                return Vector3.Lerp(p1, p2, t);
            }
            return 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (t * t)
                + (3f * p1 - p0 - 3f * p2 + p3) * (t * t * t));
        }

        Vector3 TangentAt(float u)
        {
            if (controlPoints.Count < 2)
            {
                return Vector3.forward;
            }
            int i = Mathf.Min((int)u, controlPoints.Count - 2);
            float t = u - i;
            Vector3 p0 = LocalPoint(i - 1), p1 = LocalPoint(i), p2 = LocalPoint(i + 1), p3 = LocalPoint(i + 2);
            if (Interpolation == CurvyInterpolation.Linear)
            {
                return p2 - p1;
            }
            return 0.5f * ((p2 - p0) + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (2f * t)
                + (3f * p1 - p0 - 3f * p2 + p3) * (3f * t * t));
        }
    }
}
