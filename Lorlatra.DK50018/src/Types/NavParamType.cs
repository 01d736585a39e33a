/*
 * Lists navigation parameter kinds, implicitly numbered 0 to 3 in declaration order.
 */
namespace Lorlatra.DK50018.Types;
    public enum NavParamType
    {
        StartAddress,
        LocalAddress,
        AddressGroup,
        OutputGroup,
    }
