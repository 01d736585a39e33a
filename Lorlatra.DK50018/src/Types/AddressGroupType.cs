/*
 * Four groups numbered 0 to 3, with Custom set apart at 255.
 */
namespace Lorlatra.DK50018.Types
{
    public enum AddressGroupType
    {
        Group1 = 0,
        Group2,
        Group3,
        Group4,
        Custom = 255
    }
}
