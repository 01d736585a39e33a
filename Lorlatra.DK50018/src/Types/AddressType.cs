/*
 * Sixteen addresses with zero-based values, so Address1 is 0 and Address16 is 15.
 */
namespace Lorlatra.DK50018.Types
{
    public enum AddressType
    {
        Address1 = 0,
        Address2,
        Address3,
        Address4,
        Address5,
        Address6,
        Address7,
        Address8,
        Address9,
        Address10,
        Address11,
        Address12,
        Address13,
        Address14,
        Address15,
        Address16
    }
}
