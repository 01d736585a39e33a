/*
 * Async calls that switch NFC handling on and off.
 */
using System.Threading.Tasks;

namespace Lorlatra.Layout.Core
{
    public interface INfc
    {
        Task EnableAsync();
        Task DisableAsync();
    }
}
