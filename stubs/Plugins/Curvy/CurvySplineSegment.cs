// Stand-in for the Curvy spline plug-in's control point: a child of its CurvySpline.
using System.Collections.Generic;
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    public class CurvySplineSegment : MonoBehaviour
    {
        List<CurvySplineSegment> Siblings
        {
            get { return transform.parent.GetComponent<CurvySpline>().ControlPoints; }
        }

        /// <summary>
        /// Where this control point lies on its spline, 0 at the first point and 1 at the last, by length.
        /// </summary>
        public float TF
        {
            get { return transform.parent.GetComponent<CurvySpline>().ControlPointTF(this); }
        }

        public bool IsLastControlPoint
        {
            get { return Siblings.IndexOf(this) == Siblings.Count - 1; }
        }

        /// <summary>
        /// The following control point, or null after the last.
        /// </summary>
        public CurvySplineSegment NextControlPoint
        {
            get
            {
                int index = Siblings.IndexOf(this);
                return index + 1 < Siblings.Count ? Siblings[index + 1] : null;
            }
        }
    }
}
