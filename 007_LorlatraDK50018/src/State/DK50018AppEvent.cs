using Acr.UserDialogs;
using Lorlatra.Board.Extentions;
using Lorlatra.Board.State;
using Lorlatra.Board.Types;
using Lorlatra.Common.Types;
using Lorlatra.Layout.Core;
using Lorlatra.Layout.State;
using Lorlatra.Layout.ViewModels;
using Lorlatra.DK50018.Board;
using Lorlatra.DK50018.Extentions;
using Lorlatra.DK50018.Types;
using Prism.Navigation;
using ReactiveUI;
using System;
using System.Reactive;
using System.Reactive.Linq;

namespace Lorlatra.DK50018.State {
    /// <summary>
    /// Turns app lifecycle and selection events into dispatcher calls and navigation.
    /// </summary>
    public class DK50018AppEvent : IAppEvent {

        public DK50018AppEvent (
            INavigationService navigationService,
            IAppDispatcher appDispatcher,
            IBoardState boardState,
            IDK50018State dK50018State,
            IUserDialogs dialogs) {

            OnEvent = ReactiveCommand.CreateFromTask<AppEventType>(async e => {
                
                switch (e) {
                    case AppEventType.OnStart:
                    // Start and load share one path, so the dispatcher's Start can run more than
                    // once.
                    case AppEventType.OnLoad: {
                        appDispatcher.Start();
                        break;
                    }
                    case AppEventType.OnStop: {
                        appDispatcher.Stop();
                        break;
                    }

                    case AppEventType.OnSelectDevice: {
                        // The board screen opens only for a DK50018. It needs dK50018State.Board
                        // to be set first, because that screen reads the board from shared state.
                        if (boardState.SelectedBoard.BoardInfo.Board == BoardType.DK50018) {
                            dK50018State.Board = DK50018BoardFactory.Get(boardState.SelectedBoard.Device);
                            await navigationService.NavigateAsync(DK50018ViewType.DK50018);
                        } else {
                            // Any other board type stays on the current page and only shows an
                            // alert.
                            await dialogs.AlertAsync("Wrong device type");
                        }                        
                        break;
                    }

                    case AppEventType.OnSignOut:
                        await navigationService.NavigateAsync(BoardViewType.BoardList);
                        break;
                }
            });
        }

        public System.Windows.Input.ICommand OnEvent { get; }
    }
}
