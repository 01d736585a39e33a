/*
 * Exposes an app event as a single ICommand to be invoked.
 */
using System.Windows.Input;

namespace Lorlatra.Layout.State
{
    public interface IAppEvent
    {
        ICommand OnEvent { get; }
    }
}
