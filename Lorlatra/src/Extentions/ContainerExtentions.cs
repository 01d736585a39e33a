/*
 * Registers the app's pages, view models and shared services with the Prism container.
 * RegisterNavigation adds the navigation shell and the main page, then calls RegisterLorlatra.
 * RegisterLorlatra adds the singletons, popup navigation and the settings and switchboard pages.
 * Each page goes through the private wrappers, which forward to the layout library's registration
 * with the Lorlatra module and the view enum's member name.
 */
using Xamarin.Forms;
using Lorlatra.Common.Types;
using Lorlatra.Layout.Collections;
using Lorlatra.Layout.Language;
using Lorlatra.Pages;
using Lorlatra.State;
using Lorlatra.Types;
using Lorlatra.ViewModels;
using Lorlatra.Views;
using Prism.Ioc;
using Prism.Plugin.Popups;

namespace Lorlatra.Extentions
{
    public static class ContainerExtentions
    {
        internal static void RegisterNavigation(this IContainerRegistry containerRegistry)
        {
            RegisterForNavigation<NavigationPage>(containerRegistry, LorlatraViewType.Navigation);
            RegisterForNavigation<MainPage, MainPageViewModel>(containerRegistry, LorlatraViewType.Main);
            RegisterLorlatra(containerRegistry);
        }

        internal static void RegisterLorlatra(this IContainerRegistry containerRegistry)
        {
            // A singleton gives every resolver the same instance, so the language collection and
            // dispatcher injected elsewhere share one copy.
            containerRegistry.RegisterSingleton<LanguageModificationCollection>();
            containerRegistry.RegisterSingleton<LanguageDispatcher>();
            containerRegistry.RegisterSingleton<ILorlatraState, LorlatraState>();
            containerRegistry.RegisterPopupNavigationService();
            RegisterForNavigation<SettingsPage, SettingsViewModel>(containerRegistry, LorlatraViewType.Settings);
            RegisterForNavigation<MainSwitchBoardPage, MainSwitchBoard>(containerRegistry, LorlatraViewType.MainSwitchBoard);
        }

        private static void RegisterForNavigation<TView>(this IContainerRegistry containerRegistry, LorlatraViewType view) where TView : Page
        {
            // view.ToString() yields the member name, e.g. "Settings" for
            // LorlatraViewType.Settings; NavExtentions builds its keys the same way, so
            // registration and navigation stay matched.
            Lorlatra.Layout.Extentions.ContainerExtentions.RegisterForNavigation<TView>(containerRegistry, ModuleType.Lorlatra, view.ToString());
        }

        private static void RegisterForNavigation<TView, TViewModel>(this IContainerRegistry containerRegistry, LorlatraViewType view) where TView : Page where TViewModel : class
        {
            Lorlatra.Layout.Extentions.ContainerExtentions.RegisterForNavigation<TView, TViewModel>(containerRegistry, ModuleType.Lorlatra, view.ToString());
        }
    }
}
