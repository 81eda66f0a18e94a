/// <summary>
/// Four implicit values, 0 to 3: None, Front, Back and Both.
/// </summary>
public enum NormalDirection
  {
    None,
    Front,
    Back,
    Both
  }
