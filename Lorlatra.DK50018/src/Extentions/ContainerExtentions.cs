/*
 * Registers the DK50018 module's pages, view models and shared state with the Prism container so
 * they can be resolved and navigated to by name. Each page is registered under ModuleType.DK50018
 * plus the DK50018ViewType member's name, through two private overloads that turn the enum into a
 * string before calling the Layout helpers. RegisterNavigation adds the navigation and main pages
 * and then calls RegisterDK50018 for everything else, while RegisterDK50018 can also be called on
 * its own.
 */
using Lorlatra.Common.Types;
using Lorlatra.DK50018.Collections;
using Lorlatra.DK50018.State;
using Lorlatra.DK50018.Types;
using Lorlatra.DK50018.ViewModels;
using Lorlatra.DK50018.Views;
using Lorlatra.Layout.Extentions;
using Prism.Ioc;
using Xamarin.Forms;

namespace Lorlatra.DK50018.Extentions
{
    public static class ContainerExtentions
    {
        /// <summary>
        /// Used when this module is the host: it registers the NavigationPage and MainPage that
        /// NavigateRootAsync in NavExtentions puts at the root of the stack.
        /// </summary>
        internal static void RegisterNavigation(this IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterForNavigation<NavigationPage>(DK50018ViewType.Navigation);
            containerRegistry.RegisterForNavigation<MainPage, MainPageViewModel>(DK50018ViewType.Main);
            // Runs last so that all the module's remaining pages are registered as well.
            containerRegistry.RegisterDK50018();
        }

        /// <summary>
        /// Public so that another host can register the module's pages and state without taking its
        /// navigation and main pages.
        /// </summary>
        public static void RegisterDK50018(this IContainerRegistry containerRegistry)
        {
            // Singletons, so every view model resolved from this container gets the same state
            // object and the same configuration collection.
            containerRegistry.RegisterSingleton<IDK50018State, DK50018State>();
            containerRegistry.RegisterSingleton<DK50018ConfigurationCollection>();
            // Each view name comes from the enum member's ToString, for example
            // DK50018ViewType.Help becomes "Help".
            containerRegistry.RegisterForNavigation<DK50018Page, DK50018ViewModel>(DK50018ViewType.DK50018);
            containerRegistry.RegisterForNavigation<ConfigureBoardPage, ConfigureBoardViewModel>(DK50018ViewType.Configure);
            containerRegistry.RegisterForNavigation<PresetListPage, PresetListViewModel>(DK50018ViewType.PresetList);
            containerRegistry.RegisterForNavigation<CustomConfigurationPage, CustomConfigurationViewModel>(DK50018ViewType.CustomConfiguration);
            containerRegistry.RegisterForNavigation<SavedConfigurationsPage, SavedConfigurationsViewModel>(DK50018ViewType.SavedConfigurations);
            containerRegistry.RegisterForNavigation<PresetConfigurationPage, PresetConfigurationViewModel>(DK50018ViewType.PresetConfiguration);
            containerRegistry.RegisterForNavigation<SignalConfigurationPage, SignalConfigurationViewModel>(DK50018ViewType.SignalConfiguration);
            containerRegistry.RegisterForNavigation<OutputConfigurationPage, OutputConfigurationViewModel>(DK50018ViewType.OutputConfiguration);
            containerRegistry.RegisterForNavigation<SwitchBoardPage, SwitchBoardViewModel>(DK50018ViewType.SwitchBoard);
            containerRegistry.RegisterForNavigation<OutputsBindingsPage, OutputsBindingsViewModel>(DK50018ViewType.OutputsBindings);
            containerRegistry.RegisterForNavigation<AddressConfigurationPage, AddressConfigurationViewModel>(DK50018ViewType.AddressConfiguration);
            // The page type is qualified with the FENROREN.Views namespace, while its view model
            // is resolved from the usings above.
            containerRegistry.RegisterForNavigation<FENROREN.Views.ConfigurationActionsPage, ConfigurationActionsViewModel>(DK50018ViewType.ConfigurationActions);
            containerRegistry.RegisterForNavigation<SignalParametersPage, SignalParametersViewModel>(DK50018ViewType.SignalParameters);
            containerRegistry.RegisterForNavigation<SwitchConfigurationPage, SwitchConfigurationViewModel>(DK50018ViewType.SwitchConfiguration);
            containerRegistry.RegisterForNavigation<PresetSignalPage, PresetSignalViewModel>(DK50018ViewType.PresetSignal);
            containerRegistry.RegisterForNavigation<BoardAddressPage, BoardAddressViewModel>(DK50018ViewType.BoardAddress);
            containerRegistry.RegisterForNavigation<DecoderAddressPage, DecoderAddressViewModel>(DK50018ViewType.DecoderAddress);
            containerRegistry.RegisterForNavigation<HelpPage, HelpViewModel>(DK50018ViewType.Help);
            containerRegistry.RegisterForNavigation<PresetCVValuesPage, PresetCVValuesViewModel>(DK50018ViewType.PresetCVValues);

        }

        /// <summary>
        /// Registers a page that has no view model under this module. The Page constraint restricts
        /// TView to Xamarin.Forms pages.
        /// </summary>
        private static void RegisterForNavigation<TView>(this IContainerRegistry containerRegistry, DK50018ViewType view) where
            TView : Page
        {
            containerRegistry.RegisterForNavigation<TView>(ModuleType.DK50018, view.ToString());
        }

        /// <summary>
        /// Registers a page with a view model under this module. The class constraint requires
        /// TViewModel to be a reference type.
        /// </summary>
        private static void RegisterForNavigation<TView, TViewModel>(this IContainerRegistry containerRegistry, DK50018ViewType view) where
            TView : Page
            where TViewModel : class
        {
            containerRegistry.RegisterForNavigation<TView, TViewModel>(ModuleType.DK50018, view.ToString());

        }
    }
}
