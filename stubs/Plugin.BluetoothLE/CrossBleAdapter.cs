// Stands in for Plugin.BluetoothLE 6.2's CrossBleAdapter: the phone's own radio. On an emulator it is a plain
// adapter that is switched off, cannot be switched on by the app and finds nothing (PhoneAdapter); the phone
// stand-in gives a physical phone the radio that finds the simulated boards (BoardRadio).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using Plugin.BluetoothLE.Server;

namespace Plugin.BluetoothLE
{
    public static class CrossBleAdapter
    {
        /// <summary>The phone's adapter; the phone stand-in sets it when it starts.</summary>
        public static IAdapter Current { get; set; } = new PhoneAdapter();
    }

    /// <summary>The radio of an emulator: off.</summary>
    public sealed class PhoneAdapter : IAdapter
    {
        public string DeviceName => "Phone";
        public IAdvertiser Advertiser => null;
        public AdapterFeatures Features => AdapterFeatures.None;
        public AdapterStatus Status => AdapterStatus.PoweredOff;
        public bool IsScanning => false;

        public IObservable<IGattServer> CreateGattServer()
            => Observable.Throw<IGattServer>(new BleException("GATT server is not available"));
        public IObservable<IEnumerable<IDevice>> GetConnectedDevices(Guid? serviceUuid = null)
            => Observable.Return(Enumerable.Empty<IDevice>());
        public IObservable<IDevice> GetKnownDevice(Guid deviceId) => Observable.Empty<IDevice>();
        public IObservable<IEnumerable<IDevice>> GetPairedDevices() => Observable.Return(Enumerable.Empty<IDevice>());
        public IObservable<IScanResult> Scan(ScanConfig config = null)
            => Observable.Throw<IScanResult>(new BleException("Bluetooth adapter is off"));
        public void OpenSettings() { }
        public void SetAdapterState(bool enable) { }
        public void StopScan() { }
        public IObservable<IDevice> WhenDeviceStateRestored() => Observable.Never<IDevice>();
        public IObservable<AdapterStatus> WhenStatusChanged() => Observable.Never<AdapterStatus>().StartWith(Status);
    }
}
