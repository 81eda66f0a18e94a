/*
 * Serializable three-value choice, 0 to 2: World, Self and Local.
 */
using System;

[Serializable]
  public enum TransformAdjustSpace
  {
    World,
    Self,
    Local
  }
