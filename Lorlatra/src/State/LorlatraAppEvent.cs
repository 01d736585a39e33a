/*
 * Maps app lifecycle and UI events to work on the app dispatcher, the board state and Prism
 * navigation, all through one command. OnEvent takes an AppEventType. Lifecycle events start or
 * stop the dispatcher. Board events build a board object from the selected device and store it in
 * the matching board state before navigating. Close, sign-in and back events disconnect, update
 * settings or move within the navigation stack. Events that need no navigation complete with
 * Task.CompletedTask.
 */
using System.Reactive;
using System.Threading.Tasks;
using System.Windows.Input;
using Lorlatra.Auth.State;
using Lorlatra.Board.State;
using Lorlatra.Common.Types;
using Lorlatra.DK50018.Board;
using Lorlatra.DK50018.Extentions;
using Lorlatra.DK50018.Types;
using Lorlatra.ELLAVEX.Board;
using Lorlatra.ELLAVEX.Extentions;
using Lorlatra.ELLAVEX.State;
using Lorlatra.ELLAVEX.Types;
using Lorlatra.Extentions;
using Lorlatra.Layout.Core;
using Lorlatra.Layout.State;
using Lorlatra.Layout.ViewModels;
using Lorlatra.Nrf.Extentions;
using Lorlatra.Nrf.Types;
using Lorlatra.Types;
using Plugin.BluetoothLE;
using Prism.Navigation;
using ReactiveUI;
using Acr.UserDialogs;
using Lorlatra.DK50018.State;

namespace Lorlatra.State
{
    public class LorlatraAppEvent : IAppEvent
    {
        public LorlatraAppEvent(INavigationService navigationService,
            IBoardState boardState,
            IBoardHost boardHost,
            IDK50018State dK50018State,
            IELLAVEXState ellaVexState,
            IAuthState authState,
            IAppDispatcher appDispatcher,
            ISettings settings,
            ILocalHost localHost,
            IUserDialogs dialogs)
        {
            // The lambda is not async, so dispatcher and settings calls run on the executing
            // thread before any task is returned; a returned navigation task is awaited by the
            // command, which completes when navigation does.
            OnEvent = ReactiveCommand.CreateFromTask((AppEventType e) =>
            {
                switch (e)
                {
                    case AppEventType.Start:
                    case AppEventType.Resume:
                        // Start blocks until the cloud, collection and language work finishes, so
                        // the command holds its thread until then.
                        appDispatcher.Start();
                        break;
                    case AppEventType.Sleep:
                        boardHost.StopScan();
                        // Stopping a scan also stops cloud syncing started by Start.
                        appDispatcher.Stop();
                        break;
                    case AppEventType.BoardSelected:
                        // SelectedBoard is read without a null check here and in the two DK50018
                        // cases below, so these events require a selected board.
                        switch (boardState.SelectedBoard.BoardInfo.Board)
                        {
                            case BoardType.DK50018:
                                dK50018State.Board = DK50018BoardFactory.Get(boardState.SelectedBoard.Device);
                                return navigationService.NavigateAsync(DK50018ViewType.DK50018);
                            // Both ELLAVEX variants get the same board type and page; this board
                            // is constructed directly from the device rather than through a
                            // factory.
                            case BoardType.ELLAVEXLN: case BoardType.ELLAVEXRB:
                                ellaVexState.Board = new ELLAVEXBoard(boardState.SelectedBoard.Device);
                                return navigationService.NavigateAsync(ELLAVEXViewType.ELLAVEX);
                            default:
                                // Any board type not listed here opens the firmware update page.
                                return navigationService.NavigateAsync(NrfViewType.UpdateFirmware);
                        }
                    case AppEventType.NavigateSelectedBoardInfo:
                        // Only DK50018 boards have an info page here; any other type reaches break
                        // and nothing happens.
                        if (boardState.SelectedBoard.BoardInfo.Board == BoardType.DK50018)
                        {
                            dK50018State.Board = DK50018BoardFactory.Get(boardState.SelectedBoard.Device);
                            return navigationService.NavigateAsync(DK50018ViewType.DK50018);
                        }
                        break;
                    case AppEventType.OpenMainSwitchBoard:
                        return navigationService.NavigateAsync(LorlatraViewType.MainSwitchBoard);
                    case AppEventType.SelectBoardItem:
                        // Refreshes dK50018State.Board from the selected device but stays on the
                        // current page; other board types are ignored.
                        if (boardState.SelectedBoard.BoardInfo.Board == BoardType.DK50018)
                        {
                            dK50018State.Board = DK50018BoardFactory.Get(boardState.SelectedBoard.Device);
                        }
                        break;
                    case AppEventType.NavigateMainPageFromSettings:
                    // The header's close (X) on a board's pages and the sign-up steps, and the
                    // ELLAVEX pages' reset, leave them for the root in the same way.
                    case AppEventType.Close:
                    case AppEventType.BoardClose:
                    case AppEventType.Application:
                    case AppEventType.RegistrationCanceled:
                    case AppEventType.ResetApp:
                        // The null check lets these events run with no board selected; a connected
                        // device is disconnected before the stack is reset to its root.
                        if (boardState.SelectedBoard != null && boardState.SelectedBoard.Device.Status == ConnectionStatus.Connected)
                        {
                            boardState.SelectedBoard.Device.CancelConnection();
                        }
                        return navigationService.GoBackToRootAsync();
                    case AppEventType.SignIn:
                    case AppEventType.AccountSignedIn:
                        // Settings receive the current user before the collections resynchronise
                        // and the stack returns to root.
                        settings.SignIn(authState.CurrentUser);
                        appDispatcher.OnSignIn();
                        return navigationService.GoBackToRootAsync();
                    case AppEventType.AccountSignOut:
                        settings.SignOut();
                        appDispatcher.OnSignOut();
                        // Sign-out stays on the current page; only settings and collections
                        // change.
                        break;
                    case AppEventType.OkPressed:
                        return navigationService.GoBackToRootAsync();
                    case AppEventType.SignInModal:
                        return navigationService.GoBackAsync();
                    case AppEventType.CancelModal:
                    // Closing a configuration step or a sub-page goes back one page.
                    case AppEventType.CloseConfig:
                    case AppEventType.AdjustOutputSettingsClose:
                    case AppEventType.Navigating:
                    case AppEventType.NavigateBack:
                    case AppEventType.CloseMenu:
                        return navigationService.GoBackAsync();
                    // Rename and MyDevices, like any unlisted value, do nothing and return a
                    // completed task.
                    case AppEventType.Rename:
                        break;
                    case AppEventType.MyDevices:
                        break;
                }

                return Task.CompletedTask;
            });
        }

        public ICommand OnEvent { get; }
    }
}
