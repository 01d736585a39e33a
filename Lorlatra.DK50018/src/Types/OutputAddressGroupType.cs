/*
 * Names two output address groups; GroupA is 0 and GroupB is 1.
 */
namespace Lorlatra.DK50018.Types;
public enum OutputAddressGroupType
{
    GroupA,
    GroupB
}
