/*
 * Each group value is a distinct single bit, and Custom sets all eight low bits.
 */
namespace Lorlatra.DK50018.Types;
public enum OutputSignalType
{
    Group1 = 0x1,
    Group2 = 0x2,
    Group3 = 0x4,
    Group4 = 0x8,
    Custom = 0xFF,
}
