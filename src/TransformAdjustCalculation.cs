using System;

/// <summary>
/// Serializable, so reordering members changes the meaning of saved values.
/// </summary>
[Serializable]
  public enum TransformAdjustCalculation
  {
    //The transform property will become modified by executing an addition operation, newTransformProperty = transformProperty + value
    Addition,
    multiply,
    
  }
