/// <summary>
/// Marked obsolete; offers two choices, ControlPoint and MinAxis.
/// </summary>
[System.Obsolete]
public enum CurvyInitialUpDefinition
{
  ControlPoint,
  MinAxis
}
