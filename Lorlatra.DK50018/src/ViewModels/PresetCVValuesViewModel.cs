/*
 * Shows firmware information for the board currently selected in the board state and lets the user
 * check it for updates. The constructor reads the firmware list stored under "NRF_Firmwares" on
 * the local host and keeps the entry whose Version matches the board's firmware. The check command
 * passes that entry to the firmware collection and turns the answer into NotificationText. Both
 * commands work only when IsBusy is clear, and they set it while they run.
 */
using System;
using System.Linq;
using System.Windows.Input;
using Acr.UserDialogs;
using Lorlatra.Board.State;
using Lorlatra.Common.Models;
using Lorlatra.DK50018.Collections;
using Lorlatra.DK50018.Types;
using Lorlatra.Layout.Board;
using Lorlatra.Layout.CloudHost;
using Lorlatra.Layout.Core;
using Lorlatra.Layout.Extentions;
using Lorlatra.Layout.MarkupExtension;
using Lorlatra.Layout.State;
using Lorlatra.Layout.Types;
using Lorlatra.Layout.ViewModels;
using Lorlatra.Nrf.Collections;
using Prism.Navigation;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Lorlatra.DK50018.ViewModels
{
    public class PresetCVValuesViewModel : ViewModel
    {
        public PresetCVValuesViewModel(INavigationService navigationService, ILocalHost host, IAppEvent appEvent, IBoardState state, IUserDialogs dialogs, FirmwareCollection firmwareCollection, DK50018ConfigurationCollection configCollection) : base(navigationService)
        {
            FirmwareCollection = firmwareCollection;

            Title = LanguageProvider.Get(TextType.About);
            CanBack = true;
            CanClose = true;

            CloseCommand = ReactiveCommand.Create(() =>
            {
                appEvent.OnEvent.Execute(AppEventType.Navigating);
            });

            var firmwares = host.GetList<FirmwareModel>("NRF_Firmwares");

            var firmwareVersion = state.SelectedBoard.BoardInfo.Firmware;
            // CurrentFirmware stays null when no entry's Version text equals the board firmware's
            // ToString() exactly. The comparison is ordinal and case-sensitive, so "1.2" and
            // "1.2.0" do not match.
            CurrentFirmware = firmwares.FirstOrDefault(i => string.Equals(i.Version, firmwareVersion.ToString()));

            CheckForUpdatesCommand = ReactiveCommand.Create(async () =>
            {
                // While IsBusy is set, a repeated tap does nothing, so only one check runs at a
                // time.
                if (!IsBusy)
                {
                    IsBusy = true;

                    var result = await FirmwareCollection.CheckCurrectFirmware(CurrentFirmware);
                    // Only a successful request changes NotificationText. Any other result leaves
                    // the previous text on screen.
                    if (result.Result == RequestResultType.Success)
                    {
                        // A successful result with a null value means no newer firmware was found.
                        // Any non-null value means an update is available.
                        if (result.Value == null)
                        {
                            NotificationText = LanguageProvider.Get(TextType.BoardFirmware_BoardIsUpToDate);
                        }
                        else
                        {
                            NotificationText = LanguageProvider.Get(TextType.BoardFirmware_NewBoardFirmwareAvailable);
                        }
                    }

                    IsBusy = false;
                }
            });

            DownloadCommand = ReactiveCommand.Create(async () =>
            {
                if (!IsBusy)
                {
                    IsBusy = true;
                    foreach (PresetType item in Enum.GetValues(typeof(PresetType)))
                    {
                    }
                    IsBusy = false;
                }
            });
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
        }

        /// <summary>
        /// Both fields are assigned once, in the constructor. CheckForUpdatesCommand reads them
        /// later.
        /// </summary>
        Lorlatra.Nrf.Collections.FirmwareCollection FirmwareCollection;
        Lorlatra.Common.Models.FirmwareModel CurrentFirmware;

        [Reactive]
        public string NotificationText { get; set; }
        public ICommand CheckForUpdatesCommand { get; }
        public ICommand DownloadCommand { get; }
    }
}
