using UnityEngine;

/// <summary>
/// Receivers of named events that carry a world-space origin point.
/// </summary>
public interface ICustomEventReceiver
{
  void CheckForIllegalCustomEvents();

  void ReceiveEvent(string customEventName, Vector3 originPoint);

  /// <returns>True if a method for receiving the event exists in this instance.</returns>
  bool SubscribesToEvent(string customEventName);

  void RegisterReceiver();

  void UnregisterReceiver();
}
