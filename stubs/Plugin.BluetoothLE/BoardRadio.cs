// Stands in for the Bluetooth radio of a physical phone and the boards around it, which can't be had here:
// an adapter that is on and whose scan finds three simulated boards, a DK50018, an ELLAVEX LN and a DR50215,
// each advertising every 250 ms the manufacturer data that the app reads (0x77 0x77, [lock,] type, hardware,
// firmware, MAC). Each board is a device that answers the characteristics the app uses, from what was
// written to it (SimulatedBoards.cs), and takes a firmware update over Nordic's secure DFU (Bootloader.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using Plugin.BluetoothLE.Server;

namespace Plugin.BluetoothLE
{
    public sealed class BoardRadio : IAdapter
    {
        const int AdvertisingMs = 250;
        readonly Subject<Unit> stopped = new Subject<Unit>();
        int scans;

        public BoardRadio()
        {
            DK50018 = new SimulatedDK50018(new byte[] { 0xC4, 0x4F, 0x50, 0x01, 0x80, 0x01 });
            ELLAVEX = new SimulatedELLAVEX(new byte[] { 0xC4, 0x4F, 0xE1, 0x1A, 0x00, 0x02 });
            DR50215 = new SimulatedBoard("DR50215", 2, false, new byte[] { 0xC4, 0x4F, 0x50, 0x21, 0x50, 0x03 });
            Boards = new[] { DK50018, ELLAVEX, DR50215 };
        }

        public SimulatedDK50018 DK50018 { get; }
        public SimulatedELLAVEX ELLAVEX { get; }
        public SimulatedBoard DR50215 { get; }
        public IReadOnlyList<SimulatedBoard> Boards { get; }

        public string DeviceName => "Phone";
        public IAdvertiser Advertiser => null;
        public AdapterFeatures Features => AdapterFeatures.None;
        public AdapterStatus Status => AdapterStatus.PoweredOn;
        public bool IsScanning => Volatile.Read(ref scans) > 0;

        /// <summary>Each board's advertisement at once and then every 250 ms, until StopScan or the subscription ends.</summary>
        public IObservable<IScanResult> Scan(ScanConfig config = null) => Observable.Create<IScanResult>(observer =>
        {
            Interlocked.Increment(ref scans);
            var subscription = Observable.Interval(TimeSpan.FromMilliseconds(AdvertisingMs)).StartWith(-1)
                .SelectMany(_ => Boards.Select(b => b.Advertisement).ToList())
                .TakeUntil(stopped)
                .Subscribe(observer);
            return Disposable.Create(() =>
            {
                subscription.Dispose();
                Interlocked.Decrement(ref scans);
            });
        });

        public void StopScan() => stopped.OnNext(Unit.Default);

        public IObservable<AdapterStatus> WhenStatusChanged() => Observable.Never<AdapterStatus>().StartWith(Status);
        public IObservable<IEnumerable<IDevice>> GetConnectedDevices(Guid? serviceUuid = null)
            => Observable.Return(Boards.Where(b => b.Status == ConnectionStatus.Connected).Cast<IDevice>());
        public IObservable<IDevice> GetKnownDevice(Guid deviceId) => Boards.Where(b => b.Uuid == deviceId).ToObservable();
        public IObservable<IEnumerable<IDevice>> GetPairedDevices() => Observable.Return(Enumerable.Empty<IDevice>());
        public IObservable<IGattServer> CreateGattServer()
            => Observable.Throw<IGattServer>(new BleException("GATT server is not available"));
        public IObservable<IDevice> WhenDeviceStateRestored() => Observable.Never<IDevice>();
        public void OpenSettings() { }
        public void SetAdapterState(bool enable) { }
    }

    /// <summary>What the radio hears from a device: its name, manufacturer data and service ids.</summary>
    sealed class Advertisement : IScanResult, IAdvertisementData
    {
        public Advertisement(IDevice device, byte[] manufacturerData, Guid[] serviceUuids)
        {
            Device = device;
            ManufacturerData = manufacturerData;
            ServiceUuids = serviceUuids;
        }

        public int Rssi => -50;
        public IDevice Device { get; }
        public IAdvertisementData AdvertisementData => this;
        public string LocalName => Device.Name;
        public bool IsConnectable => true;
        public IReadOnlyList<byte[]> ServiceData => null;
        public byte[] ManufacturerData { get; }
        public Guid[] ServiceUuids { get; }
        public int TxPower => 0;
    }
}
