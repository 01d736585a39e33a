/*
 * Builds a BoardInfo from a raw byte packet through an implicit byte[] conversion. The version and
 * address fields are handed to the FirmwareVersion, HardwareVersion and MacAddress conversions,
 * while the lock flag and board type are read directly.
 */
using Lorlatra.Common.Types;
using Lorlatra.Layout.Extentions;
using Lorlatra.Layout.Types;

namespace Lorlatra.Layout.Board
{
    public class BoardInfo
    {
        public BoardType Board { get; set; }
        public HardwareVersion Hardware { get; set; }
        public FirmwareVersion Firmware { get; set; }
        public bool Locked { get; set; }
        public bool HasLock { get; set; }
        public MacAddress Address { get; set; }

        public static implicit operator BoardInfo(byte[] pack)
        {
            BoardInfo bi;
            // A 13-byte packet carries a lock flag at index 2, so every later field sits one index
            // further on. Any other length is read as the layout without that flag, with HasLock
            // and Locked false. Bytes 0 and 1 are not read in either branch.
            if (pack.Length == 13)
            {
                bi = new BoardInfo()
                {
                    HasLock = true,
                    Locked = pack[2] == 0 ? false : true,
                    Board = (BoardType)pack[3],
                    Hardware = (HardwareVersion)pack[4],
                    Firmware = (FirmwareVersion)pack.Sub(5, 2),
                    Address = (MacAddress)pack.Sub(7, 6)
                };
            }
            else
            {
                bi = new BoardInfo()
                {
                    HasLock = false,
                    Locked = false,
                    Board = (BoardType)pack[2],
                    Hardware = (HardwareVersion)pack[3],
                    Firmware = (FirmwareVersion)pack.Sub(4, 2),
                    Address = (MacAddress)pack.Sub(6, 6)
                };
            }
            return bi;
        }
    }
}
