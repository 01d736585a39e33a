/*
 * Backs the main screen for one board. The constructor takes the board info from IBoardState for
 * the title and lock state, and loads the stored settings into the shared ELLAVEX state. It also
 * wires commands to open configuration, firmware update and help, reset the board, and toggle its
 * lock. The lock command reads the board's lock status, flips it, reads it back into
 * BoardInfo.Locked, passes BoardInfo to the local host and refreshes the Lock text. IsBusy is
 * checked by every command except close, and only the reset and lock commands set it themselves.
 */
using Lorlatra.Board.State;
using Lorlatra.ELLAVEX.Extentions;
using Lorlatra.ELLAVEX.Resources;
using Lorlatra.ELLAVEX.Settings;
using Lorlatra.ELLAVEX.State;
using Lorlatra.ELLAVEX.Types;
using Lorlatra.Layout.Core;
using Lorlatra.Layout.MarkupExtension;
using Lorlatra.Layout.Models;
using Lorlatra.Layout.State;
using Lorlatra.Layout.Types;
using Lorlatra.Layout.ViewModels;
using Lorlatra.Nrf.Extentions;
using Lorlatra.Nrf.Types;
using Prism.Navigation;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System;
using System.Windows.Input;

namespace Lorlatra.ELLAVEX.ViewModels
{
    public class ELLAVEXViewModel : ViewModel
    {
        /// <summary>
        /// This is kept so SetLockText can read BoardInfo after the constructor returns.
        /// </summary>
        private IBoardState _state;

        public ELLAVEXViewModel(INavigationService navigationService, IAppEvent appEvent, IBoardState state, ILocalHost localhost, IELLAVEXSettings ellaVexSettings, IELLAVEXState ellaVexState) : base(navigationService)
        {
            //Properties
            Title = "ELLAVEX - " + state.BoardInfo.Name;
            CanBack = true;
            CanClose = true;

            _state = state;
            HasLock = _state.BoardInfo.HasLock;

            // Settings are loaded into the shared state here, so they are already in ellaVexState
            // before any command on this screen can run.
            ellaVexState.Settings = ellaVexSettings.GetSettings();

            // The lock text is set only for boards that have a lock. For other boards, Lock keeps
            // its default null.
            if (HasLock)
            {
                SetLockText();
            }

            //Commands
            CloseCommand = ReactiveCommand.Create(() => {
                appEvent.OnEvent.Execute(AppEventType.ResetApp);
            });

            StartConfiguration = ReactiveCommand.Create(() =>
            {
                if (IsBusy == false)
                {
                    // This navigation is not awaited and IsBusy is not set, so a second tap during
                    // navigation is not blocked by this check.
                    navigationService.NavigateAsync(ELLAVEXViewType.ConfigurationMenu);
                }
            });

            UpdateFirmware = ReactiveCommand.Create(() =>
            {
                if (IsBusy == false)
                {
                    navigationService.NavigateAsync(NrfViewType.UpdateFirmware);
                }
            });

            Help = ReactiveCommand.Create(async () =>
            {
                if (IsBusy == false)
                {
                    await navigationService.NavigateAsync(ELLAVEXViewType.Help);
                }
            });

            ResetToDefault = ReactiveCommand.Create(async () =>
            {
                if (IsBusy == false)
                {
                    // IsBusy stays true for the whole reset, blocking the other commands on this
                    // screen until the board answers or the reset fails.
                    IsBusy = true;
                    try
                    {
                        await ellaVexState.Board.Reset();
                    }
                    finally
                    {
                        IsBusy = false;
                    }
                }
            });

            LockCommand = ReactiveCommand.Create(async () =>
            {
                try
                {
                    if (IsBusy == false)
                    {
                        IsBusy = true;

                        CvResult<bool> lockStatus = await ellaVexState.Board.GetLockStatus();

                        // If the status read does not succeed, neither Lock nor UnLock is sent,
                        // but the label is still refreshed below.
                        if(lockStatus.Result == CvResultType.Success)
                        {
                            if(lockStatus.Value == true)
                            {
                                // A locked board is unlocked. Locked then comes from a fresh
                                // status read rather than being assumed false, and BoardInfo is
                                // passed to the local host with "BoardsModule_Boards".
                                if(await ellaVexState.Board.UnLock())
                                {
                                    state.BoardInfo.Locked = (await ellaVexState.Board.GetLockStatus()).Value;
                                    localhost.Update(state.BoardInfo, "BoardsModule_Boards");
                                }
                            } 
                            else
                            {
                                // This is the mirror case: an unlocked board is locked, then its
                                // status is read back and stored the same way.
                                if (await ellaVexState.Board.Lock())
                                {
                                    state.BoardInfo.Locked = (await ellaVexState.Board.GetLockStatus()).Value;
                                    localhost.Update(state.BoardInfo, "BoardsModule_Boards");
                                }
                            }
                        }

                        // This runs after either branch, or after neither, so the button text
                        // always follows BoardInfo.Locked.
                        SetLockText();

                        IsBusy = false;
                    }
                }
                catch
                {
                    // An exception from any board call clears IsBusy so the screen's commands work
                    // again. The exception is swallowed and SetLockText is skipped.
                    IsBusy = false;
                }
            });
        }

        //Methods
        void SetLockText()
        {
            // The label names the action the button will take. If Locked is true it shows the
            // unlock text; if false, the lock text.
            Lock = _state.BoardInfo.Locked ? LanguageProvider.Get(TextType.BoardUnLock) : LanguageProvider.Get(TextType.BoardLock);
        }

        //Properties
        [Reactive]
        public string Status { get; set; }

        [Reactive]
        public string Action { get; set; }

        [Reactive]
        public string Lock { get; set; }

        [Reactive]
        public bool CanReset { get; set; }

        [Reactive]
        public bool HasLock { get; set; }

        //Commands
        public ICommand StartConfiguration { get; }
        public ICommand UpdateFirmware { get; }
        public ICommand ResetToDefault { get; }
        public ICommand Help { get; }
        public ICommand LockCommand { get; }

        //Navigation
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
        }

        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            base.OnNavigatedFrom(parameters);
        }
    }
}
