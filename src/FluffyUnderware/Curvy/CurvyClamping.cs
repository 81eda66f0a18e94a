/*
 * Three implicit values, 0 to 2: Clamp, Loop and PingPong.
 */
namespace FluffyUnderware.Curvy
{
  public enum CurvyClamping
  {
    Clamp,
    Loop,
    PingPong,
  }
}
