namespace FluffyUnderware.Curvy
{
  /// <summary>
  /// None is 0; the other modes differ in how far the spiral spans.
  /// </summary>
  public enum CurvyOrientationSwirl
  {
    None,
    /// <summary>
    /// Spiral over whole Segment
    /// </summary>
    Segment,
    /// <summary>
    /// Spiral over whole Group between 2 static orientations
    /// </summary>
    AnchorGroup,
    /// <summary>
    /// Absolue Spiral over whole Group without any static orientations
    /// </summary>
    AnchorGroupAbs,
  }
}
