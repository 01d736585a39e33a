/*
 * Registers Prism navigation pages, and where given their view models, under keys taken from the
 * DesignViewType member names. Because navigation uses the same enum names, each registered key
 * and each navigation target match. RegisterNavigation registers the navigation page and the main
 * page and then calls RegisterDesign for the remaining pages. The two private overloads do the
 * enum-to-string conversion before handing off to Prism's string-keyed registration.
 */
using Lorlatra.Design.Types;
using Lorlatra.Design.ViewModels;
using Lorlatra.Design.Views;
using Prism.Ioc;
using Xamarin.Forms;

namespace Lorlatra.Design.Extentions
{
    public static class ContainerExtentions
    {
        public static void RegisterNavigation(this IContainerRegistry containerRegistry)
        {
            // NavigationPage is registered without a view model, so Prism uses its own view model
            // resolution for it.
            containerRegistry.RegisterForNavigation<NavigationPage>(DesignViewType.Navigation);

            containerRegistry.RegisterForNavigation<MainPage, MainPageViewModel>(DesignViewType.Main);

            // Calling RegisterDesign by itself registers only these pages, leaving out
            // NavigationPage and MainPage.
            containerRegistry.RegisterDesign();
        }

        public static void RegisterDesign(this IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterForNavigation<HeaderPage, HeaderViewModel>(DesignViewType.Header);
            containerRegistry.RegisterForNavigation<NavHeaderPage, NavHeaderViewModel>(DesignViewType.NavHeader);
            containerRegistry.RegisterForNavigation<ButtonsPage, ButtonsViewModel>(DesignViewType.Buttons);
            containerRegistry.RegisterForNavigation<EntriesPage, EntriesViewModel>(DesignViewType.Entries);
            containerRegistry.RegisterForNavigation<ScanListPage, ScanListViewModel>(DesignViewType.ScanList);
            containerRegistry.RegisterForNavigation<BoardGroupPage, BoardGroupViewModel>(DesignViewType.BoardGroup);
            containerRegistry.RegisterForNavigation<SlidersPage, SlidersViewModel>(DesignViewType.Sliders);
            containerRegistry.RegisterForNavigation<SelectAddressesPage, SelectAddressesViewModel>(DesignViewType.SelectAddresses);
            containerRegistry.RegisterForNavigation<SettingsPage, SelectAddressesViewModel>(DesignViewType.Settings);
        }

        /// <summary>
        /// The key is the enum member name, e.g. DesignViewType.Main becomes "Main".
        /// </summary>
        static void RegisterForNavigation<TView>(this IContainerRegistry containerRegistry, DesignViewType view) where TView : Page
        {
            containerRegistry.RegisterForNavigation<TView>(view.ToString());
        }

        /// <summary>
        /// The string argument makes this call resolve to Prism's own overload rather than
        /// recursing here.
        /// </summary>
        static void RegisterForNavigation<TView, TViewModel>(this IContainerRegistry containerRegistry, DesignViewType view) where TView : Page where TViewModel : class
        {
            containerRegistry.RegisterForNavigation<TView, TViewModel>(view.ToString());
        }
    }
}
