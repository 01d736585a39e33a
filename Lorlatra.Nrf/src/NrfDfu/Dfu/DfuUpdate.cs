/*
 * Runs a firmware update as an observable. Update only stores the adapter, device and package
 * bytes; the work starts on Subscribe. Subscribe unzips the package, then chains entering DFU
 * mode, searching for the DFU device, discovering its points and running the transfer. Each stage
 * starts from the value the previous stage emits. Status text reaches the observer as OnNext
 * events, and each stage's error is wrapped in a DfuException that names that stage.
 */
using Lorlatra.Nrf.NrfDfu.Application;
using Lorlatra.Nrf.NrfDfu.Gatt;
using Plugin.BluetoothLE;
using System;

namespace Lorlatra.Nrf.NrfDfu.Dfu
{
    public class DfuUpdate : IDisposable, IObservable<DfuEventArgs>
    {
        DfuEnter _DfuEnter = new DfuEnter();
        DfuSearch _DfuSearch = new DfuSearch();
        DfuDiscover _DfuDiscover = new DfuDiscover();
        DfuRunner _DfuRunner = new DfuRunner();
        DfuArchive _DfuZip = new DfuArchive();

        IAdapter Adapter { get; set; }

        IDevice Device { get; set; }

        byte[] Data { get; set; }

        /// <summary>
        /// Static, so it is shared by every DfuUpdate; Update resets it to false.
        /// </summary>
        public static bool UpdateStarted { get; set; }

        public IObservable<DfuEventArgs> Update(IAdapter adapter, IDevice device, byte[] data)
        {
            // Fresh helpers for every update, so no helper state from an earlier run is reused.
            _DfuEnter = new DfuEnter();
            _DfuSearch = new DfuSearch();
            _DfuDiscover = new DfuDiscover();
            _DfuRunner = new DfuRunner();
            _DfuZip = new DfuArchive();
            UpdateStarted = false;
            Adapter = adapter;
            Device = device;
            Data = data;

            return this;
        }

        public IDisposable Subscribe(IObserver<DfuEventArgs> observer)
        {
            // Parsing happens at Subscribe time, so each subscription parses Data again. Null or
            // unusable data reports "Invalid File" and starts nothing.
            var file = _DfuZip.Unzip(Data);
            if (file == null)
            {
                observer.OnError(new DfuException("Invalid File", null));
                return this;
            }

            observer.OnNext(new DfuEventArgs("DFU Mode Entering..."));
            // The stage callbacks are nested, so a stage that emits more than once starts the
            // following stages once per value. Only the runner receives the observer itself;
            // completion of the earlier stages is not forwarded.
            _DfuEnter
            .Enter(Device)
            .Subscribe(
                r =>
                {
                    observer.OnNext(new DfuEventArgs("DFU Device Searching..."));
                    _DfuSearch
                    .Search(Adapter)
                    .Subscribe(
                        d =>
                        {
                            observer.OnNext(new DfuEventArgs("DFU Points Discovering..."));
                            _DfuDiscover
                            .Discover(d)
                            .Subscribe(
                                p =>
                                {
                                    _DfuRunner.Update(p, file).Subscribe(observer);
                                },
                                ex => observer.OnError(new DfuException("DFU Points Discover Error", ex))
                                );
                        },
                        ex => observer.OnError(new DfuException("DFU Device Search Error", ex))
                        );
                },
                ex => observer.OnError(new DfuException("DFU Mode Enter Error", ex))
                );

            return this;
        }

        /// <summary>
        /// Has no body; the nested subscriptions are not stored on this object.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
