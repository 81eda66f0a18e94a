/*
 * Two implicit values: Relative is 0 and WorldUnits is 1.
 */
namespace FluffyUnderware.Curvy
{
  public enum CurvyPositionMode
  {
    Relative,
    WorldUnits
  }
}
