/*
 * Three implicit values, 0 to 2, one per pair of axes.
 */
namespace FluffyUnderware.Curvy
{
  public enum CurvyPlane
  {
    XY,
    XZ,
    YZ,
  }
}
