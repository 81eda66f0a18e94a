using System;

  /// <summary>
  /// Picks which transform channel the move calculation changes.
  /// </summary>
  [Serializable]
  public enum TransformProperties
  {
    //The position will becomes modified by the move calculation
    Position,
    //The rotation will becomes modified by the move calculation
    Rotaition,
    //The scale will becomes modified by the move calculation
    Scale,
    
  }
