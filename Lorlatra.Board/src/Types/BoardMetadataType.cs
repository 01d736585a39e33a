/*
 * Kinds of board metadata, with fixed values 0 and 1.
 */
namespace Lorlatra.Board.Types
{
    public enum BoardMetadataType
    {
        FlashCounter    = 0,
        FirmwareVersion = 1,
    }
}
