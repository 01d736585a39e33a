/*
 * Drives a firmware update for the board held in the board state. It shows the board's address and
 * versions and lists firmware matching its board type and hardware major version, newest first. It
 * downloads the chosen image and passes its path and the device to the DFU service. The DFU
 * service reports back through four events: their handlers set Status and Progress, and on
 * completion or error they detach, reset the busy flags and navigate away. On each visit the local
 * list is shown first, then a synchronize replaces it with the fetched list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Lorlatra.Board.State;
using Lorlatra.Common.Models;
using Lorlatra.Layout.MarkupExtension;
using Lorlatra.Layout.Types;
using Lorlatra.Layout.ViewModels;
using Lorlatra.Nrf.Collections;
using Lorlatra.Nrf.NrfDfu;
using Plugin.BluetoothLE;
using Prism.Navigation;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Xamarin.Forms;
using TextType = Lorlatra.Layout.Types.TextType;

namespace Lorlatra.Nrf.ViewModels
{
    public class UpdateFirmwareViewModel : ViewModel
    {
        private FirmwareCollection _firmwareCollection;
        private static Boolean FirstLaunch = false;
        private IBoardState _state;
        private IUserDialogs _dialogs;
        private IDfu _dfu;

        [Reactive]
        public IList<FirmwareModel> Firmwares { get; set; }
        [Reactive]
        public FirmwareModel SelectedFirmware { get; set; }
        [Reactive]
        public Double Progress { get; set; }
        [Reactive]
        public String Status { get; set; }
        /// <summary>
        /// Every assignment in this class sets InProgress and OutProgress as opposites, so a view
        /// can bind either one.
        /// </summary>
        [Reactive]
        public Boolean InProgress { get; set; }
        [Reactive]
        public Boolean OutProgress { get; set; }
        [Reactive]
        public String FirmwareVersion { get; set; }
        [Reactive]
        public String HardwareVersion { get; set; }
        [Reactive]
        public String MacAddress { get; set; }
        /// <summary>
        /// Set only by the synchronize command, from the first entry of the list sorted newest
        /// first.
        /// </summary>
        [Reactive]
        public String LastFirmwareVersion { get; set; }

        public ICommand SubmitCommand { get; }
        public ICommand SynchronizeCommand { get; }

        public ICommand FirmwareSelectedCommand { get; }

        public UpdateFirmwareViewModel(
            INavigationService navigationService,
            IBoardState state,
            IUserDialogs dialogs,
            FirmwareCollection firmwareCollection,
            IDfu dfu) : base(navigationService)
        {
            // InProgress starts false, so OutProgress is set to match.
            OutProgress = true;

            Title = LanguageProvider.Get(TextType.FirmwareUpdate);
            CanBack = true;

            _state = state;
            _dialogs = dialogs;
            _firmwareCollection = firmwareCollection;
            _dfu = dfu;

            // Handlers are attached per instance and taken off the singleton service when the
            // update ends or the page goes (Detach), so a later visit's update runs them once.
            dfu.OnProgressChanged += Dfu_ProgressChanged;
            dfu.OnInitChange += Dfu_InitChange;
            dfu.OnError += Dfu_OnError;
            dfu.OnComplete += Dfu_OnComplete;

            // The connection is asked for as soon as the page is built, before any firmware is
            // chosen, so StartDFU later gets a device that is connecting or connected.
            if( !_state.SelectedBoard.Device.IsConnected() )
            {
                _state.SelectedBoard.Device.Connect( new Plugin.BluetoothLE.ConnectionConfig() { AutoConnect = false} );
            }
            

            SubmitCommand = ReactiveCommand.Create(async () =>
            {
                try
                {
                    FirstLaunch = true;

                    // Guards against a second download and flash while one runs; InProgress is set
                    // before the download.
                    if (InProgress)
                    {
                        return;
                    }

                    // With no firmware selected, the command does nothing.
                    if ( SelectedFirmware != null )
                    {
                        Status = LanguageProvider.Get( TextType.DownloadingFirmware );
                        InProgress = true;
                        OutProgress = false;

                        // A false result takes the else branch, which treats it as no internet and
                        // tells the user.
                        Boolean success = await _firmwareCollection.DownloadCollection( SelectedFirmware );

                        if ( success ) 
                        {
                            // GetPath gives the local file of the image just downloaded, which is
                            // what StartDFU flashes.
                            String firmwarePath = _firmwareCollection.GetPath( SelectedFirmware );

                            // A flash that does not start leaves the view idle again.
                            if ( !dfu.StartDFU( firmwarePath, _state.SelectedBoard.Device) )
                            {
                                InProgress = false;
                                OutProgress = true;
                            }
                        }
                        else
                        {
                            InProgress = false;
                            OutProgress = true;
                            dialogs.Alert( LanguageProvider.Get( TextType.ConnectInternet ) );
                        }
                        // Cleared once StartDFU returns or the download fails; later status text
                        // comes from the DFU event handlers.
                        Status = "";
                    }
                }
                catch(Exception ex)
                {
                    // An exception in the download or in StartDFU only resets the busy flags, so
                    // the user can submit again; no message is shown.
                    InProgress = false;
                    OutProgress = true;
                }
            });

            SynchronizeCommand = ReactiveCommand.Create(async () => 
            {
                Status = LanguageProvider.Get( TextType.UpdateFirmwareSynchronize );

                var response = await _firmwareCollection.SynchronizeCollection();

                // NoInternet gets the response's own error message; a null value with any other
                // result is treated as a connection problem too.
                if (response.Result == RequestResultType.NoInternet)
                {
                    response.ShowErrorMessage( dialogs );
                }
                else if (response.Value != null)
                {
                    var info = _state.SelectedBoard.BoardInfo;

                    // Keeps entries whose board and hardware major match the board. With
                    // VersionComparer, "1.10.0" sorts before "1.9.2", where plain string order
                    // would put "1.9.2" first.
                    this.Firmwares = response.Value.Where( x =>x.BoardType == info.Board 
                        && x.HardwareVersionMajor == info.Hardware.Major )
                        .OrderByDescending( x => x.Version, new VersionComparer())
                        .ToList();
                    
                    if (Firmwares.Count > 0)
                    {
                        // The first entry after the descending sort, so it holds the highest
                        // matching version.
                        LastFirmwareVersion = Firmwares[0].Version;
                    }
                }
                else
                {
                    Status = LanguageProvider.Get( TextType.ConnectInternet );
                }
                Status = "";

                // A collection still marked IsDirty after the sync also gets the connect prompt.
                if (_firmwareCollection.IsDirty)
                {
                    dialogs.Alert( LanguageProvider.Get( TextType.ConnectInternet ) );
                }
            });
        }

        /// <summary>
        /// Detaches first so no later DFU events reach this instance. Then it drops the BLE
        /// connection if it is still up and goes back two pages with the relative "../../" path.
        /// </summary>
        private async void Dfu_OnComplete( Int32 a )
        {
            Detach();
            Status = LanguageProvider.Get( TextType.UpdateFirmwareDone );

            InProgress = false;
            OutProgress = true;

            if (_state.SelectedBoard.Device.Status == Plugin.BluetoothLE.ConnectionStatus.Connected)
            {
                _state.SelectedBoard.Device.CancelConnection();
            }
            await _navigationService.NavigateAsync("../../");
        }

        /// <summary>
        /// The error text from the service is not shown; the user sees the generic failure status
        /// and goes back one page.
        /// </summary>
        private async void Dfu_OnError(String a)
        {
            Detach();
            Status = LanguageProvider.Get( TextType.UpdateFirmwareFail );
            InProgress = false;
            OutProgress = true;

            await _navigationService.GoBackAsync();
        }

        /// <summary>
        /// First phase, labelled (1/2). Progress is a hundredth of a, so 50 becomes 0.5.
        /// </summary>
        private void Dfu_InitChange(Int32 a)
        {
            Status = LanguageProvider.Get( TextType.UpdateFirmwareInstall ) + "(1/2)";
            Progress = 0.01 * a;
        }

        /// <summary>
        /// Transfer phase, labelled (2/2), with the same scaling as the init phase.
        /// </summary>
        private void Dfu_ProgressChanged(Int32 a)
        {
            Status = LanguageProvider.Get( TextType.UpdateFirmwareInstall ) + "(2/2)";
            Progress = 0.01 * a;
        }

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            UpdateBoardInfo();

            // The local list is awaited first so the page fills at once; the sync below then
            // replaces it.
            await UpdateFirmwaresView();

            // Execute starts the sync without waiting for it, so this method returns before the
            // fetched list arrives.
            SynchronizeCommand.Execute( null );
        }

        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            base.OnNavigatedFrom(parameters);
            // Detach can also run from the completion and error handlers. With ordinary event
            // fields, removing a handler that is not attached does nothing, so repeated calls are
            // harmless.
            Detach();
        }

        private void Detach()
        {
            _dfu.OnProgressChanged -= Dfu_ProgressChanged;
            _dfu.OnInitChange -= Dfu_InitChange;
            _dfu.OnError -= Dfu_OnError;
            _dfu.OnComplete -= Dfu_OnComplete;
        }

        /// <summary>
        /// Expects SelectedBoard and its BoardInfo to be set, as the constructor and the list
        /// filters do too.
        /// </summary>
        private void UpdateBoardInfo()
        {
            var info = _state.SelectedBoard.BoardInfo;

            this.MacAddress = info.Address.ToString();
            this.HardwareVersion = info.Hardware.ToString();
            this.FirmwareVersion = info.Firmware.ToString();
        }

        private async Task UpdateFirmwaresView()
        {
            // IsDirty shows a notice that the list comes from local data before the stored list is
            // read.
            if ( _firmwareCollection.IsDirty )
            {
                Status = LanguageProvider.Get( TextType.UpdateFirmwareLocal );
            }
            var response = await _firmwareCollection.GetListAsync();

            var info = _state.SelectedBoard.BoardInfo;

            // Uses the same filter and order as the synchronize command, so the list does not
            // reorder when the fetched one replaces it.
            Firmwares = response.Where( (x)=>x.BoardType == info.Board && x.HardwareVersionMajor == info.Hardware.Major )
                .OrderByDescending( x => x.Version, new VersionComparer() ).ToList();
        }
    }
    /// <summary>
    /// Orders version strings, comparing numerically when both parse as System.Version.
    /// </summary>
    public class VersionComparer : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            // If both can be parsed to a Version, compare them
            if (Version.TryParse(x, out var versionX) && Version.TryParse(y, out var versionY))
            {
                // For "1.2" and "1.10", Version compares minor 2 with 10 and returns a negative
                // value.
                return versionX.CompareTo(versionY);
            }
            // Otherwise, if both are non-empty, do string comparison
            else if (!string.IsNullOrEmpty(x) && !string.IsNullOrEmpty(y))
            {
                // Used when either string fails to parse, for example "1.0-beta", with a
                // culture-sensitive string order. If either is null or empty, the result is 0, so
                // that entry ties with any other.
                return x.CompareTo(y);
            }

            // Otherwise consider them equal
            return 0;
        }
    }
}
