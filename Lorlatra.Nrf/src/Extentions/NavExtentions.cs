/*
 * Turns NrfViewType values into Prism route keys prefixed with the Nrf module, such as
 * "Nrf.UpdateFirmware", the same keys the module's ContainerExtentions registers. Both
 * NavigateAsync overloads pass through the Layout NavExtensions, which write failed navigations to
 * the console. NavigateRootAsync calls Prism directly, so its failures are not logged.
 */
using System.Threading.Tasks;
using Lorlatra.Nrf.Types;
using Prism.Navigation;
using NavExtensions = Lorlatra.Layout.Extentions.NavExtensions;

namespace Lorlatra.Nrf.Extentions
{
	public static class NavExtentions
    {
		#region Properties

		/// <summary>
		/// The prefix in every route this class builds.
		/// </summary>
		static Common.Types.ModuleType Module { get { return Common.Types.ModuleType.Nrf; } }

		#endregion

		#region Nav Async

		public static Task NavigateAsync(this INavigationService navigator, NrfViewType view, INavigationParameters parameters)
		{
			return NavExtensions.NavigateAsync(navigator, Module, view.ToString(), parameters);
		}

		public static Task NavigateAsync(this INavigationService navigator, NrfViewType view)
		{
			return NavExtensions.NavigateAsync(navigator, Module, view.ToString());
		}

        internal static Task NavigateRootAsync(this INavigationService navigator, NrfViewType view)
		{
			// Builds an absolute path such as "/Nrf.Navigation/Nrf.Main" so the view becomes the
			// root inside a navigation page.
			return navigator.NavigateAsync($"/{Module}.{NrfViewType.Navigation}/{Module}.{view}");
		}
		#endregion
	}
}
