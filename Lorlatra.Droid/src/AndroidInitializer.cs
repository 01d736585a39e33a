using Lorlatra.Droid.NrfDfu;
using Lorlatra.Nrf;
using Prism;
using Prism.Ioc;

namespace Lorlatra.Droid
{
    /// <summary>
    /// What MainActivity hands to App: Android's IDfu, the Nordic DFU library's service (MDfu), which
    /// the App's RegisterTypes leaves to the platform.
    /// </summary>
    public class AndroidInitializer : IPlatformInitializer
    {
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterSingleton<IDfu, MDfu>();
        }
    }
}
