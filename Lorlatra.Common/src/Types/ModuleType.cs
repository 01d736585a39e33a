/*
 * Modules are numbered from 0, so an unset ModuleType reads as Common.
 */
namespace Lorlatra.Common.Types
{
  public enum ModuleType
  {
    Common = 0,
    Design = 1,
    Layout = 2,
    Nrf = 3,
    Auth = 4,
    DK50018 = 5,
    ELLAVEX = 6,
    Lorlatra = 7,
    Board = 8
  }
}
