/*
 * PRN command: the request sets a ushort Number, and the response carries a result code, an offset
 * and a CRC-32 value.
 */
using Lorlatra.Nrf.NrfDfu.Types;

namespace Lorlatra.Nrf.NrfDfu.Commands
{
    public class PrnRequest
    {
        public ushort Number { get; set; }
    }

    public class PrnResponse
    {
        public DfuResultType DfuResult { get; set; }
        public int Offset { get; set; }
        public uint Crc32 { get; set; }
    }
}
