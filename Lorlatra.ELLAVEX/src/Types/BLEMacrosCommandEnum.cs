/*
 * Numbers the macro commands sent over Bluetooth, each with an explicit fixed value.
 */
namespace Lorlatra.ELLAVEX.Types
{
    public enum BLEMacrosCommandEnum
    {
        MacrosBlePacketEnd = 0,
        MacrosBleError = 1,
        MacrosBleRead = 2,
        MacrosBleAdd = 3,
        MacrosBleRemove = 4,
        MacrosBleSize = 5,
        MacrosBleRun = 6
    }
}
