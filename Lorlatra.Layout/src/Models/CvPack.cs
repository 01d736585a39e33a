/*
 * Command packet whose byte form is a fixed 19-byte frame.
 */
using Lorlatra.Layout.Types;

namespace Lorlatra.Layout.Models
{
    public class CvPack
    {
        public CvActionType ActionType { get; set; }
        public byte StartAddress { get; set; }
        public byte[] Values { get; set; }

        /// <summary>
        /// Layout is action, start address, value count, then up to 16 values; unused bytes stay
        /// zero. Null Values throws, and more than 16 values makes Array.Copy throw.
        /// </summary>
        public static explicit operator byte[](CvPack pack)
        {
            var data = new byte[19];
            data[0] = (byte)pack.ActionType;
            data[1] = pack.StartAddress;
            data[2] = (byte)pack.Values.Length;
            System.Array.Copy(pack.Values, 0, data, 3, pack.Values.Length);

            return data;
        }
    }
}
