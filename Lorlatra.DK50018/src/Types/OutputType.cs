/*
 * Lists sixteen outputs starting at 0, so each member's value is its number minus one.
 */
namespace Lorlatra.DK50018.Types;
public enum OutputType
{
    Output1,
    Output2,
    Output3,
    Output4,
    Output5,
    Output6,
    Output7,
    Output8,
    Output9,
    Output10,
    Output11,
    Output12,
    Output13,
    Output14,
    Output15,
    Output16,
}
