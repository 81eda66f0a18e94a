/*
 * Four implicit values, 0 to 3: None, Mesh, Box and Sphere.
 */
namespace FluffyUnderware.Curvy.Generator
{
  public enum CGColliderEnum
  {
    None,
    Mesh,
    Box,
    Sphere,
  }
}
