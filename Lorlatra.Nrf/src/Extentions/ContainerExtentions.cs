/*
 * Registers the module's pages, view models and FirmwareCollection with the Prism container,
 * keying each page by ModuleType.Nrf and the name of its NrfViewType member.
 */
using Lorlatra.Nrf.Collections;
using Lorlatra.Nrf.Types;
using Lorlatra.Nrf.ViewModels;
using Lorlatra.Nrf.Views;
using Prism.Ioc;
using Xamarin.Forms;
using LayoutExtentions = Lorlatra.Layout.Extentions.ContainerExtentions;

namespace Lorlatra.Nrf.Extentions
{
	public static class ContainerExtentions
    {
		/// <summary>
		/// Internal entry for the module itself: adds the navigation and main pages, then
		/// everything RegisterNrf adds.
		/// </summary>
		internal static void RegisterNavigation(this IContainerRegistry containerRegistry)
        {
            RegisterForNavigation<NavigationPage>(containerRegistry, NrfViewType.Navigation);
            RegisterForNavigation<MainPage, MainPageViewModel>(containerRegistry, NrfViewType.Main);
            RegisterNrf(containerRegistry);
        }

		/// <summary>
		/// Public so other assemblies can register just the firmware collection and the update
		/// page. FirmwareCollection is a singleton, so its busy and dirty flags are shared by
		/// everyone who resolves it.
		/// </summary>
		public static void RegisterNrf(this IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterSingleton<FirmwareCollection>();

			//ViewModels
			RegisterForNavigation<UpdateFirmwarePage, UpdateFirmwareViewModel>(containerRegistry, NrfViewType.UpdateFirmware);
        }

		private static void RegisterForNavigation<TView>(this IContainerRegistry containerRegistry, NrfViewType view) where TView : Page
		{
			// The key is view.ToString(), so renaming an NrfViewType member changes the navigation
			// name.
			LayoutExtentions.RegisterForNavigation<TView>(containerRegistry, Common.Types.ModuleType.Nrf, view.ToString());
		}

		private static void RegisterForNavigation<TView, TViewModel>(this IContainerRegistry containerRegistry, NrfViewType view) where TView : Page where TViewModel : class
		{
			LayoutExtentions.RegisterForNavigation<TView, TViewModel>(containerRegistry, Common.Types.ModuleType.Nrf, view.ToString());
		}
	}
}
