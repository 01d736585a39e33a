/*
 * Wraps Prism navigation so that callers in this module pass a DK50018ViewType member instead of a
 * page name. Two overloads pass the module and the enum member's name, with or without parameters,
 * to the Layout helpers. NavigateRootAsync builds the absolute path itself.
 */
using System.Threading.Tasks;
using Lorlatra.Common.Types;
using Lorlatra.DK50018.Types;
using Lorlatra.Layout.Extentions;
using Prism.Navigation;

namespace Lorlatra.DK50018.Extentions
{
    public static class NavExtentions
    {
        /// <summary>
        /// A single place for the module key, so both NavigateAsync overloads use the same module
        /// as the registrations in ContainerExtentions.
        /// </summary>
        private static ModuleType Module
        {
            get { return ModuleType.DK50018; }
        }

        public static Task NavigateAsync(this INavigationService navigator, DK50018ViewType view, INavigationParameters parameters)
        {
            return navigator.NavigateAsync(Module, view.ToString(), parameters);
        }

        public static Task NavigateAsync(this INavigationService navigator, DK50018ViewType view)
        {
            return navigator.NavigateAsync(Module, view.ToString());
        }

        /// <summary>
        /// Builds an absolute path "/DK50018.Navigation/DK50018.&lt;view&gt;", which resets the
        /// stack to a navigation page holding the given view.
        /// </summary>
        internal static Task NavigateRootAsync(this INavigationService navigator, DK50018ViewType view)
        {
            // Interpolating the enums uses their ToString, so the Configure view gives
            // "/DK50018.Navigation/DK50018.Configure". Because this path bypasses the Layout
            // helper, its names must correspond to those that RegisterNavigation registered.
            return navigator.NavigateAsync($"/{Module}.{DK50018ViewType.Navigation}/{Module}.{view}");
        }
    }
}
