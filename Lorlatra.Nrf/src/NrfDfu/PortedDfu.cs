using System;
using System.IO;
using System.Reactive.Linq;
using System.Threading;
using Lorlatra.Nrf.NrfDfu.Dfu;
using Plugin.BluetoothLE;
using ReactiveUI;
using Xamarin.Forms;

namespace Lorlatra.Nrf.NrfDfu
{
    /// <summary>
    /// Runs the project's own secure DFU (DfuUpdate: enter, search, discover, runner) on the
    /// phone's adapter, as the Android app's DFUAndroid does: the schedules' init and progress come out as this
    /// IDfu's events, each step's name as OnNotify, a failed step as OnError and the runner's end,
    /// once the last object is executed, as OnComplete; all on the main thread.
    /// </summary>
    public class PortedDfu : IDfu
    {
        public event OnChange2 OnProgressChanged;

        public event OnChange3 OnNotify;

        public event OnChange2 OnInitChange;

        public event OnChange3 OnError;

        public event OnChange2 OnComplete;

        public PortedDfu()
        {
            DfuSchedule.OnInitChange += a => Device.BeginInvokeOnMainThread(() => OnInitChange?.Invoke(a));
            DfuSchedule.OnProgressChanged += a => Device.BeginInvokeOnMainThread(() => OnProgressChanged?.Invoke(a));
        }

        public bool StartDFU(string pathToFile, IDevice device)
        {
            try
            {
                var data = File.ReadAllBytes(pathToFile);
                if (!device.IsConnected())
                {
                    device.Connect();
                    Thread.Sleep(1500);
                }

                new DfuUpdate().Update(CrossBleAdapter.Current, device, data).ObserveOn(RxApp.MainThreadScheduler).Subscribe(
                    args => OnNotify?.Invoke(args.Name),
                    ex => OnError?.Invoke(ex.Message),
                    () => OnComplete?.Invoke(100));
            }
            catch (Exception e)
            {
                OnError?.Invoke(e.Message);
            }

            return true;
        }
    }
}
