using UnityEngine;

/// <summary>
/// Chooses which Unity callback does the position update.
/// </summary>
public enum SmoothFollowUpdateType
  {
    
    //The position will be updated during the time of Update
    Update,
    //The position will be updated during the time of LateUpdate
    LateUpdate,
    //The position will be updated during the time of FixedUpdate
    FixedUpdate,
    
  }
