/*
 * Adds Auth overloads of NavigateAsync that pass ModuleType.Auth and the view's enum name to the
 * shared Layout helpers. It also adds a root navigation that builds its own absolute path, so the
 * Auth start screen opens in a new navigation page.
 */
using System.Threading.Tasks;
using Lorlatra.Auth.Types;
using Lorlatra.Common.Types;
using Lorlatra.Layout.Types;
using Prism.Navigation;
using Xamarin.Forms;

namespace Lorlatra.Auth.Extentions
{
    public static class NavExtensions
    {
        public static Task NavigateAsync(this INavigationService navigator, AuthViewType view, INavigationParameters parameters)
        {
            // The enum's ToString() is the page name, so renaming an AuthViewType member changes
            // the route this produces.
            return Lorlatra.Layout.Extentions.NavExtensions.NavigateAsync(navigator, ModuleType.Auth, view.ToString(), parameters);
        }

        public static Task NavigateAsync(this INavigationService navigator, AuthViewType view)
        {
            return Lorlatra.Layout.Extentions.NavExtensions.NavigateAsync(navigator, ModuleType.Auth, view.ToString());
        }

        /// <summary>
        /// Builds an absolute path, e.g. "/Auth.Navigation/Auth.SignIn", which places the view
        /// inside a fresh navigation page.
        /// </summary>
        internal static Task NavigateRootAsync(this INavigationService navigator, AuthViewType view)
        {
            return navigator.NavigateAsync($"/{ModuleType.Auth}.{AuthViewType.Navigation}/{ModuleType.Auth}.{view}");
        }
    }
}
