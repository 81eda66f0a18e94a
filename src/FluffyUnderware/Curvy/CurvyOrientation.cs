/*
 * Three implicit values, 0 to 2: None, Dynamic and Static.
 */
namespace FluffyUnderware.Curvy
{
  public enum CurvyOrientation
  {
    None,
    Dynamic,
    Static,
  }
}
