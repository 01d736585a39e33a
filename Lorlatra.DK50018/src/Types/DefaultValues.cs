/*
 * Holds default settings as enum constants, read by casting to an integer.
 */
namespace Lorlatra.DK50018.Types;
public enum DefaultValues
{
    DecoderAddress = 0x0FD7,
    DCCProtocolType = 0x1,
}
