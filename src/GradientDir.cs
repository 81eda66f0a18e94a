/// <summary>
/// Four directions with values 0 to 3: vertical, horizontal and two diagonals.
/// </summary>
public enum GradientDir
  {
    Vertical,
    Horizontal,
    DiagonalLeftToRight,
    DiagonalRightToLeft
  }
