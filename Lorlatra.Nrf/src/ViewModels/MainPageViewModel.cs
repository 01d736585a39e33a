/*
 * Backs the main page, which holds a command that opens the board scan page. Every navigation to
 * the page, returns included, sends the Start app event through the injected IAppEvent; with
 * NrfAppEvent that starts the app dispatcher again.
 */
using System;
using System.Windows.Input;
using Lorlatra.Board.Extentions;
using Lorlatra.Board.Types;
using Lorlatra.Layout.State;
using Lorlatra.Layout.ViewModels;
using Prism.Navigation;
using ReactiveUI;

namespace Lorlatra.Nrf.ViewModels
{
    public class MainPageViewModel : ViewModel
    {
        private IAppEvent _appEvent;

        public MainPageViewModel(IAppEvent appEvent,
            INavigationService navigationService)
            : base(navigationService)
        {
            _appEvent = appEvent;

            ScanBoardsCommand = ReactiveCommand.Create(async () =>
            {
                await navigationService.NavigateAsync(BoardViewType.Scan);
            });
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            // Runs on each visit, so Start is sent again whenever the user comes back to this
            // page.
            _appEvent.OnEvent.Execute(AppEventType.Start);
        }

        public ICommand ScanBoardsCommand { get; }
    }
}
