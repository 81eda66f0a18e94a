/*
 * None is zero and the other three take separate bit values: 1, 2 and 4.
 */
namespace FluffyUnderware.Curvy
{
  public enum CurvyBezierModeEnum
  {
    None = 0,
    Direction = 1,
    Length = 2,
    Connections = 4,
  }
}
