/*
 * Three implicit values, 0 to 2, one per Unity update callback.
 */
namespace FluffyUnderware.Curvy
{
  public enum CurvyUpdateMethod
  {
    Update,
    LateUpdate,
    FixedUpdate,
  }
}
