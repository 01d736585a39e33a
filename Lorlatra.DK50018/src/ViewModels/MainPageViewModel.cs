/*
 * Holds one command that navigates through the Board navigation extensions, using the navigation
 * service Prism injects into the view model.
 */
using System;
using System.Windows.Input;
using Lorlatra.Board.Extentions;
using ReactiveUI;
using Lorlatra.Board.Models;
using Lorlatra.Board.Types;
using Lorlatra.Board.State;
using Lorlatra.Layout.ViewModels;
using Prism.Navigation;

namespace Lorlatra.DK50018.ViewModels
{
    /// <summary>
    /// Start page; its only action opens the board search screen.
    /// </summary>
    public class MainPageViewModel : ViewModel
    {
        public ICommand ScanBoardsCommand { get; }

        public MainPageViewModel(INavigationService navigationService) : base(navigationService)
        {
            ScanBoardsCommand = ReactiveCommand.Create(async () =>
            {
                // The route is "Board.Scan", so it works only if the Board module's pages are
                // registered in this container.
                await navigationService.NavigateAsync(BoardViewType.Scan);

            });
        }
    }
}
