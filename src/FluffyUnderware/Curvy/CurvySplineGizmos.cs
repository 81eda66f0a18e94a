/*
 * Bit flags for the spline gizmo options; All (65535) sets the low sixteen bits, which covers
 * every named flag.
 */
using System;
using UnityEngine;

namespace FluffyUnderware.Curvy
{
  [Flags]
  public enum CurvySplineGizmos
  {
    None = 0,

    Curve = 1 << 1,
    Approximation = 1 << 2,
    Tangents = 1 << 3,
    Orientation = 1 << 4,
    Labels = 1 << 5,
    [Obsolete("Use Metadata instead")] UserValues = 1 << 6,
    /// <summary>
    /// Shares bit 6 with UserValues, so the two names test as equal.
    /// </summary>
    Metadata = 1 << 6,
    Bounds = 1 << 7,

    All = 65535
  }
}
