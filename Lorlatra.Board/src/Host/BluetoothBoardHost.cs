using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Lorlatra.Board.Collections;
using Lorlatra.Board.Models;
using Lorlatra.Layout.Core;
using Lorlatra.Layout.Extentions;
using Lorlatra.Layout.ViewModels;
using Plugin.BluetoothLE;
using ReactiveUI;
using Xamarin.Forms;

namespace Lorlatra.Board.Host
{
    /// <summary>
    /// Scans for boards over BLE and fills ScanResults once per buffered batch, filtered by
    /// ShowMyDevices against the stored board list.
    /// </summary>
    public class BluetoothBoardHost : IBoardHost
    {
        readonly BoardInfoCollection _boardCollection;
        public bool IsScanning { get; private set; }
        private IAdapter Adapter { get; set; }

        /// <summary>
        /// Buffer window in seconds; each batch holds about one second of advertisements before it
        /// reaches the UI.
        /// </summary>
        private const int SCAN_PERIOD = 1;
        private IDisposable scan;
        /// <summary>
        /// Held while a start or stop reads and sets IsScanning and scan: the pages call them from
        /// several threads, and at most one scan subscription may run.
        /// </summary>
        private readonly object scanLock = new object();
        private IUserDialogs dialogs;
        private IList<BoardInfoModel> Boards;

        public ObservableCollection<ScanResultViewModel> ScanResults { get; }
            = new ObservableCollection<ScanResultViewModel>();

        /// <summary>
        /// Set while a batch is being merged; a batch that arrives while it is set is dropped
        /// rather than queued.
        /// </summary>
        private bool IsBusy { get; set; }

        /// <summary>
        /// Switching the mode clears the current results and reloads the stored boards, so the next
        /// batch is filtered against fresh data.
        /// </summary>
        private bool showMyDevices;
        public bool ShowMyDevices { get => showMyDevices; set
            {
                showMyDevices = value; 
                ScanResults.Clear();
                Boards = _boardCollection.GetList();
            } }

        public BluetoothBoardHost(Prism.Navigation.INavigationService navigationService, IUserDialogs dialogs,  BoardInfoCollection boardCollection)
        {
            this.dialogs = dialogs;
            Adapter = CrossBleAdapter.Current;
            _boardCollection = boardCollection;
            ShowMyDevices = true;
        }

        public async Task StartScan()
        {
            // A second call while scanning returns without starting another subscription.
            if (IsScanning)
                return;

            // The adapter is read again on each start rather than reusing the one from the
            // constructor.
            Adapter = CrossBleAdapter.Current;
            // Returns without scanning when the adapter reports it cannot scan; IsScanning stays
            // false.
            if (!await Adapter.IsScanable(dialogs))
            {
                return;
            }

            lock (scanLock)
            {
                // Another start may have begun the scan while the adapter was checked.
                if (IsScanning)
                    return;

                ScanResults.Clear();
                IsScanning = true;
                // Android uses Scan; iOS and the other platforms (UWP, whose adapter check is skipped)
                // use ScanExtra, which waits for the adapter to be on.
                if (Device.RuntimePlatform == Device.Android)
                {
                    scan = Adapter.Scan()
               // filter out devices you don't want
               .Where(x => x.IsLorlatra())
               // buffer in a reasonable time amount for ui performance/usage
               .Buffer(TimeSpan.FromSeconds(SCAN_PERIOD))
               // marshall back to main thread
               .ObserveOn(RxApp.MainThreadScheduler)
               // start scan
               .Subscribe(
                   results =>
                   {
                    // My devices mode keeps unlocked boards plus locked boards whose UUID is already
                    // in Boards.
                    if (ShowMyDevices)
                    {
                        if (IsBusy) return;
                        IsBusy = true;

                        //Remove double devices
                        results = results.GroupBy(o => o.GetUuid())
                            .Select(g => g.First()).ToList();

                        //filter out not reristered devices
                        var filtered = results.Where(i=>!i.ToBoardInfo().Locked || Boards.Any(a=>a.BoardId==i.GetUuid())).ToList();
                        // The batch is deduplicated by UUID first, so a board heard several times in
                        // one second is pushed once.
                        ScanResults.TryPush(filtered);
                        IsBusy = false;

                    }
                    else {
                        // New devices mode keeps only unlocked boards whose UUID is not in Boards.
                        if (IsBusy) return;
                        IsBusy = true;

                        //Remove double devices
                        results = results.GroupBy(o => o.GetUuid())
                            .Select(g => g.First()).ToList();

                        //filter out registered devices
                        var filtered = results.Where(i => !i.ToBoardInfo().Locked && !Boards.Any(a => a.BoardId == i.GetUuid())).ToList();

                        ScanResults.TryPush(filtered);
                        IsBusy = false;
                    }
                   
                       // Runs after every batch, in both modes.
                       ScanResults.RemoveOffline();
                   },
                   ex => IsScanning = false,
                   () => IsScanning = false
               );
                }else
                {
                    scan = Adapter.ScanExtra()
               // filter out devices you don't want
               .Where(x => x.IsLorlatra())
               // buffer in a reasonable time amount for ui performance/usage
               .Buffer(TimeSpan.FromSeconds(SCAN_PERIOD))
               // marshall back to main thread
               .ObserveOn(RxApp.MainThreadScheduler)
               // start scan
               .Subscribe(
                   results =>
                   {
                    if (ShowMyDevices)
                    {
                        if (IsBusy) return;
                        IsBusy = true;

                        //Remove double devices
                        results = results.GroupBy(o => o.GetUuid())
                            .Select(g => g.First()).ToList();

                        //filter out not reristered devices
                        var filtered = results.Where(i => !i.ToBoardInfo().Locked || Boards.Any(a => a.BoardId == i.GetUuid())).ToList();
                        ScanResults.TryPush(filtered);
                        IsBusy = false;

                    }
                    else
                    {
                        if (IsBusy) return;
                        IsBusy = true;

                        //Remove double devices
                        results = results.GroupBy(o => o.GetUuid())
                            .Select(g => g.First()).ToList();

                        //filter out registered devices
                        var filtered = results.Where(i => !i.ToBoardInfo().Locked && !Boards.Any(a => a.BoardId == i.GetUuid())).ToList();

                        ScanResults.TryPush(filtered);
                        IsBusy = false;
                    }

                       ScanResults.RemoveOffline();
                   },
                   ex => IsScanning = false,
                   () => IsScanning = false
               );
                }
            }
        }

        public void StopScan()
        {
            lock (scanLock)
            {
                if (IsScanning)
                {
                    // Disposing the subscription ends the scan; IsScanning is cleared here because the
                    // completion callback is not relied on after disposal.
                    scan?.Dispose();
                    this.IsScanning = false;
                }
            }
        }
    }
}
