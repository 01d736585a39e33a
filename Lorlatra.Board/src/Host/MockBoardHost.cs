/*
 * Stands in for the Bluetooth host with three fixed boards and no radio. While started, a timer
 * adds one stored board to the visible list on each tick. Once all three are shown, it removes the
 * last one, so the list keeps changing as if boards came and went. ShowMyDevices is kept but has
 * no effect here.
 */
using Lorlatra.Layout.Core;
using Lorlatra.Layout.ViewModels;
using Plugin.BluetoothLE;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Lorlatra.Board.Host
{
    using Mock;
    using Timers = System.Timers;

    public class MockBoardHost : IBoardHost
    {
        public ObservableCollection<ScanResultViewModel> ScanResults { get; }
        private Timers.Timer Timer { get; }

        /// <summary>
        /// Holds the source boards; ScanResults is the visible list that the timer fills from it in
        /// order.
        /// </summary>
        private IList<ScanResultViewModel> scanResults = new List<ScanResultViewModel>();

        public bool ShowMyDevices { get; set; }

        /// <summary>
        /// Scanning state is the timer's own Enabled flag, so StartScan and StopScan need no
        /// separate field.
        /// </summary>
        public bool IsScanning => Timer.Enabled;

        public MockBoardHost()
        {
            ScanResults = new ObservableCollection<ScanResultViewModel>();
            // Ticks every two seconds once StartScan is called; the list bound to the pages changes
            // on the main thread.
            Timer = new Timers.Timer(2000);
            Timer.Elapsed += (s, e) => Device.BeginInvokeOnMainThread(() => Timer_Elapsed(s, e));

            AddScanResult("DK50018", "0f8fad5b-d9cb-469f-a165-70867728950e");
            AddScanResult("DK50018", "7c9e6679-7425-40de-944b-e07fc1f90ae7");
            AddScanResult("DK50018", "81a130d2-502f-4cf1-a376-63edeb000e9f");
        }

        private void AddScanResult(string name, string uuid)
        {
            ScanResultViewModel scanResult = new ScanResultViewModel();
            // Guid.Parse throws on a malformed string, so each fixed id must stay a valid GUID.
            scanResult.TrySet(new DebugScanResult(new DebugDevice(name, Guid.Parse(uuid))));
            scanResults.Add(scanResult);
        }

        private void Timer_Elapsed(object sender, Timers.ElapsedEventArgs e)
        {
            // The next board is picked by index, so the three ticks show 1, 2 and then 3 boards.
            // The fourth tick removes one, leaving 2, and the fifth adds index 2 again, so the
            // list then alternates between 3 and 2 boards.
            if (ScanResults.Count < scanResults.Count)
            {
                ScanResults.Add(scanResults[ScanResults.Count]);
            }
            else
            {
                ScanResults.RemoveAt(ScanResults.Count - 1);
            }
        }

        public Task StartScan()
        {
            Timer.Start();
            return Task.CompletedTask;
        }

        public void StopScan()
        {
            Timer.Stop();
        }
    }
}
