/*
 * Lists three preset item group kinds, implicitly numbered 0 to 2 in declaration order.
 */
namespace Lorlatra.DK50018.Types;
public enum PresetItemGroupType
{
    Switch,
    TL_Group,
    Signal
}
