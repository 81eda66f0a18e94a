/*
 * Two implicit values: Random is 0 and Row is 1.
 */
namespace FluffyUnderware.Curvy
{
  public enum CurvyRepeatingOrderEnum
  {
    Random,
    Row,
  }
}
