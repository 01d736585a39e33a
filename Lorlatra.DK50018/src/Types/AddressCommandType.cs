/*
 * Three command colours with values Red 0, Green 1 and Gray 2.
 */
namespace Lorlatra.DK50018.Types
{
    public enum AddressCommandType
    {
        Red = 0,
        Green,
        Gray
    }
}
