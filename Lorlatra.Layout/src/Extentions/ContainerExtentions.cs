/*
 * Prism container registration helpers that name pages "Module.Name"; for example,
 * ModuleType.Layout with LayoutViewType.Main gives "Layout.Main". NavExtensions builds targets the
 * same way, so registered names and navigation targets match. RegisterNavigation registers the
 * navigation page, the main page with its view model, and the layout state. The LayoutViewType
 * overloads are private and fix the module to Layout.
 */
using Lorlatra.Common.Types;
using Lorlatra.Layout.State;
using Lorlatra.Layout.Types;
using Lorlatra.Layout.ViewModels;
using Lorlatra.Layout.Views;
using Prism.Ioc;
using Xamarin.Forms;

namespace Lorlatra.Layout.Extentions
{
    public static class ContainerExtentions
    {
        internal static void RegisterNavigation(this IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterForNavigation<NavigationPage>(LayoutViewType.Navigation);
            containerRegistry.RegisterForNavigation<MainPage, MainPageViewModel>(LayoutViewType.Main);
            containerRegistry.RegisterLayout();
        }
        public static void RegisterLayout(this IContainerRegistry containerRegistry)
        {
            // Singleton, so every resolve of ILayoutState shares one LayoutState.
            containerRegistry.RegisterSingleton<ILayoutState,LayoutState>();
        }

        public static void RegisterForNavigation<TView>(this IContainerRegistry containerRegistry, ModuleType module, string name)
        where TView : Page
        {
            // With only a string argument, this resolves to Prism's own RegisterForNavigation, not
            // to this overload.
            containerRegistry.RegisterForNavigation<TView>(($"{module}.{name}"));
        }

        private static void RegisterForNavigation<TView>(this IContainerRegistry containerRegistry, LayoutViewType view)
            where TView : Page
        {
            containerRegistry.RegisterForNavigation<TView>(ModuleType.Layout, view.ToString());
        }

        public static void RegisterForNavigation<TView, TViewModel>(this IContainerRegistry containerRegistry, ModuleType module, string name)
        where TView : Page
        where TViewModel : class
        {
            // Same "Module.Name" key as the view-only overload, with the view model paired to the
            // page.
            containerRegistry.RegisterForNavigation<TView, TViewModel>(($"{module}.{name}"));
        }
        private static void RegisterForNavigation<TView, TViewModel>(this IContainerRegistry containerRegistry, LayoutViewType view)
    where TView : Page
    where TViewModel : class
        {
            containerRegistry.RegisterForNavigation<TView, TViewModel>(ModuleType.Layout, view.ToString());
        }
    }
}
