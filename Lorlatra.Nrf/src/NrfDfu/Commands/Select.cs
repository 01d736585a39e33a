/*
 * Select command: the request names a DfuFileType. The response adds the maximum object size, the
 * current offset and a CRC-32 value to the result code.
 */
using Lorlatra.Nrf.NrfDfu.Types;

namespace Lorlatra.Nrf.NrfDfu.Commands
{
    public class SelectRequest
    {
        public DfuFileType DfuFile { get; set; }
    }

    public class SelectResponse
    {
        public DfuResultType DfuResult { get; set; }
        public int MaxSize { get; set; }
        public int Offset { get; set; }
        public uint Crc32 { get; set; }
    }
}
