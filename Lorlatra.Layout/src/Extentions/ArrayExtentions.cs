/*
 * Byte array helpers that copy a slice of an array or fit an array to a fixed length.
 */
using System;

namespace Lorlatra.Layout.Extentions
{
    public static class ArrayExtentions
    {
        public static byte[] Sub(this byte[] array, int offset, int length)
        {
            var result = new byte[length];
            Array.Copy(array, offset, result, 0, length);
            return result;
        }

        public static byte[] Size(this byte[] array, int size)
        {
            var result = new byte[size];

            var length = Math.Min(size, array.Length);
            // Right-aligns the copy after leading zeros, so [1,2] at size 4 gives [0,0,1,2];
            // longer input keeps only its first bytes.
            Array.Copy(array, 0, result, size - length, length);
            return result;
        }
    }
}
