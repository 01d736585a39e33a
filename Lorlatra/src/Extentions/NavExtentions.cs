/*
 * Turns LorlatraViewType values into Prism navigation calls scoped to the Lorlatra module, using
 * each value's member name as registration does.
 */
using System.Threading.Tasks;
using Lorlatra.Layout.Extentions;
using Lorlatra.Types;
using Prism.Navigation;
using Lorlatra.Common.Types;

namespace Lorlatra.Extentions
{
    public static class NavExtentions
    {
        private static ModuleType Module => ModuleType.Lorlatra;

        internal static Task NavigateAsync(this INavigationService navigator, LorlatraViewType view, INavigationParameters parameters)
        {
            return navigator.NavigateAsync(Module, view.ToString(), parameters);
        }

        internal static Task NavigateAsync(this INavigationService navigator, LorlatraViewType view)
        {
            return navigator.NavigateAsync(Module, view.ToString());
        }

        internal static Task NavigateRootAsync(this INavigationService navigator, LorlatraViewType view)
        {
            // The leading slash makes an absolute URI, which resets the stack to the navigation
            // page with the view inside; for Main the URI is /Lorlatra.Navigation/Lorlatra.Main.
            return navigator.NavigateAsync($"/{Module}.{LorlatraViewType.Navigation}/{Module}.{view}");
        }
    }
}
