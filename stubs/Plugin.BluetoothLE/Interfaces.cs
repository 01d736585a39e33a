// Stands in for Plugin.BluetoothLE 6.2's interfaces. IAdapter, IDevice, IScanResult, IAdvertisementData
// and IAdapterScanner carry exactly the members the project's Debug* classes (004 Mock) implement.
using System;
using System.Collections.Generic;
using Plugin.BluetoothLE.Server;

namespace Plugin.BluetoothLE
{
    public interface IAdapter
    {
        string DeviceName { get; }
        IAdvertiser Advertiser { get; }
        AdapterFeatures Features { get; }
        AdapterStatus Status { get; }
        bool IsScanning { get; }
        IObservable<IGattServer> CreateGattServer();
        IObservable<IEnumerable<IDevice>> GetConnectedDevices(Guid? serviceUuid = null);
        IObservable<IDevice> GetKnownDevice(Guid deviceId);
        IObservable<IEnumerable<IDevice>> GetPairedDevices();
        IObservable<IScanResult> Scan(ScanConfig config = null);
        void OpenSettings();
        void SetAdapterState(bool enable);
        void StopScan();
        IObservable<IDevice> WhenDeviceStateRestored();
        IObservable<AdapterStatus> WhenStatusChanged();
    }

    public interface IAdapterScanner
    {
        bool IsSupported { get; }
        IObservable<IAdapter> FindAdapters();
    }

    public interface IDevice
    {
        string Name { get; }
        Guid Uuid { get; }
        int MtuSize { get; }
        PairingStatus PairingStatus { get; }
        ConnectionStatus Status { get; }
        object NativeDevice { get; }
        DeviceFeatures Features { get; }
        IGattReliableWriteTransaction BeginReliableWriteTransaction();
        void CancelConnection();
        void Connect(ConnectionConfig config = null);
        IObservable<IGattService> DiscoverServices();
        IObservable<IGattService> GetKnownService(Guid serviceUuid);
        IObservable<bool> PairingRequest(string pin = null);
        IObservable<int> ReadRssi();
        IObservable<int> RequestMtu(int size);
        IObservable<ConnectionStatus> WhenStatusChanged();
        IObservable<BleException> WhenConnectionFailed();
        IObservable<int> WhenMtuChanged();
        IObservable<string> WhenNameUpdated();
    }

    public interface IScanResult
    {
        int Rssi { get; }
        IDevice Device { get; }
        IAdvertisementData AdvertisementData { get; }
    }

    public interface IAdvertisementData
    {
        string LocalName { get; }
        bool IsConnectable { get; }
        IReadOnlyList<byte[]> ServiceData { get; }
        byte[] ManufacturerData { get; }
        Guid[] ServiceUuids { get; }
        int TxPower { get; }
    }

    /// <summary>Only named as IDevice.BeginReliableWriteTransaction's type.</summary>
    public interface IGattReliableWriteTransaction { }

    /// <summary>
    /// Only GetKnownCharacteristics is carried here, whereas the library's IGattService also
    /// exposes the service's own Uuid and Device.
    /// </summary>
    public interface IGattService
    {
        /// <summary>Emits each characteristic found with one of the ids, then completes.</summary>
        IObservable<IGattCharacteristic> GetKnownCharacteristics(params Guid[] characteristicIds);
    }

    /// <summary>Each call emits one result and completes, except WhenNotificationReceived, which keeps emitting.</summary>
    public interface IGattCharacteristic
    {
        /// <summary>
        /// The library's IGattCharacteristic has more than these members, such as the
        /// characteristic's Service and Properties; a stub characteristic can't be asked about
        /// them.
        /// </summary>
        Guid Uuid { get; }
        IObservable<CharacteristicGattResult> Read();
        IObservable<CharacteristicGattResult> Write(byte[] value);
        IObservable<CharacteristicGattResult> WriteWithoutResponse(byte[] value);
        IObservable<CharacteristicGattResult> EnableNotifications(bool useIndicationsIfAvailable = false);
        IObservable<CharacteristicGattResult> WhenNotificationReceived();
    }
}
