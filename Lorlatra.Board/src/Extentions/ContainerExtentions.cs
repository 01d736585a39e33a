/*
 * Registers the board module's shared services and pages with the Prism container. Each page is
 * keyed as "{module}.{name}", so BoardViewType.Scan becomes "Board.Scan". The navigation helpers
 * build the same string, so a key changed here must change there too. RegisterNavigation adds the
 * navigation and main pages and then everything RegisterBoard adds.
 */
using Lorlatra.Board.ViewModels;
using Lorlatra.Board.Views;
using Lorlatra.Layout.ViewModels;
using Prism.Ioc;
using Xamarin.Forms;

namespace Lorlatra.Board.Extentions
{
    using Common.Types;
    using State;
    using Types;
    using Collections;
    public static class ContainerExtentions
    {
        internal static void RegisterNavigation(this IContainerRegistry containerRegistry)
        {
            // Registered as "Board.Navigation", which NavigateRootAsync uses as the first segment
            // of its absolute path.
            containerRegistry.RegisterForNavigation<NavigationPage>(BoardViewType.Navigation);
            containerRegistry.RegisterForNavigation<MainPage, ViewModels.MainPageViewModel>(BoardViewType.Main);
            containerRegistry.RegisterBoard();
        }

        public static void RegisterBoard(this IContainerRegistry containerRegistry)
        {
            // Singletons give every page and view model the same state, NFC handler and
            // collections for the life of the container.
            containerRegistry.RegisterSingleton<IBoardState, BoardState>();
            containerRegistry.RegisterSingleton<Layout.Core.INfc, Host.Nfc>();

            containerRegistry.RegisterSingleton<BoardInfoCollection>();
            containerRegistry.RegisterSingleton<BoardMetadataCollection>();

            // Each page is paired with its view model, so Prism creates that view model for the
            // page when it is navigated to.
            containerRegistry.RegisterForNavigation<ScanPage, ScanViewModel>(BoardViewType.Scan);
            containerRegistry.RegisterForNavigation<BoardsPage, BoardsViewModel>(BoardViewType.Boards);
            containerRegistry.RegisterForNavigation<AddBoardPage, AddBoardViewModel>(BoardViewType.AddBoard);
            containerRegistry.RegisterForNavigation<EditBoardPage, EditBoardViewModel>(BoardViewType.EditBoard);
        }


        public static void RegisterForNavigation<TView>(this IContainerRegistry containerRegistry, ModuleType module, string name)
            where TView : Page
        {
            containerRegistry
                .RegisterForNavigation<TView>($"{module}.{name}");
        }

        /// <summary>
        /// The private overloads fix the module to Board and take the page name from the enum
        /// member's name.
        /// </summary>
        private static void RegisterForNavigation<TView>(this IContainerRegistry containerRegistry, BoardViewType view)
            where TView : Page
        {
            containerRegistry
                .RegisterForNavigation<TView>(
                    ModuleType.Board,
                    view.ToString());
        }

        public static void RegisterForNavigation<TView, TViewModel>(this IContainerRegistry containerRegistry, ModuleType module, string name)
            where TView : Page
            where TViewModel : class
        {
            containerRegistry
                .RegisterForNavigation<TView, TViewModel>($"{module}.{name}");
        }

        private static void RegisterForNavigation<TView, TViewModel>(this IContainerRegistry containerRegistry, BoardViewType view)
            where TView : Page
            where TViewModel : class
        {
            containerRegistry
                .RegisterForNavigation<TView, TViewModel>(
                    ModuleType.Board,
                    view.ToString());
        }
    }
}
