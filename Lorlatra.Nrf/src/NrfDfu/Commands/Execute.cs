/*
 * Execute command: the request has no fields, and the response holds only a result code.
 */
using Lorlatra.Nrf.NrfDfu.Types;

namespace Lorlatra.Nrf.NrfDfu.Commands
{
    public class ExecuteRequest
    {
        public ExecuteRequest() { }
    }

    public class ExecuteResponse
    {
        public DfuResultType DfuResult { get; set; }
    }
}
