/*
 * Holds a MAC address as a byte array and converts it to and from byte[], long and Guid. ToString
 * formats it as colon-separated hex.
 */
using Lorlatra.Layout.Extentions;
using System;
using System.Collections.Generic;

namespace Lorlatra.Layout.Board
{
    public class MacAddress
    {
        public byte[] Value { get; set; }

        public static implicit operator MacAddress(byte[] value)
        {
            return new MacAddress() { Value = value };
        }
        public static explicit operator byte[] (MacAddress address)
        {
            return address.Value;
        }

        /// <summary>
        /// The long's eight bytes are taken in machine order and the slice Sub(2, 6) is kept, then
        /// reversed on a big-endian machine. Any exception is swallowed and leaves Value null.
        /// </summary>
        public static implicit operator MacAddress(long number)
        {
            MacAddress address = new MacAddress();
            try
            {
                byte[] value = BitConverter.GetBytes(number).Sub(2, 6);
                /* data must be reversed, due to different endieness  */
                if (!BitConverter.IsLittleEndian)
                {
                    Array.Reverse(value);
                }
                address.Value = value;
            }
            catch { }

            return address;
        }
        /// <summary>
        /// The six bytes go into positions 2 to 7 of a zeroed eight-byte buffer. On little-endian,
        /// bytes 01 02 03 04 05 06 yield 0x0605040302010000. A null or too-short Value ends in the
        /// catch and returns 0.
        /// </summary>
        public static explicit operator long(MacAddress address)
        {
            long number = 0;
            try
            {
                byte[] value = address.Value;

                /* data must be reversed, due to different endieness */
                if (!BitConverter.IsLittleEndian)
                {
                    Array.Reverse(value);
                }
                byte[] buffer = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
                Array.Copy(value, 0, buffer, 2, 6);
                number = BitConverter.ToInt64(buffer, 0);
            }
            catch { }

            return number;
        }

        /// <summary>
        /// Guid.ToByteArray gives 16 bytes, and the slice Sub(9, 6) becomes the address.
        /// </summary>
        public static implicit operator MacAddress(Guid guid)
        {
            MacAddress address = new MacAddress();
            byte[] data = guid.ToByteArray();

            address.Value = data.Sub(9, 6);
            return address;
        }
        public static explicit operator Guid(MacAddress address)
        {
            // The Guid(byte[]) constructor needs exactly 16 bytes, which is why Size(16) is
            // applied first.
            byte[] buffor = address.Value.Size(16);
            return new Guid(buffor);
        }

        public override string ToString()
        {
            List<string> lines = new List<string>();
            // Each byte becomes two uppercase hex digits, so { 0x0A, 0xB1 } prints as "0A:B1".
            foreach (byte value in Value)
            {
                lines.Add(value.ToString("X2"));
            }
            return string.Join(":", lines);
        }
    }
}
