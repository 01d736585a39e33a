/*
 * One address and value byte pair that converts to and from a two-byte array.
 */
namespace Lorlatra.Layout.Models
{
    public class CvValue
    {
        public byte Address { get; set; }
        public byte Value { get; set; }

        public static explicit operator byte[](CvValue value)
        {
            return new byte[2] { value.Address, value.Value };
        }

        /// <summary>
        /// Reads only the first two elements; any further ones are ignored and a shorter array
        /// throws IndexOutOfRangeException.
        /// </summary>
        public static implicit operator CvValue(byte[] values)
        {
            return new CvValue { Address = values[0], Value = values[1] };
        }
    }
}
