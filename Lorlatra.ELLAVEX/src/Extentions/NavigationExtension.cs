/*
 * Navigates to this module's pages by module type and view name, the same keys ContainerExtention
 * registers. The NavigateAsync overloads pass module and name to the Layout extension, with or
 * without parameters. NavigateRootAsync instead builds an absolute Prism path starting with "/",
 * which resets the navigation stack to the module's navigation page with the view on top.
 */
using System.Threading.Tasks;
using Lorlatra.Common.Types;
using Lorlatra.ELLAVEX.Types;
using Lorlatra.Layout.Extentions;
using Prism.Navigation;

namespace Lorlatra.ELLAVEX.Extentions
{
    public static class NavigationExtension
    {
        private static ModuleType Module
        {
            get { return ModuleType.ELLAVEX; }
        }

        public static Task NavigateAsync(this INavigationService navigator, ELLAVEXViewType view, INavigationParameters parameters)
        {
            return navigator.NavigateAsync(Module, view.ToString(), parameters);
        }

        public static Task NavigateAsync(this INavigationService navigator, ELLAVEXViewType view)
        {
            return navigator.NavigateAsync(Module, view.ToString());
        }

        internal static Task NavigateRootAsync(this INavigationService navigator, ELLAVEXViewType view)
        {
            // Builds an absolute two-level path, the module's NavigationPage with the view on top,
            // for example "/ELLAVEX.Navigation/ELLAVEX.Settings".
            return navigator.NavigateAsync(string.Format("/{0}.{1}/{2}.{3}", Module, ELLAVEXViewType.Navigation, Module, view));
        }
    }
}
