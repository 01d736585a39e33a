/*
 * Start page with two commands, one navigating to the board list and one to the scan page.
 */
using Lorlatra.Board.Extentions;
using Lorlatra.Board.Types;

namespace Lorlatra.Board.ViewModels;

public class MainPageViewModel : Layout.ViewModels.ViewModel
{
    public MainPageViewModel(INavigationService navigationService) : base(navigationService)
    {
        Title = "Main Page";
        // Create takes the async lambda as a result function, so the command finishes once
        // navigation starts and returns the unawaited navigation Task.
        BoardListCommand = ReactiveCommand.Create<Task>(async () =>
        {
            await navigationService.NavigateAsync(BoardViewType.Boards);
        });

        ScanBoardsCommand = ReactiveCommand.Create<Task>(async () =>
        {
            await navigationService.NavigateAsync(BoardViewType.Scan);
        });
    }

    public ICommand BoardListCommand { get; }

    public ICommand ScanBoardsCommand { get; }
}
