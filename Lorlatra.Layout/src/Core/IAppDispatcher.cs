/*
 * Lifecycle contract: start, stop, and hooks called on user sign-in and sign-out.
 */
using Lorlatra.Layout.Core;
using Lorlatra.Layout.Language;

namespace Lorlatra.Layout.Core
{
    public interface IAppDispatcher
    {
        void Start();
        void Stop();
        void OnSignIn();
        void OnSignOut();
    }
}
