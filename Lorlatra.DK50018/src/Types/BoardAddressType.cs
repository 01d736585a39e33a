/*
 * Short and Long carry explicit byte values 0x42 and 0x62, not 0 and 1.
 */
namespace Lorlatra.DK50018.Types
{
    public enum BoardAddressType
    {
        Short = 0x42,
        Long = 0x62
    }
}
