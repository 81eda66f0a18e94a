/*
 * Four implicit values, 0 to 3, one per interpolation choice.
 */
namespace FluffyUnderware.Curvy
{
  public enum CurvyInterpolation
  {
    Linear,
    CatmullRom,
    TCB,
    Bezier,
  }
}
