/*
 * Create command: asks for an object of the given DfuFileType and size; the response holds only a
 * result code.
 */
using Lorlatra.Nrf.NrfDfu.Types;

namespace Lorlatra.Nrf.NrfDfu.Commands
{
    public class CreateRequest
    {
        public DfuFileType DfuFile { get; set; }
        public int Size { get; set; }
    }

    public class CreateResponse
    {
        public DfuResultType DfuResult { get; set; }
    }
}
