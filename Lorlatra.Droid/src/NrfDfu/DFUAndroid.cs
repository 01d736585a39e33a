/*
 * Starts a firmware update by reading the whole file into memory, connecting the device if needed,
 * and handing the bytes to DfuUpdate, whose observable drives the transfer. Progress, init and
 * completion handlers are passed on through DfuSchedule's static events, while errors from the
 * observable or from setup reach OnError.
 */
using System;
using System.IO;
using System.Reactive.Linq;
using System.Threading;
using Lorlatra.Nrf;
using Lorlatra.Nrf.NrfDfu.Dfu;
using Plugin.BluetoothLE;
using ReactiveUI;

namespace Lorlatra.Droid.NrfDfu
{
    public class DFUAndroid : IDfu
    {
        public event OnChange2 OnProgressChanged;
        public event OnChange3 OnNotify;
        public event OnChange2 OnInitChange;
        public event OnChange3 OnError;
        public event OnChange2 OnComplete;

        private DfuUpdate Updater { get; set; }
        private byte[] FirmwareData { get; set; }

        public bool StartDFU(string pathToFile, IDevice device)
        {
            try
            {
                Updater = new DfuUpdate();
                FirmwareData = File.ReadAllBytes(pathToFile);
                if (!device.IsConnected())
                {
                    device.Connect();
                    // Blocks the calling thread for 1.5 seconds after Connect before the update
                    // goes on.
                    Thread.Sleep(1500);
                }
                // Adds the handlers attached to this class's events at this moment; handlers
                // attached later are not passed on, and every call adds them again.
                DfuSchedule.OnProgressChanged += OnProgressChanged;
                DfuSchedule.OnInitChange += OnInitChange;
                DfuSchedule.OnComplete += OnComplete;
                OnInitChange?.Invoke(50);
                OnNotify?.Invoke("Update started");
                Updater.Update(CrossBleAdapter.Current, device, FirmwareData).ObserveOn(RxApp.MainThreadScheduler).Subscribe(
                    args =>
                {
                }, ex=>
                {
                    OnError?.Invoke(ex.Message);
                }, () =>
                {
                });
            }
            catch (Exception e)
            {
                OnError?.Invoke(e.Message);
            }

            // Returned even after a caught exception, so failures show up only through OnError.
            return true;
        }
    }
}
