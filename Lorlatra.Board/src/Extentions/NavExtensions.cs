/*
 * Navigates between board pages using the same "{module}.{name}" keys the container registers,
 * with the module fixed to Board for the BoardViewType overloads. Navigate hands a scan result to
 * the target page under a caller-chosen parameter key.
 */
using System;
using System.Threading.Tasks;
using Lorlatra.Board.Types;
using Lorlatra.Common.Types;
using Lorlatra.Layout.ViewModels;
using Prism.Navigation;
using Xamarin.Forms;

namespace Lorlatra.Board.Extentions
{
    public static class NavExtensions
    {
        private static ModuleType Module { get => ModuleType.Board; }

        /// <summary>
        /// Returns before navigation starts; the navigation runs later on the main thread, and the
        /// default target is the AddBoard page.
        /// </summary>
        internal static void Navigate(this INavigationService navigation, string param, ScanResultViewModel scanResult, BoardViewType view = BoardViewType.AddBoard)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await navigation.NavigateAsync(view, new NavigationParameters { { param, scanResult } });
            });

        }
        public static async Task NavigateAsync(this INavigationService navigator, ModuleType module, string name, INavigationParameters parameters)
        {
            var result = await navigator.NavigateAsync($"{module}.{name}", parameters);
            // A failed navigation is only written to the console and never thrown, so the returned
            // task still completes normally.
            if (!result.Success)
            {
                Console.WriteLine(result.Exception);
            }
        }

        public static Task NavigateAsync(this INavigationService navigator, BoardViewType view, INavigationParameters parameters)
        {
            return navigator.NavigateAsync(Module, view.ToString(), parameters);
        }

        /// <summary>
        /// Unlike the overload with parameters, the result of this navigation is not checked.
        /// </summary>
        public static Task NavigateAsync(this INavigationService navigator, ModuleType module, string name)
        {
                return navigator.NavigateAsync($"{module}.{name}");
        }

        public static Task NavigateAsync(this INavigationService navigator, BoardViewType view)
        {
            return navigator.NavigateAsync(Module, view.ToString());
        }

        internal static Task NavigateRootAsync(this INavigationService navigator,BoardViewType view)
        {
            // Builds an absolute two-segment path, e.g. "/Board.Navigation/Board.Boards", so the
            // target page opens inside the registered NavigationPage as the new root.
            return navigator.NavigateAsync($"/{Module}.{BoardViewType.Navigation}/{Module}.{view}");
        }


    }
}
