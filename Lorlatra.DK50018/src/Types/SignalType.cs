/*
 * Signal kinds are numbered 0 to 5 in order, with NoSignal as 0, while Custom is fixed at 255.
 */
namespace Lorlatra.DK50018.Types;
public enum SignalType
{
    NoSignal,
    NsTripleColor,
    DbMainSignal,
    DbFrontAndMainSignal,
    DbDistantSignal,
    NmbsSignal,
    Custom = 0xFF,
}
