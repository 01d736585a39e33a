/*
 * Registers this module's pages, view models and shared services with the Prism container. Every
 * page is registered under the module type plus the ELLAVEXViewType name, the same pair
 * NavigationExtension passes when navigating, so a view type added on one side must also be added
 * on the other. The state and settings services are singletons, so every view model that resolves
 * IELLAVEXState sees the same board and settings.
 */
using Lorlatra.Common.Types;
using Lorlatra.ELLAVEX.Types;
using Lorlatra.Layout.Extentions;
using Prism.Ioc;
using Xamarin.Forms;

namespace Lorlatra.ELLAVEX.Extentions
{
    using State;
    using ViewModels;
    using Lorlatra.ELLAVEX.Settings;
    using Lorlatra.ELLAVEX.Views;

    public static class ContainerExtention
    {
        #region Navigation
        internal static void RegisterNavigation(this IContainerRegistry containerRegistry)
        {
            // RegisterNavigation also runs RegisterELLAVEX, so the module registration is not
            // needed a second time.
            containerRegistry.RegisterForNavigation<NavigationPage>(ELLAVEXViewType.Navigation);
            containerRegistry.RegisterForNavigation<MainPage, MainPageViewModel>(ELLAVEXViewType.MainPage);

            //Register Settings
            containerRegistry.RegisterELLAVEX();
        }
        #endregion

        #region Register Module

        public static void RegisterELLAVEX(this IContainerRegistry containerRegistry)
        {
            // Service
            containerRegistry.RegisterSingleton<IELLAVEXState, ELLAVEXState>();
            containerRegistry.RegisterSingleton<IELLAVEXSettings, ELLAVEXSettings>();

            // Views
            containerRegistry.RegisterForNavigation<ELLAVEXPage, ELLAVEXViewModel>(ELLAVEXViewType.ELLAVEX);
            containerRegistry.RegisterForNavigation<ConfigurationMenuPage, ConfigurationMenuViewModel>(ELLAVEXViewType.ConfigurationMenu);
            containerRegistry.RegisterForNavigation<NewAutomation, NewAutomationViewModel>(ELLAVEXViewType.NewAutomation);
            containerRegistry.RegisterForNavigation<SavedAutomations, SavedAutomationsViewModel>(ELLAVEXViewType.SavedAutomations);
            containerRegistry.RegisterForNavigation<SavedAutomationMenu, SavedAutomationsMenuViewModel>(ELLAVEXViewType.SavedAutomationsMenu);
            containerRegistry.RegisterForNavigation<SettingsPage, SettingsViewModel>(ELLAVEXViewType.Settings);
            containerRegistry.RegisterForNavigation<HelpPage, HelpViewModel>(ELLAVEXViewType.Help);
        }

        /// <summary>
        /// Both private overloads turn the enum into its member name as the string key, add the
        /// module type, and hand off to the Layout overload that takes a ModuleType and a string.
        /// </summary>
        private static void RegisterForNavigation<TView>(this IContainerRegistry containerRegistry, ELLAVEXViewType view) where TView : Page
        {
            containerRegistry.RegisterForNavigation<TView>(ModuleType.ELLAVEX, view.ToString());
        }

        private static void RegisterForNavigation<TView, TViewModel>(this IContainerRegistry containerRegistry, ELLAVEXViewType view) where TView : Page where TViewModel : class
        {
            containerRegistry.RegisterForNavigation<TView, TViewModel>(ModuleType.ELLAVEX, view.ToString());
        }

        #endregion
    }
}
