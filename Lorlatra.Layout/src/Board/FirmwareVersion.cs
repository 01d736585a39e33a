namespace Lorlatra.Layout.Board
{
    /// <summary>
    /// There are three numbers, Major, Minor and Patch
    /// Each takes 4 bits and they are packed into two bytes
    /// The values can range from 0 - 15
    /// The Version should look like 
    ///     Major.Minor.Patch
    /// </summary>
    public class FirmwareVersion
    {
        /// <summary>
        /// Packing into two bytes: byte 0 low nibble holds Major; byte 1 holds Minor in the high
        /// nibble and Patch in the low nibble.
        /// </summary>
        private const byte UPPER_MASK = 0xF0;
        private const byte LOWER_MASK = 0x0F;

        private const int OFFSET = 4; // 4 bits for 4 binary    

        public byte Major { get; set; }
        public byte Minor { get; set; }
        public byte Patch { get; set; }

        public static implicit operator FirmwareVersion(byte[] value)
        {
            // Only the first two bytes are read. Example: {0x01, 0x23} decodes to 1.2.3, and the
            // high nibble of byte 0 is ignored.
            return new FirmwareVersion()
            {
                Major = (byte)(value[0] & LOWER_MASK),
                Minor = (byte)((value[1] >> OFFSET) & LOWER_MASK),
                Patch = (byte)(value[1] & LOWER_MASK)
            };
        }
        /// <summary>
        /// Values above 15 are masked to their low 4 bits, so a Minor of 18 encodes as 2.
        /// </summary>
        public static explicit operator byte[](FirmwareVersion version)
        {
            byte[] buffer = new byte[2] { 0x00, 0x00 };
            buffer[0] += (byte)(version.Major & LOWER_MASK);
            buffer[1] += (byte)((version.Minor << OFFSET) & UPPER_MASK);
            buffer[1] += (byte)(version.Patch & LOWER_MASK);
            return buffer;
        }

        public override string ToString()
        {
            return string.Format("{0}.{1}.{2}", Major, Minor, Patch);
        }
    }
}
