/*
 * Backs the settings page that shows and saves the board's sensitivity, address and output. On
 * navigation it reads the three values from the board held in IELLAVEXState. The save command
 * writes only what changed, then either rolls the fields back or stores the new values in the
 * shared state and in Preferences. Loading and saving both keep each bound property and its
 * lowercase copy in step.
 */
using System;
using System.Collections.Generic;
using Lorlatra.Board.State;
using Lorlatra.ELLAVEX.Settings;
using Lorlatra.ELLAVEX.State;
using Lorlatra.Layout.Core;
using Lorlatra.Layout.MarkupExtension;
using Lorlatra.Layout.Models;
using Lorlatra.Layout.State;
using Lorlatra.Layout.Types;
using Lorlatra.Layout.ViewModels;
using Prism.Navigation;
using ReactiveUI.Fody.Helpers;

namespace Lorlatra.ELLAVEX.ViewModels
{
    public class SettingsViewModel : ViewModel
    {
        #region Properties

        private IELLAVEXState ELLAVEXState;

        [Reactive]
        public string Status { get; set; }

        [Reactive]
        public string Action { get; set; }

        [Reactive]
        public bool CanPreview { get; set; }

        [Reactive]
        public byte Sensitivity { get; set; }

        [Reactive]
        public ushort Address { get; set; }

        [Reactive]
        public byte Output { get; set; }

        /// <summary>
        /// Lowercase copies hold the values last read from or saved to the board, so Save can tell
        /// which fields the user changed and can roll back on failure.
        /// </summary>
        private byte sensitivity { get; set; }

        private ushort address { get; set; }

        private byte output { get; set; }

        public List<byte> Outputs { get; }

        public int MinSensitivity { get; }

        public int MaxSensitivity { get; }

        public int MinAddress { get; }

        public int MaxAddress { get; }

        /// <summary>
        /// Collects the outcome of every write in one save; it is reset at the start of each save.
        /// </summary>
        private bool Error;

        #endregion


        #region Commands

        public System.Windows.Input.ICommand SaveCommand { get; }

        #endregion

        public SettingsViewModel(INavigationService navigationService, IAppEvent appEvent, IBoardState state, IELLAVEXState ellaVexState, ILocalHost localHost, IELLAVEXSettings ellaVexSettings) : base(navigationService)
        {
            CanPreview = true;

            // Seventeen choices, 0 to 128 in steps of 8; MinSensitivity and MinAddress are never
            // set and stay 0, so the ranges are 0 to 31 and 0 to 2048.
            Outputs = new List<byte> { 0, 8, 16, 24, 32, 40, 48, 56, 64, 72, 80, 88, 96, 104, 112, 120, 128 };

            MaxSensitivity = 31;

            MaxAddress = 2048;

            ELLAVEXState = ellaVexState;
            Title = LanguageProvider.Get(TextType.AM_SETTINGS);
            CanBack = true;
            CanClose = true;
            CloseCommand = ReactiveUI.ReactiveCommand.Create(() =>
            {

                // Close raises the app-wide CloseMenu event instead of using the navigation
                // service.
                appEvent.OnEvent.Execute(AppEventType.CloseMenu);
            });

            // The async lambda runs as a fire-and-forget action, so the IsBusy check is what keeps
            // a second tap from starting another save while writes are still pending.
            SaveCommand = ReactiveUI.ReactiveCommand.Create(async () =>
              {
                  if (!IsBusy)
                  {
                      try
                      {
                          IsBusy = true;
                          Error = false;
                          if (address != Address)
                          {
                              var x = await ellaVexState.Board
                                  .WriteAddress(Address);
                              Error |= !x;

                          }

                          if (output != Output)
                          {
                              var x = await ellaVexState.Board
                                  .WriteInpoutCount(Output);

                              Error |= !x;
                          }

                          // Sensitivity is written whenever any of the three values changed;
                          // changing only Address from 3 to 7 sends WriteAddress(7) and then
                          // WriteSencitivity with the unchanged sensitivity. With nothing changed
                          // no write happens, Error stays false and the save is still reported as
                          // saved.
                          if (address != Address || output != Output || sensitivity != Sensitivity)
                          {
                              var x = await ellaVexState.Board
                                  .WriteSencitivity(Sensitivity);

                              Error |= !x;
                          }

                          // One failed write makes the save count as failed, and the fields are
                          // reset to the last values read or saved, even where some writes already
                          // reached the board.
                          if (Error)
                          {
                              Address = address;
                              Output = output;
                              Sensitivity = sensitivity;
                              Status = LanguageProvider.Get(TextType.BM_SETTINGS_NOT_SAVED);
                          }
                          else
                          {
                              ellaVexState.Settings.Address = this.Address;
                              ellaVexState.Settings.Output = this.Output;
                              ellaVexState.Settings.Sensitivity = this.Sensitivity;
                              ellaVexSettings.SetSettings(Sensitivity, Address, Output);
                              // The board now holds these values: the next save compares with
                              // them and a failed one rolls back to them.
                              address = Address;
                              output = Output;
                              sensitivity = Sensitivity;
                              Status = LanguageProvider.Get(TextType.BM_SETTINGS_SAVED);
                          }

                          IsBusy = false;
                      }
                      catch
                      {
                          // A thrown exception skips the rollback, so the fields keep the user's
                          // edits and the lowercase copies keep the board's last values.
                          Status = LanguageProvider.Get(TextType.BM_SETTINGS_NOT_SAVED);
                          IsBusy = false;
                      }
                  }
              });
        }

        public async override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            Status = "";
            Action = "";


            // The reads run one after another; a failed read leaves that property and its copy as
            // they were, 0 on a fresh view model, and a later save compares against that value.
            var sensitivityRes = await ELLAVEXState.Board.ReadSencetivity();
            if (sensitivityRes.Result == CvResultType.Success)
            {
                // Setting both from the same read makes the fields start unchanged, so a save
                // right after loading writes nothing to the board.
                sensitivity = Sensitivity = sensitivityRes.Value;
            }

            var addressRes = await ELLAVEXState.Board.ReadAddress();
            if (addressRes.Result == CvResultType.Success)
            {
                address = Address = addressRes.Value;
            }

            var inputCountRes = await ELLAVEXState.Board.ReadInputCount();
            if (inputCountRes.Result == CvResultType.Success)
            {
                // The input count read from the board is what the page shows and later saves as
                // Output.
                output = Output = inputCountRes.Value;
            }
        }
    }
}
