/*
 * Packs a hardware version into one byte: the high nibble holds Major and the low nibble holds
 * MinorAndPatch, so each part ranges from 0 to 15.
 */
namespace Lorlatra.Layout.Board
{
    public class HardwareVersion
    {
        private const byte UPPER_MASK = 0xF0;
        private const byte LOWER_MASK = 0x0F;

        private const int OFFSET = 4; // 4 bits for 4 binary    

        public byte Major { get; set; }
        public byte MinorAndPatch { get; set; }

        /// <summary>
        /// Example: 0x23 gives Major 2 and MinorAndPatch 3, shown by ToString as "2.3".
        /// </summary>
        public static implicit operator HardwareVersion(byte value)
        {
            return new HardwareVersion()
            {
                Major = (byte)((value >> OFFSET) & LOWER_MASK),
                MinorAndPatch = (byte)(value & LOWER_MASK),
            };
        }
        /// <summary>
        /// The masks cut values above 15, so a Major of 0x12 is written as 2 in the high nibble.
        /// </summary>
        public static explicit operator byte(HardwareVersion version)
        {
            return (byte)(0x00
                + (byte)((version.Major << OFFSET) & UPPER_MASK)
                + (byte)(version.MinorAndPatch & LOWER_MASK));
        }

        public override string ToString()
        {
            return string.Format("{0}.{1}", Major, MinorAndPatch);
        }
    }
}
