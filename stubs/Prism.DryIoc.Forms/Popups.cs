// Stand-in for Prism.Plugin.Popups (package not served here): after RegisterPopupNavigationService,
// navigating to a page that is an Rg.Plugins.Popup PopupPage shows it modally over the current page,
// and going back from it closes it.
using Prism.Ioc;
using Prism.Navigation;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Prism.Plugin.Popups
{
    public static class PopupRegistrationExtensions
    {
        public static IContainerRegistry RegisterPopupNavigationService(this IContainerRegistry containerRegistry) =>
            containerRegistry.RegisterSingleton(typeof(INavigationService), typeof(PopupPageNavigationService));
    }

    internal sealed class PopupPageNavigationService : PageNavigationService
    {
        public PopupPageNavigationService(Application application, IContainerProvider container) : base(application, container) { }

        protected override bool IsPopup(Page page) => page is PopupPage;
    }
}
