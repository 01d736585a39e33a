/*
 * Prism navigation helpers that build "Module.Name" targets matching ContainerExtentions'
 * registrations; the LayoutViewType overloads fix the module to Layout. A failed navigation is not
 * thrown: its exception is written to the console and the task completes normally.
 * NavigateRootAsync uses an absolute path starting with "/" and returns Prism's task without that
 * console logging.
 */
using Lorlatra.Common.Types;
using Lorlatra.Layout.Types;
using Prism.Navigation;
using System;
using System.Threading.Tasks;

namespace Lorlatra.Layout.Extentions
{
    public static class NavExtensions
    {
        public static async Task NavigateAsync(this INavigationService navigator, ModuleType module, string name, INavigationParameters parameters)
        {
            INavigationResult result = await navigator.NavigateAsync($"{module}.{name}", parameters);
            if (!result.Success)
            {
                // The caller sees a completed task even on failure, so a failure shows only in
                // this output.
                Console.WriteLine(result.Exception);
            }
        }
        internal static Task NavigateAsync(this INavigationService navigator, LayoutViewType view, INavigationParameters parameters)
        {
            return navigator.NavigateAsync(ModuleType.Layout, view.ToString(), parameters);
        }
        public static async Task NavigateAsync(this INavigationService navigator, ModuleType module, string name)
        {
            INavigationResult result = await navigator.NavigateAsync($"{module}.{name}");
            if (!result.Success)
            {
                Console.WriteLine(result.Exception);
            }
        }
        internal static Task NavigateAsync(this INavigationService navigator, LayoutViewType view)
        {
            return navigator.NavigateAsync(ModuleType.Layout, view.ToString());
        }
        /// <summary>
        /// Resets the stack to the navigation page with the given Layout page as root, for example
        /// "/Layout.Navigation/Layout.Main".
        /// </summary>
        internal static Task NavigateRootAsync(this INavigationService navigator, LayoutViewType view)
            => navigator.NavigateAsync($"/{ModuleType.Layout}.{LayoutViewType.Navigation}/{ModuleType.Layout}.{view}");

    }
}
