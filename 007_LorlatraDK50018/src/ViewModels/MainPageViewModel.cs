using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Lorlatra.Board;
using Lorlatra.Common;
using Prism.Navigation;
using ReactiveUI;
using Xamarin.Forms;

namespace Lorlatra.DK50018.ViewModels
{
    public class MainPageViewModel : ViewModelBase
    {
        public MainPageViewModel(INavigationService navigationService,
                                 IUserDialogsProvider userDialogsProvider)
            : base(navigationService, userDialogsProvider)
        {
            Title = "Select Your Board";

            ScanBoardsCommand = ReactiveCommand
                .CreateFromTask(() =>
                {
                    // Task.Run keeps StartScanForBoards off the calling thread, so starting a scan
                    // does not block the UI.
                    return Task.Run(() => {
                        BoardManager.Current.StartScanForBoards();
                    });
                });
        }

        public override void Initialize(INavigationParameters parameters)
        {
            IsBusy = true;
            base.Initialize(parameters);

            // With a board already connected, no automatic scan runs, but the button can still
            // start one.
            if (IsConnected)
                return;

            // Execute() is cold, so without Subscribe the scan never starts.
            ScanBoardsCommand.Execute().Subscribe();
        }

        public ReactiveCommand<Unit, Unit> ScanBoardsCommand { get; }
    }
}
