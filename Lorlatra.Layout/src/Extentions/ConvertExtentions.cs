/*
 * Converts ints and ushorts to bytes and back, always in little-endian order. On big-endian hosts
 * the bytes are reversed so the order is the same on every platform. For example,
 * 0x01020304.ToBytes() gives 04 03 02 01, and ToInt on those bytes gives 0x01020304 back.
 */
using System;

namespace Lorlatra.Layout.Extentions
{
    public static class ConvertExtentions
    {
        public static byte[] ToBytes(this int value)
        {
            var bytes = BitConverter.GetBytes(value);
            if (!BitConverter.IsLittleEndian) Array.Reverse(bytes);

            return bytes;
        }
        public static byte[] ToBytes(this ushort value)
        {
            var bytes = BitConverter.GetBytes(value);
            if (!BitConverter.IsLittleEndian) Array.Reverse(bytes);

            return bytes;
        }
        public static int ToInt(this byte[] data, int offset = 0)
        {
            byte[] target = new byte[4];

            // Needs at least 4 bytes from offset; fewer makes Array.Copy throw ArgumentException.
            Array.Copy(data, offset, target, 0, 4);

            if (!BitConverter.IsLittleEndian) Array.Reverse(target);


            return BitConverter.ToInt32(target, 0);
        }

        public static uint ToUInt(this byte[] data, int offset = 0)
        {
            byte[] target = new byte[4];

            Array.Copy(data, offset, target, 0, 4);

            if (!BitConverter.IsLittleEndian) Array.Reverse(target);


            return BitConverter.ToUInt32(target, 0);
        }

        /// <summary>
        /// For 0x1234, High gives 0x12 and Low gives 0x34.
        /// </summary>
        public static byte High(this short value)
        {
            return (byte)(value >> 8);
        }
        public static byte Low(this short value)
        {
            return (byte)value;
        }
    }
}
