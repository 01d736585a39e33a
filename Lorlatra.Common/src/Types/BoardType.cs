/*
 * Board kinds are numbered from 1, so the default 0 names none.
 */
namespace Lorlatra.Common.Types
{
  public enum BoardType
  {
    DK50018 = 1,

    DR50215 = 2,

    DK50024 = 3,

    ELLAVEXLN = 4,

    ELLAVEXRB = 5,

    PrototypeDr = 6
  }
}
