/*
 * Shows the saved boards grouped by type and marks each one online while the board host's scan
 * reports it. OnNavigatedTo rebuilds the groups, loads the firmware list, then starts a scan. Each
 * change to the scan collection updates the Online, lock and firmware flags on matching items.
 * OnDisappearing detaches that handler and stops scanning. Selecting an item, or reading the NFC
 * tag of a known board, puts the matching scan result and saved record into the shared board state
 * and raises BoardSelected; a tag for an unknown board prompts for a name and saves it. Most
 * commands and the NFC handler check and set IsBusy so they do not overlap.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel.Design;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Lorlatra.Board.Collections;
using Lorlatra.Board.Extentions;
using Lorlatra.Board.Models;
using Lorlatra.Board.State;
using Lorlatra.Board.Types;
using Lorlatra.Board.ViewModels.Items;
using Lorlatra.Common.Models;
using Lorlatra.Layout.Board;
using Lorlatra.Layout.Core;
using Lorlatra.Layout.Extentions;
using Lorlatra.Layout.MarkupExtension;
using Lorlatra.Layout.Models;
using Lorlatra.Layout.State;
using Lorlatra.Layout.Types;
using Lorlatra.Layout.ViewModels;
using Plugin.BluetoothLE;
using Plugin.NFC;
using Prism.Navigation;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Xamarin.Forms;
using TextType = Lorlatra.Layout.Types.TextType;

namespace Lorlatra.Board.ViewModels
{
    public class BoardsViewModel : ViewModel
    {

        private IBoardHost _boardHost;
        private IBoardState _boardState;
        private BoardInfoCollection _boardsCollection;
        bool scanStarted;
        /// <summary>
        /// Holds demo scan results built by AddScanResult; DemoDevice reads only its first entry.
        /// </summary>
        IList<ScanResultViewModel> scanResultstest = new List<ScanResultViewModel>();

        #region Fields
        /// <summary>
        /// Its token is passed to the Task.Run in StartScan.
        /// </summary>
        private CancellationTokenSource CancellationTokenSource;
        /// <summary>
        /// Filled in OnNavigatedTo from SynchronizeCollection and passed to IsNotLastFirmware
        /// whenever a scan event updates a board.
        /// </summary>
        private List<FirmwareModel> firmwareList;
        private CancellationToken cancellationToken;
        private Picker picker;
        #endregion
        #region Properties     
        /// <summary>
        /// One group per board type, rebuilt by InitBoardGroups; the scan handler edits the items
        /// inside the groups in place rather than replacing them.
        /// </summary>
        public ObservableCollection<BoardGroupViewModel> BoardGroups { get; } = new ObservableCollection<BoardGroupViewModel>();
        #endregion

        public BoardsViewModel(
            INavigationService navigationService,
            IAppEvent appEvent,
            IBoardState boardState,
            BoardInfoCollection boardsCollection,
            IBoardHost boardHost,
            IUserDialogs dialogs,
            INfc nfc

            ) : base(navigationService)
        {
            CancellationTokenSource = new CancellationTokenSource();
            cancellationToken = CancellationTokenSource.Token;

            Title = LanguageProvider.Get(TextType.PageBoardsTitle);
            CanBack = true;
            _boardHost = boardHost;
            _boardState = boardState;
            _boardsCollection = boardsCollection;
            scanStarted = false;


            #region Commands
            // The IsBusy guard keeps repeated taps from starting a second navigation while one is
            // awaited; IsBusy is cleared once NavigateAsync completes.
            AddCommand = ReactiveCommand.Create(async () =>
            {
                if (!IsBusy)
                {
                    IsBusy = true;
                    await navigationService.NavigateAsync(BoardViewType.AddBoard);
                    IsBusy = false;
                }

            });
            // Same guard as AddCommand, applied to opening the edit page.
            EditCommand = ReactiveCommand.Create(async () => 
            {
                if (!IsBusy)
                {
                    IsBusy = true;
                    await navigationService.NavigateAsync(BoardViewType.EditBoard);
                    IsBusy = false;
                }

            });
            // Checks IsBusy but does not set it, so it only refuses to fire while another guarded
            // action is running.
            GetSwitchBoardCommand = ReactiveCommand.Create(async () =>           
            {
                if (!IsBusy)
                {
                    appEvent.OnEvent.Execute(AppEventType.OpenMainSwitchBoard);
                }
                
            });
            // When a check fails, the command shows an alert and leaves NfcIsStarted unchanged;
            // when CrossNFC.IsSupported is false, nothing is shown. IsBusy is cleared at the end
            // on every path.
            NfcStartCommand = ReactiveCommand.Create(async () =>
            {
                if (!IsBusy)
                {
                    IsBusy = true;
                    if (CrossNFC.IsSupported)
                    {
                        if (!CrossNFC.Current.IsAvailable)
                        {
                            await dialogs.AlertAsync(LanguageProvider.Get(TextType.NfcIsNotAvailable));
                        } 
                        else
                        {
                            // The current enabled state is stored so the stop command and the
                            // status-change handler work from the same value.
                            NfcIsEnabled = CrossNFC.Current.IsEnabled;
                            if (!NfcIsEnabled)
                            {
                                await dialogs.AlertAsync(LanguageProvider.Get(TextType.PageBoardMessageNfcNotEnabled));
                            }
                            else
                            {
                                // On iOS only the flag is set and nfc.EnableAsync is not called
                                // here. On other platforms NfcIsStarted becomes true only after
                                // EnableAsync succeeds; if it throws, the exception's message is
                                // shown instead.
                                if (Device.RuntimePlatform == Device.iOS)
                                {
                                    NfcIsStarted = true;
                                    dialogs.Toast(LanguageProvider.Get(TextType.PageBoardMessageNfcStart), TimeSpan.FromSeconds(1));
                                }
                                else
                                {
                                    try
                                    {
                                        await nfc.EnableAsync();
                                        NfcIsStarted = true;
                                        dialogs.Toast(LanguageProvider.Get(TextType.PageBoardMessageNfcStart), TimeSpan.FromSeconds(1));
                                    }
                                    catch (Exception ex)
                                    {
                                        await dialogs.AlertAsync(ex.Message);
                                    }
                                    
                                }
                            }
                            
                        }
                    }
                    IsBusy = false;
                }
            });

            NfcStopCommand = ReactiveCommand.Create(async () =>                           
            {
                if (!IsBusy)
                {
                    IsBusy = true;
                    if (CrossNFC.IsSupported)
                    {
                        if (!CrossNFC.Current.IsAvailable)
                        {
                            await dialogs.AlertAsync(LanguageProvider.Get(TextType.NfcIsNotAvailable));
                        }
                        if (!NfcIsEnabled)
                        {
                            await dialogs.AlertAsync(LanguageProvider.Get(TextType.PageBoardMessageNfcNotEnabled));
                        }
                        // As when starting, iOS only clears the flag, while other platforms clear
                        // it after DisableAsync succeeds and show the exception message if it
                        // throws.
                        if (Device.RuntimePlatform == Device.iOS)
                        {
                            NfcIsStarted = false;
                            dialogs.Toast(LanguageProvider.Get(TextType.PageBoardMessageNfcStopped), TimeSpan.FromSeconds(1));
                        }
                        else
                        {
                            try
                            {
                                await nfc.DisableAsync();
                                NfcIsStarted = false;
                                dialogs.Toast(LanguageProvider.Get(TextType.PageBoardMessageNfcStopped), TimeSpan.FromSeconds(1));
                            }
                            catch (Exception ex)
                            {
                                await dialogs.AlertAsync(ex.Message);
                            }
                        }

                    }
                    IsBusy = false;
                }
            });

            // AddScanResult runs on every invocation, before the IsBusy check; the command then
            // makes the first demo result the selected board and raises BoardSelected.
            DemoDevice = ReactiveCommand.Create(async () => {
                AddScanResult("DK50018", "0f8fad5b-d9cb-469f-a165-70867728950e");

                if (!IsBusy)
                {
                    IsBusy = true;
                    if (scanResultstest[0] != null)
                    {
                        var scanResult = scanResultstest[0];
                        boardState.SelectedBoard = scanResult;

                        appEvent.OnEvent.Execute(AppEventType.BoardSelected);
                    }
                    else
                    {
                        dialogs.Toast(LanguageProvider.Get(TextType.PageBoardMessageNotFound));
                    }
                    IsBusy = false;
                }
            });

            // Selection is by Uuid against the host's live scan results, so a board that is saved
            // but not currently found by the scan only produces the not-found toast.
            ItemSelectedCommamd = ReactiveCommand.Create<BoardViewModel, Task>(async x =>
            {
                if (!IsBusy)
                {
                    IsBusy = true;
                    var scanResult = boardHost.ScanResults.FirstOrDefault(r => r.Uuid == x.Uuid);

                    if (scanResult != null)
                    {
                        boardState.SelectedBoard = scanResult;
                        var boardInfo = await _boardsCollection.GetListAsync();
                        // The saved record with the same id becomes the shared BoardInfo, and its
                        // lock flags are overwritten with the values the device just reported.
                        boardState.BoardInfo = boardInfo.Where(i => i.BoardId == scanResult.Uuid).FirstOrDefault();
                        boardState.BoardInfo.Locked = scanResult.BoardInfo.Locked;

                        boardState.BoardInfo.HasLock = scanResult.BoardInfo.HasLock;

                        
                        appEvent.OnEvent.Execute(AppEventType.BoardSelected);
                    }
                    else
                    {
                        dialogs.Toast(LanguageProvider.Get(TextType.PageBoardMessageNotFound));
                    }
                    IsBusy = false;
                }                
            });

            // Unlike the other commands this one does not check or set IsBusy.
            RefreshScanCommand = ReactiveCommand.Create(async () =>
            {
                await StartScan();
            });
            #endregion

            #region Subscribe
            // Keeps NfcIsEnabled in step with status changes the plugin reports after the start
            // command has read it.
            Plugin.NFC.CrossNFC.Current.OnNfcStatusChanged += (isEnabled) =>
            {
                NfcIsEnabled = isEnabled;
            };

            // A tag is handled only while NfcIsStarted is true. The flag is cleared first, so each
            // start handles at most one tag, and later tags are ignored until the user starts
            // again.
            Plugin.NFC.CrossNFC.Current.OnMessageReceived += async (tagInfo) =>
            {
                if(!IsBusy)
                {
                    IsBusy = true;
                    if (NfcIsStarted)
                    {
                        NfcIsStarted = false;
                        // This early return needs its own IsBusy reset because it skips the reset
                        // at the end of the handler.
                        if (tagInfo == null)
                        {
                            await dialogs.AlertAsync(LanguageProvider.Get(TextType.PageBoardMessageNfcNoTag));
                            IsBusy = false;
                            return;
                        }

                        if (!tagInfo.IsSupported)
                        {
                            await dialogs.AlertAsync(LanguageProvider.Get(TextType.PageBoardMessageNfcNotSupported), "NFC");
                        }
                        else if (tagInfo.IsEmpty)
                        {
                            await dialogs.AlertAsync(LanguageProvider.Get(TextType.PageBoardMessageNfcEmpty), "NFC");
                        }
                        else
                        {
                            // A null result from ToBoardInfo means the tag content is not board
                            // data; otherwise its Address is cast to Guid and used as the board
                            // id.
                            var info = tagInfo.ToBoardInfo();
                            if (info == null)
                            {
                                await dialogs.AlertAsync(LanguageProvider.Get(TextType.PageBoardMessageNfcNotSupportedInfo), "NFC");
                            }
                            else
                            {
                                var uuid = (Guid)info.Address;
                                var boardInfo = (await boardsCollection.GetListAsync()).FirstOrDefault(y => y.BoardId == uuid);

                                // An unknown id is saved with the typed name and the tag's board
                                // type. The groups are then rebuilt and a new scan is started so
                                // the new entry can be marked online.
                                if (boardInfo == null)
                                {
                                    PromptResult input = await dialogs.PromptAsync(LanguageProvider.Get(TextType.PageBoardsTitle), LanguageProvider.Get(TextType.PageBoardEditDescription), inputType: InputType.Default);

                                    if (input.Ok)
                                    {
                                        if (string.IsNullOrEmpty(input.Text))
                                        {
                                            await dialogs.AlertAsync(LanguageProvider.Get(TextType.PageBoardMessageMissingName), LanguageProvider.Get(TextType.Warning));
                                        }
                                        else
                                        {
                                            BoardInfoModel bim = new BoardInfoModel
                                            {
                                                BoardId = uuid,
                                                Type = info.Board,
                                                Name = input.Text
                                            };


                                            boardState.BoardInfo = await boardsCollection.AddAsync(bim);

                                            appEvent.OnEvent.Execute(AppEventType.BoardInfoAddedFromNfc);
                                            await InitBoardGroups();
                                            await StartScan();
                                        }

                                    }
                                }
                                else
                                {
                                    // A known id also needs a live scan result; here the saved
                                    // record is used as is, without copying lock flags from the
                                    // scan.
                                    var scanResult = boardHost.ScanResults.FirstOrDefault(r => r.Uuid == uuid);
                                    if (scanResult != null)
                                    {
                                        boardState.SelectedBoard = scanResult;
                                        boardState.BoardInfo = boardInfo;
                                        appEvent.OnEvent.Execute(AppEventType.BoardSelected);
                                    }
                                    else
                                    {
                                        dialogs.Toast(LanguageProvider.Get(TextType.PageBoardMessageNotFound));
                                    }
                                }
                            }

                        }
                    }
                    IsBusy = false;
                }
            };
            #endregion
        }

        /// <summary>
        /// Wraps debug device objects with the given name and parsed Guid in a scan result view
        /// model; Guid.Parse throws on a string that is not a valid Guid.
        /// </summary>
        private void AddScanResult(string name, string uuid)
        {
            var scanR = new ScanResultViewModel();
            scanR.TrySet(new Mock.DebugScanResult(new Mock.DebugDevice(name, Guid.Parse(uuid))));
            scanResultstest.Add(scanR);
        }
        /// <summary>
        /// Matches each added or removed scan result to board items by Uuid across all groups. An
        /// add marks the item online and a remove marks it offline; both copy the lock flags and
        /// the firmware flag from the result. Other actions such as Reset leave items unchanged,
        /// and entries that are not ScanResultViewModel are skipped. Any exception thrown during
        /// the walk is discarded, which leaves the items already updated as they are.
        /// </summary>
        private void ScanResults_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            try
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    foreach (var item in e.NewItems)
                    {
                        var scanResult = item as ScanResultViewModel;
                        if (scanResult != null)
                        {                            
                            foreach (var group in this.BoardGroups)
                            {
                                foreach (var board in group.Items)
                                {                                    
                                    if (board.Uuid == scanResult.Uuid)
                                    {
                                        board.Online = true;
                                        board.Locked = scanResult.BoardInfo.Locked;

                                        board.HasLock = scanResult.BoardInfo.HasLock;
                                        board.IsLastFirmware = _boardsCollection.IsNotLastFirmware(firmwareList, scanResult);
                                    }
                                }
                            }
                        }
                    }
                }
                if (e.Action == NotifyCollectionChangedAction.Remove)
                {
                    foreach (var item in e.OldItems)
                    {
                        var scanResult = item as ScanResultViewModel;
                        if (scanResult != null)
                        {
                            foreach (var group in this.BoardGroups)
                            {
                                foreach (var board in group.Items)
                                {
                                    if (board.Uuid == scanResult.Uuid)
                                    {                                        
                                        board.Online = false;
                                        board.Locked = scanResult.BoardInfo.Locked;
                                        board.HasLock = scanResult.BoardInfo.HasLock;
                                        board.IsLastFirmware = _boardsCollection.IsNotLastFirmware(firmwareList, scanResult);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {            
            _boardHost.ShowMyDevices = true;
            base.OnNavigatedTo(parameters);

            // A connection still open from a previously selected board is cancelled before the
            // page rebuilds its list.
            if (_boardState.SelectedBoard != null)
            {
                if (_boardState.SelectedBoard.Device.Status == ConnectionStatus.Connected)
                {
                    _boardState.SelectedBoard.Device.CancelConnection();
                }

            }

            // The order matters: the groups must exist and firmwareList must be loaded before
            // StartScan attaches the handler that reads both.
            await InitBoardGroups();
            firmwareList = await _boardsCollection.SynchronizeCollection();
            await StartScan();

            // Storage permission is checked and requested after scanning starts; the result of the
            // request is not used here.
            var status = await Plugin.Permissions.CrossPermissions.Current.CheckPermissionStatusAsync<Plugin.Permissions.StoragePermission>();
            if (status != Plugin.Permissions.Abstractions.PermissionStatus.Granted)
            {
                await Plugin.Permissions.CrossPermissions.Current.RequestPermissionAsync<Plugin.Permissions.StoragePermission>();
            }



        }
        /// <summary>
        /// Marks every item offline, stops any running scan and starts a fresh one on a thread-pool
        /// task. Subscribe is guarded by the subscribed flag, so calling it both before and after
        /// the scan attaches the handler only once.
        /// </summary>
        async Task StartScan()
        {
            Subscribe(); // Start Channel subsribe
            ClearBoards();
            scanStarted = true;
            _boardHost.StopScan();
            await Task.Run(async () =>
            {
                await _boardHost.StartScan();
            }, cancellationToken);
            Subscribe(); // Start Channel subsribe
        }

        /// <summary>
        /// Rebuilds groups from the saved list, one group per board type in the order types first
        /// appear. Every item starts offline and without the new-firmware mark until a scan event
        /// updates it.
        /// </summary>
        async Task InitBoardGroups()
        {
            BoardGroups.Clear();
            var infos = await _boardsCollection.GetListAsync();
            foreach (var info in infos)
            {
                var boardGroup = BoardGroups.FirstOrDefault(x => x.BoardType == info.Type);
                if (boardGroup == null)
                {
                    // Each group gets this view model's selection command, so tapping any item in
                    // it runs ItemSelectedCommamd with that item.
                    boardGroup = new BoardGroupViewModel
                    {
                        Name = string.Format("{0}", info.Type),
                        BoardType = info.Type,
                        ItemSelectedCommamd = ItemSelectedCommamd
                    };

                    BoardGroups.Add(boardGroup);
                }
                
                // The image is chosen from the board type. Locked is left unset here and is filled
                // only by the scan handler.
                boardGroup.Items.Add(new BoardViewModel
                {
                    ImageUrl = ImageFactory.GetImage(info.Type),
                    Name = info.Name,
                    Uuid = info.BoardId,
                    Online = false,
                    HasLock = info.HasLock,
                    IsLastFirmware = false
                });
            }
        }
        /// <summary>
        /// Only Online is reset; the lock and firmware flags keep their last values until the next
        /// scan event for that board.
        /// </summary>
        void ClearBoards()
        {
            foreach(var grouo in BoardGroups)
            {
                foreach(var board in grouo.Items)
                {
                    board.Online = false;
                }
            }
        }
        /// <summary>
        /// The handler is detached before the scan stops, so scan changes after leaving the page no
        /// longer touch the groups; StartScan attaches it again on return.
        /// </summary>
        public override void OnDisappearing()
        {
            base.OnDisappearing();
            Unsubscribe();
            _boardHost.StopScan();
        }

        #region Subscribe 4 new Device
        /// <summary>
        /// The subscribed flag makes attaching idempotent, so the handler is never added twice and
        /// one Unsubscribe call fully detaches it.
        /// </summary>
        void Subscribe()
        {
            if (!subscribed)
            {
                _boardHost.ScanResults.CollectionChanged += ScanResults_CollectionChanged;
                subscribed = true;
            }
        }
        void Unsubscribe()
        {
            if (subscribed)
            {
                _boardHost.ScanResults.CollectionChanged -= ScanResults_CollectionChanged;
                subscribed = false;
            }
        }
        #endregion

        /// <summary>
        /// True while ScanResults_CollectionChanged is attached to the host's ScanResults.
        /// </summary>
        bool subscribed;

        [Reactive]
        public bool NfcIsStarted { get; set; }

        [Reactive]
        public bool NfcIsEnabled { get; set; }
        public ICommand ItemSelectedCommamd { get; }

        public ICommand AddCommand { get; }
        public ICommand EditCommand { get; }
        
        public ICommand NfcStartCommand { get; }
        public ICommand NfcStopCommand { get; }        
        public ICommand RefreshScanCommand { get; }

        public ICommand GetSwitchBoardCommand { get; }
        public ICommand DemoDevice { get; }
    }
}
