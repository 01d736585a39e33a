/*
 * Drives the main page for a DK50018 board. The page title and lock label come from the board info
 * in IBoardState. The page offers commands that open the configuration, firmware update, board
 * switch, decoder address, help and preset CV value pages, plus commands that reset the board and
 * toggle its lock through IDK50018State.Board. The IsBusy flag ties these together: the reset and
 * lock commands set it while they talk to the board, and the other commands, apart from close, do
 * nothing while it is set. The lock command reads the lock state back from the board, stores it on
 * BoardInfo, saves it through ILocalHost and refreshes the label.
 */
using System;
using System.Windows.Input;
using Lorlatra.Board.Extentions;
using Lorlatra.Board.Models;
using Lorlatra.Board.State;
using Lorlatra.DK50018.Extentions;
using Lorlatra.DK50018.State;
using Lorlatra.DK50018.Types;
using Lorlatra.Layout.Core;
using Lorlatra.Layout.Models;
using Lorlatra.Layout.State;
using Lorlatra.Layout.ViewModels;
using ReactiveUI;
using Lorlatra.Layout.MarkupExtension;
using Lorlatra.Nrf.Extentions;
using Lorlatra.Nrf.Types;
using Prism.Navigation;
using Acr.UserDialogs;

namespace Lorlatra.DK50018.ViewModels
{
    public class DK50018ViewModel : Layout.ViewModels.ViewModel
    {
        /// <summary>
        /// Kept so SetLockText can read BoardInfo.Locked after the constructor returns.
        /// </summary>
        IBoardState _state;
        [ReactiveUI.Fody.Helpers.Reactive]
        public bool CanReset { get; set; }
        public DK50018ViewModel(INavigationService navigationService, IUserDialogs dialogs,
                                IAppEvent appEvent, IBoardState state, ILocalHost localhost, IDK50018State dK50018State) : base(navigationService)
        {
            // The title needs state.BoardInfo to be set before this view model is built.
            Title = "DK50018 - " + state.BoardInfo.Name;
            
            CanBack = true;
            CanClose = true;
            _state = state;
            
            // The lock label is only filled in when the board reports lock support, so Lock stays
            // null on boards without a lock.
            HasLock = _state.BoardInfo.HasLock;
            if (HasLock)
            {
                SetLockText();
            }
            // Close raises the app-wide Close event instead of navigating, and unlike the other
            // commands it is not blocked by IsBusy.
            CloseCommand = ReactiveCommand.Create(() =>
            {
                appEvent.OnEvent.Execute(AppEventType.Close);
            });
            StartConfiguration = ReactiveCommand.Create(() =>
            {
                // While a reset or lock change is running, a tap is ignored rather than queued.
                if (!IsBusy)
                {
                    navigationService.NavigateAsync(DK50018ViewType.Configure);
                }
            });

            UpdateFirmware = ReactiveCommand.Create(() =>
            {
                if (!IsBusy)
                {
                    navigationService.NavigateAsync(NrfViewType.UpdateFirmware);
                }
            });

            SwitchBoard = ReactiveCommand.Create(async () =>
            {

                if (!IsBusy)
                {
                    await navigationService.NavigateAsync(DK50018ViewType.SwitchBoard);
                }
            });

            DecoderAddress = ReactiveCommand.Create(async () =>
            {
                if (!IsBusy)
                {
                    await navigationService.NavigateAsync(DK50018ViewType.DecoderAddress);
                }
            });

            Help = ReactiveCommand.Create(async () =>
            {
                if (!IsBusy)
                {
                    await navigationService.NavigateAsync(DK50018ViewType.Help);
                }
            });

            // IsBusy blocks navigation during the reset. A reset that fails or throws is shown, and
            // IsBusy is cleared either way.
            ResetDefault = ReactiveUI.ReactiveCommand.Create(async () =>
            {
                if (!IsBusy)
                {
                    IsBusy = true;
                    CvResult<bool> result;
                    try
                    {
                        result = await dK50018State.Board.Reset();
                    }
                    catch
                    {
                        // A thrown exception is turned into an Error result, so the user sees the
                        // same failure text as for a failed send.
                        result = new CvResult<bool>() { Result = CvResultType.Error };
                    }
                    // Status is cleared on success, so an earlier failure message does not linger
                    // after a later reset works.
                    Status = result.Result == CvResultType.Success ? "" : LanguageProvider.Get(Layout.Types.TextType.Bcu_BoardSendFailure);
                    IsBusy = false;
                }
            });
            LockCommand = ReactiveCommand.Create(async () =>
            {
                // If any board call throws, the catch clears IsBusy so the page does not stay
                // blocked, and the lock label keeps its old text.
                try
                {
                    if (!IsBusy)
                    {
                        IsBusy = true;
                        // The current state is read from the board before anything is written,
                        // because the stored BoardInfo.Locked may be out of date.
                        var read = await dK50018State.Board.GetLockStatus();
                        if (read.Result == CvResultType.Success)
                        {
                            // The byte pair sent depends on what the board reports: a locked board
                            // gets the first pair, an unlocked one the second.
                            if (read.Value)
                            {
                                var resultCommand = await dK50018State.Board.SetCVValue(new byte[] { 0xff, 0x00 });
                                if (resultCommand)
                                {
                                    // After a write succeeds, the state is read again from the
                                    // board rather than assumed, then saved through localhost so
                                    // it persists.
                                    state.BoardInfo.Locked = (await dK50018State.Board.GetLockStatus()).Value;
                                    localhost.Update(state.BoardInfo, "BoardsModule_Boards");
                                }
                            }
                            else
                            {
                                var resultCommand = await dK50018State.Board.SetCVValue(new byte[] { 0xff, 0x01 });
                                if (resultCommand)
                                {
                                    state.BoardInfo.Locked = (await dK50018State.Board.GetLockStatus()).Value;
                                    localhost.Update(state.BoardInfo, "BoardsModule_Boards");
                                }
                            }
                        }
                        // This also runs when the read or write failed, so the label always
                        // matches BoardInfo.Locked.
                        SetLockText();
                        IsBusy = false;
                    }
                }
                catch (Exception ex)
                {
                    IsBusy = false;
                }

            });

            PresetCVValues = ReactiveCommand.Create(async () =>
            {
                if (!IsBusy)
                {
                    await navigationService.NavigateAsync(DK50018ViewType.PresetCVValues);
                }
            });
        }

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
        }

        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            base.OnNavigatedFrom(parameters);
        }
        /// <summary>
        /// The label names the action on offer: a locked board shows the unlock text, an unlocked
        /// one the lock text.
        /// </summary>
        private void SetLockText()
        {
            Lock = _state.BoardInfo.Locked ? LanguageProvider.Get(Layout.Types.TextType.DK50018BoardUnlockLabel) : LanguageProvider.Get(Layout.Types.TextType.DK50018BoardLockLabel);
        }

        /// <summary>
        /// Set only by the reset command: empty after a successful reset, the send-failure text
        /// after a failed one.
        /// </summary>
        [ReactiveUI.Fody.Helpers.Reactive]
        public string Status { get; set; }

        [ReactiveUI.Fody.Helpers.Reactive]
        public string Action { get; set; }

        [ReactiveUI.Fody.Helpers.Reactive]
        public string Lock { get; set; }

        public ICommand StartConfiguration { get; }

        public ICommand UpdateFirmware { get; }

        public ICommand SwitchBoard { get; }

        public ICommand DecoderAddress { get; }

        public ICommand ResetDefault { get; }

        public ICommand Help { get; }
        public ICommand GetCurrentPeset { get; }
        public ICommand LockCommand { get; }

        [ReactiveUI.Fody.Helpers.Reactive]
        public bool HasLock { get; set; }

        public ICommand PresetCVValues { get; }
    }
}
