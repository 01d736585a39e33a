/*
 * Drives the switch-board page of a DK50018 board. It lists stored boards that the current
 * Bluetooth scan sees as online and unlocked, switches to a board when it is tapped, reads the
 * board's 16 switch addresses and toggles single addresses. On navigation it rebuilds the board
 * groups from the stored collection, marks boards found in the host's scan results as online,
 * fills BoardVM and restarts the scan. A CollectionChanged handler on the scan results keeps the
 * online flags and BoardVM current while the page is shown, and is detached when the page
 * disappears. IsBusy keeps address taps from overlapping a write or a board read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Input;
using Prism.Navigation;
using Prism.Mvvm;
using Acr.UserDialogs;
using ReactiveUI;
using Xamarin.Essentials;
#region
using Lorlatra.Layout.Models;
using Lorlatra.Layout.Core;
using Lorlatra.Layout.State;
using Lorlatra.Layout.ViewModels;
using Lorlatra.Board.Collections;
using Lorlatra.Board.ViewModels.Items;
using Lorlatra.Board.Models;
using Lorlatra.Board.State;
using Lorlatra.DK50018.State;
using Lorlatra.DK50018.Board;
using Lorlatra.DK50018.Configuration;
using Lorlatra.DK50018.Types;
#endregion
using cfg = Lorlatra.Layout.MarkupExtension.LanguageProvider;

namespace Lorlatra.ViewModels
{
    public class MainSwitchBoard : ViewModel
    {
        /// <summary>
        /// Shared holder of the current board object; address commands always go through its Board
        /// property, which BoardSelectedCommand replaces.
        /// </summary>
        IDK50018State _dK50018State;
        IBoardHost _boardHost;
        BoardInfoCollection _boardsCollection;
        IBoardState _boardState;

        public MainSwitchBoard(INavigationService navigationService,
                                IAppEvent appEvent,
                                IUserDialogs dialogs,
                                ILocalHost localHost,
                                IBoardHost boardHost,
                                IBoardState boardState,
                                BoardInfoCollection boardsCollection,
                                IDK50018State dK50018State
                                ) : base(navigationService)
        {
            _dK50018State = dK50018State;
            _boardHost = boardHost;
            _boardsCollection = boardsCollection; 
            _boardState = boardState;

            // The title is set once in the current language; selecting a board later replaces it
            // with the board's name or an empty string.
            Title = cfg.Get(Layout.Types.TextType.DK50018SwitchBoard);
            CanBack = true;
            CanClose = true;
            CloseCommand = ReactiveCommand.Create(() => {
                // Closing the page is left to whoever handles the BoardClose app event.
                appEvent.OnEvent.Execute(Layout.ViewModels.AppEventType.BoardClose);
            });

            // The 16 address rows must exist before any command can index into Addresses.
            InitAddresses();
            // The parameter is the row index, 0 to 15, and it is used as the AddressType value
            // through a direct cast. For example, tapping row 3 while it is Red marks it selected,
            // sets it to Green and sends SetAddress((AddressType)3, Green).
            AddressSelectedCommand = ReactiveCommand.Create<int, Task>(async(i) => {
                // Taps made while IsBusy is set are dropped, not queued.
                if (IsBusy == false)
                {
                    IsBusy = true;
                    // The row is flipped before the command is sent, so the view changes at once;
                    // the catch block flips it back.
                    Addresses[i].IsSelected = !Addresses[i].IsSelected;
                    Addresses[i].CommandType = Addresses[i].IsSelected ? AddressCommandType.Green : AddressCommandType.Red;
                    AddressType addressType = (AddressType)i;
                    try
                    {
                        // If Board is null this throws inside the try block, and the tap is undone
                        // just like a refused command.
                        await _dK50018State.Board.SetAddress(addressType, Addresses[i].CommandType);
                    }
                    catch (Exception)
                    {
                        // A command the board did not take leaves the address as it was.
                        Addresses[i].IsSelected = !Addresses[i].IsSelected;
                        Addresses[i].CommandType = Addresses[i].IsSelected ? AddressCommandType.Green : AddressCommandType.Red;
                    }
                    // Reached on both success and failure, so the next tap is accepted either way.
                    IsBusy = false;
                }
            });

            BoardSelectedCommand = ReactiveCommand.Create<BoardViewModel, Task>(async (x) =>
            {
                // A previous board that is still connected is disconnected before the switch; one
                // that is not connected is left alone.
                if (_boardState.SelectedBoard != null)
                {
                    if (_boardState.SelectedBoard.Device.Status == Plugin.BluetoothLE.ConnectionStatus.Connected)
                    {
                        _boardState.SelectedBoard.Device.CancelConnection();
                    }
                }
                // Fixed one-second pause between dropping the old connection and looking up the
                // new board.
                await Task.Delay(1000);
                // The board is looked up among the current scan results by Uuid; a board that has
                // left the scan between listing and tapping is not switched to.
                Layout.ViewModels.ScanResultViewModel item = _boardHost.ScanResults.FirstOrDefault(r => r.Uuid == x.Uuid);
                if (item == null)
                {
                    return;
                }
                // boardState is the same object as _boardState, so later reads of SelectedBoard
                // see this item.
                boardState.SelectedBoard = item;
                // The new board object replaces the old one for the address commands as well.
                dK50018State.Board = DK50018BoardFactory.Get(item.Device);
                await Task.Delay(1200);
                // IsBusy is raised only after both pauses, so address taps made before this point
                // are not blocked and go to whichever Board is current.
                IsBusy = true;
                // Switch states are read first, then the board's base address; the rows need both.
                AddressCommandType[] values = await _dK50018State.Board.GetSwitchAddresses();
                BoardAddress addr = await _dK50018State.Board.GetBoardAddress();
                // A failed read gives null: the names stay and the next tap is taken.
                if (values == null || addr == null)
                {
                    IsBusy = false;
                    return;
                }

                // Row i shows address base + i and is enabled only up to 2048. With a base of
                // 2040, rows 0 to 8 show 2040 to 2048 and are enabled, while rows 9 to 15 show
                // 2049 to 2055 and are disabled.
                for (int i = 0; i < 16; i++)
                {
                    // A row counts as switched on exactly when the board reports Green for it.
                    Addresses[i].IsSelected = values[i] == AddressCommandType.Green;
                    Addresses[i].CommandType = values[i];
                    Addresses[i].Enabled = addr.Value + i <= 2048;
                    Addresses[i].Name = (addr.Value + i).ToString();
                }

                if (_boardState.SelectedBoard != null)
                {
                    if (_boardState.SelectedBoard.Device.Status == Plugin.BluetoothLE.ConnectionStatus.Connected)
                    {
                        Title = x.Name;

                        // The chosen board leaves the list, so it is not offered again until
                        // UpdateBoardVM rebuilds BoardVM.
                        BoardVM.Remove(x);
                    }
                    else
                    {
                        // A board that is not connected after the reads leaves an empty title.
                        Title = "";
                    }
                }

                IsBusy = false;
            });

            // The command parameter is ignored; the command only restarts the scan.
            RefreshScanCommand = ReactiveCommand.Create<BoardViewModel, Task>(async (x) => {
                await StartScan();
            });
        }

        /// <summary>
        /// A plain list with a fixed 16 rows; rows are changed in place and never added or removed
        /// after InitAddresses, and each row notifies through its reactive properties.
        /// </summary>
        public IList<AddressViewModel> Addresses { get; } = new List<AddressViewModel>();

        /// <summary>
        /// Rows are named 1 to 16 until a board's base address has been read.
        /// </summary>
        void InitAddresses()
        {
            for(int i = 0; i < 16; i++)
            {
                Addresses.Add(new AddressViewModel { Name = (i + 1).ToString(), IsSelected = false });
            }
        }

        /// <summary>
        /// One group per board type, rebuilt on every visit by InitBoardGroups.
        /// </summary>
        public ObservableCollection<BoardGroupViewModel> BoardGroups { get; } = new ObservableCollection<BoardGroupViewModel>();
        /// <summary>
        /// Flat list of the boards that are online and not locked, in group order; it is what the
        /// page offers for selection.
        /// </summary>
        private ObservableCollection<BoardViewModel> _boardVM  = new ObservableCollection<BoardViewModel>();


        /// <summary>
        /// Order matters: groups are rebuilt with every board offline, boards already in the scan
        /// results are marked online, BoardVM is filled, and only then is the scan restarted.
        /// </summary>
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            await InitBoardGroups();
            foreach (var item in _boardHost.ScanResults)
            {
                if (item != null)
                {
                    foreach (var j in BoardGroups)
                    {
                        foreach (var x in j.Items)
                        {
                            // Boards are matched by Uuid in every group, so a stored board whose
                            // Uuid appears twice is marked twice.
                            if (x.Uuid == item.Uuid)
                            {
                                x.Online = true;
                                x.Locked = item.BoardInfo.Locked;
                                x.HasLock = item.BoardInfo.HasLock;
                            }
                        }
                    }
                }
            }
            UpdateBoardVM();
            // StartScan sets every board offline again but does not rebuild BoardVM, so the list
            // stays as built here until a scan result is added or removed.
            await StartScan();
        }




        /// <summary>
        /// Attaches the scan-results handler before the scan is restarted, so results added during
        /// the scan reach the page.
        /// </summary>
        private async Task StartScan()
        {
            Subscribe();
            ClearBoards();
            _boardHost.StopScan();
            // The scan is started on a pool thread and awaited, so this method returns only when
            // the host's StartScan task has completed.
            await Task.Run(async () =>
            {
                await _boardHost.StartScan();
            });
            // Normally does nothing because the flag is already set; if OnDisappearing detached
            // the handler during the scan, this attaches it again.
            Subscribe();
        }

        /// <summary>
        /// Only the Online flags are reset; BoardVM is not touched here.
        /// </summary>
        private void ClearBoards()
        {
            foreach (var i in BoardGroups)
            {
                foreach (var j in i.Items)
                {
                    j.Online = false;
                }
            }
        }

        private void UpdateBoardVM()
        {
            // The BoardVM setter accepts any value, so the list may be null here; a null list is
            // not cleared.
            if (BoardVM != null)
            {
                BoardVM.Clear();
            }

            for (int i = 0; i < BoardGroups.Count; i++)
            {
                var item = BoardGroups[i];
                for (int j = 0; j < item.Items.Count; j++)
                {
                    BoardViewModel bVM = item.Items[j];
                    // For example, a board that is online but reported as locked stays in its
                    // group and is left out of BoardVM.
                    if (bVM.Online && !bVM.Locked)
                    {
                        BoardVM.Add(item.Items[j]);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the handler attached at most once, so a single scan event is not handled twice.
        /// </summary>
        private bool subscribed = false;
        void Subscribe()
        {
            if(subscribed == false)
            {
                _boardHost.ScanResults.CollectionChanged += ScanResults_CollectionChanged;
                subscribed = true;
            }
        }

        void Unsubscribe()
        {
            if(subscribed)
            {
                _boardHost.ScanResults.CollectionChanged -= ScanResults_CollectionChanged;
                subscribed = false;
            }
        }

        public override void OnDisappearing()
        {
            base.OnDisappearing();
            // Detaches the handler so scan events stop updating the page while it is not shown.
            Unsubscribe();
        }

        private void ScanResults_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // An exception in either branch is swallowed; flags keep whatever was set before it,
            // and BoardVM is not rebuilt for that event.
            try
            {
                // Only Add and Remove are handled; other actions such as Reset leave every flag
                // unchanged.
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    foreach (var i in e.NewItems)
                    {
                        ScanResultViewModel item = i as ScanResultViewModel;
                        if (item != null)
                        {
                            foreach (var j in BoardGroups)
                            {
                                foreach (var x in j.Items)
                                {
                                    if (x.Uuid == item.Uuid)
                                    {
                                        x.Online = true;
                                        x.Locked = item.BoardInfo.Locked;
                                        x.HasLock = item.BoardInfo.HasLock;

                                    }
                                }
                            }
                        }
                    }
                    UpdateBoardVM();
                }

                if (e.Action == NotifyCollectionChangedAction.Remove)
                {
                    foreach (var i in e.OldItems)
                    {
                        ScanResultViewModel item = i as ScanResultViewModel;
                        if (item != null)
                        {
                            foreach (var j in BoardGroups)
                            {
                                foreach (var x in j.Items)
                                {
                                    if (x.Uuid == item.Uuid)
                                    {
                                        // A departing scan result still supplies its lock state,
                                        // even though the board is marked offline.
                                        x.Online = false;
                                        x.Locked = item.BoardInfo.Locked;
                                        x.HasLock = item.BoardInfo.HasLock;
                                    }
                                }
                            }
                        }
                    }
                    UpdateBoardVM();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Rebuilds the groups from the stored board collection, adding each stored entry to the
        /// group of its type and creating that group on first use.
        /// </summary>
        private async Task InitBoardGroups()
        {
            BoardGroups.Clear();

            foreach (var info in await _boardsCollection.GetListAsync())
            {
                // Linear lookup by type; groups appear in the order their types first occur in the
                // stored list.
                BoardGroupViewModel groupVM = BoardGroups.FirstOrDefault(x => x.BoardType == info.Type);

                if (groupVM == null)
                {
                    groupVM = new BoardGroupViewModel
                    {
                        Name = $"{info.Type}",
                        BoardType = info.Type
                    };

                    BoardGroups.Add(groupVM);
                }


                // Every stored board starts offline. Locked is not set here; it is copied from a
                // matching scan result when one is seen.
                groupVM.Items.Add(new BoardViewModel
                {
                    Name = info.Name,
                    Uuid = info.BoardId,
                    Online = false,
                    HasLock = info.HasLock,
                    IsLastFirmware = false
                });
            }

        }



        public ObservableCollection<BoardViewModel> BoardVM
        {
            get { return _boardVM; }
            set
            {
                // Equals compares the collection instances here, so change notification is raised
                // only when a different collection is assigned.
                if (Equals(BoardVM, value))
                    return;
                _boardVM = value;
                RaisePropertyChanged();
            }
        }

        public ICommand AddressSelectedCommand { get; }
        public ICommand BoardSelectedCommand { get; }
        public ICommand RefreshScanCommand { get; }
    }
}
