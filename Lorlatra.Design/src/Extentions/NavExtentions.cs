/*
 * Wraps Prism navigation so callers can navigate by DesignViewType, whose member name is the same
 * key the container registration uses. Null names are replaced before Prism sees them.
 */
using System.Threading.Tasks;
using Lorlatra.Design.Types;
using Prism.Common;
using Prism.Navigation;

namespace Lorlatra.Design.Extentions
{
    public static class NavExtentions
    {
        internal static Task NavigateAsync(this INavigationService navigator, DesignViewType view, INavigationParameters parameters)
        {
            return navigator.NavigateAsync(view.ToString(), parameters);
        }

        /// <summary>
        /// A null name is replaced with an empty string before it reaches Prism.
        /// </summary>
        public static Task NavigateAsync(this INavigationService navigator, string name)
        {
            return navigator.NavigateAsync(name ?? "");
        }

        internal static Task NavigateAsync(this INavigationService navigator, DesignViewType view)
        {
            return navigator.NavigateAsync(view.ToString());
        }
    }
}
