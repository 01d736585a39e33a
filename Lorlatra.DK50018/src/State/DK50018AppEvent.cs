/*
 * Turns app lifecycle, account and navigation events into actions. One ReactiveCommand takes an
 * AppEventType and switches on it. Lifecycle events start or stop the app dispatcher, and account
 * events run its sign-in or sign-out. A board selection binds a DK50018 board object and its
 * record before opening the board page. Close events disconnect the board or step back through
 * navigation. Events not named in the switch do nothing.
 */
using Acr.UserDialogs;
using Lorlatra.Board.Collections;
using Lorlatra.Board.Extentions;
using Lorlatra.Board.Models;
using Lorlatra.Board.State;
using Lorlatra.Board.Types;
using Lorlatra.Common.Types;
using Lorlatra.Layout.Core;
using Lorlatra.Layout.State;
using Lorlatra.Layout.ViewModels;
using Lorlatra.DK50018.Board;
using Lorlatra.DK50018.Extentions;
using Lorlatra.DK50018.Types;
using Plugin.BluetoothLE;
using Prism.Navigation;
using ReactiveUI;
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;

namespace Lorlatra.DK50018.State {
    public class DK50018AppEvent : IAppEvent {

        public DK50018AppEvent (
            INavigationService navigationService,
            IAppDispatcher appDispatcher,
            IBoardState boardState,
            IDK50018State dK50018State,
            IUserDialogs dialogs,
            BoardInfoCollection boardsCollection) {

            // The lambda is async, so each case awaits its navigation or dialog before the
            // command's run ends.
            OnEvent = ReactiveCommand.CreateFromTask<AppEventType>(async e => {
                
                switch (e) {
                    case AppEventType.Start:
                    // Resume shares Start's path, so the dispatcher is started again after Sleep
                    // stopped it.
                    case AppEventType.Resume: {
                        appDispatcher.Start();
                        break;
                    }
                    case AppEventType.Sleep: {
                        appDispatcher.Stop();
                        break;
                    }

                    case AppEventType.BoardSelected: {
                        // Board and BoardInfo are both set before navigating. A board of any other
                        // type leaves the state untouched and only shows an alert.
                        if (boardState.SelectedBoard.BoardInfo.Board == BoardType.DK50018) {
                            dK50018State.Board = DK50018BoardFactory.Get(boardState.SelectedBoard.Device);
                            // The scan hands on the scanned board only; the board screen also reads
                            // its saved record, or a new unsaved one for a board not in the list.
                            boardState.BoardInfo = boardsCollection.GetList().FirstOrDefault(x => x.BoardId == boardState.SelectedBoard.Uuid)
                                ?? new BoardInfoModel {
                                    BoardId = boardState.SelectedBoard.Uuid,
                                    Type = boardState.SelectedBoard.BoardInfo.Board,
                                    Name = boardState.SelectedBoard.Name,
                                    Locked = boardState.SelectedBoard.BoardInfo.Locked,
                                    HasLock = boardState.SelectedBoard.BoardInfo.HasLock
                                };
                            await navigationService.NavigateAsync(DK50018ViewType.DK50018);
                        } else {
                            await dialogs.AlertAsync("Wrong device type");
                        }                        
                        break;
                    }

                    // Sign-in only runs the dispatcher's sign-in; the current page stays open.
                    case AppEventType.AccountSignedIn:
                        appDispatcher.OnSignIn();
                        break;

                    // The header's close (X) on the board's pages leaves them for the App's first
                    // page, the board disconnected.
                    case AppEventType.Close:
                    case AppEventType.BoardClose:
                    case AppEventType.Application:
                        // The null check runs first, so with no board selected the close just
                        // returns to the root page. A board that isn't connected is not cancelled.
                        if (boardState.SelectedBoard != null && boardState.SelectedBoard.Device.Status == ConnectionStatus.Connected) {
                            boardState.SelectedBoard.Device.CancelConnection();
                        }
                        await navigationService.GoBackToRootAsync();
                        break;

                    // Closing a configuration step or a sub-page goes back one page.
                    case AppEventType.CloseConfig:
                    case AppEventType.AdjustOutputSettingsClose:
                    case AppEventType.Navigating:
                        await navigationService.GoBackAsync();
                        break;

                    // Unlike sign-in, sign-out also leaves the current page for the boards list
                    // once the dispatcher call returns.
                    case AppEventType.AccountSignOut:
                        appDispatcher.OnSignOut();
                        await navigationService.NavigateAsync(BoardViewType.Boards);
                        break;
                }
            });
        }

        public System.Windows.Input.ICommand OnEvent { get; }
    }
}
