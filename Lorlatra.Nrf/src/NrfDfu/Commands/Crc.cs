/*
 * Checksum command: the request carries no fields, and the response reports a result code with an
 * offset and a CRC-32 value.
 */
using Lorlatra.Nrf.NrfDfu.Types;

namespace Lorlatra.Nrf.NrfDfu.Commands
{
    public class CrcRequest
    {
        public CrcRequest() { }
    }

    public class CrcResponse
    {
        public DfuResultType DfuResult { get; set; }
        public int Offset { get; set; }
        public uint Crc32 { get; set; }
    }
}
