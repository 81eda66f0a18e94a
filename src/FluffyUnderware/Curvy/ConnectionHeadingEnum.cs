/*
 * Minus, Sharp and Plus are -1, 0 and 1; Auto sits apart at 2.
 */
namespace FluffyUnderware.Curvy
{
  public enum ConnectionHeadingEnum
  {
    Minus = -1,
    Sharp = 0,
    Plus = 1,
    Auto = 2,
  }
}
