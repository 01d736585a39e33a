/*
 * GetInt reads an empty array as 0, a one-byte array as that byte, and a longer one as a UInt16
 * from its first two bytes; ToArray wraps one byte in an array.
 */
using System;
namespace Lorlatra.ELLAVEX.Extentions
{
    

    public static class ByteArrToIntConverterExtention
    {
        public static UInt16 GetInt(this byte[] arr)
        {
            if (arr.Length==0)
            {
                return 0;
            }
            else if (arr.Length == 1)
            {
                return arr[0];
            }
            else 
            {
                return BitConverter.ToUInt16(arr, 0);
            }
        }

        public static Byte[] ToArray(this Byte value)
        {
            return new byte[] { value };
        }
    }
}
