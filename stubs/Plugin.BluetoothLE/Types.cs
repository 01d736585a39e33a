// Stands in for Plugin.BluetoothLE 6.2's enums and plain types: the members the project uses.
using System;

namespace Plugin.BluetoothLE
{
    public enum AdapterStatus { Unknown, Unsupported, Unauthorized, Resetting, PoweredOff, PoweredOn }

    [Flags]
    public enum AdapterFeatures { None = 0, OpenSettings = 1, ControlAdapterState = 2 }

    public enum ConnectionStatus { Disconnected, Disconnecting, Connected, Connecting }

    public enum PairingStatus { Unavailable, NotPaired, Paired }

    [Flags]
    public enum DeviceFeatures { None = 0 }

    /// <summary>Options for IDevice.Connect.</summary>
    public class ConnectionConfig
    {
        public bool AutoConnect { get; set; } = true;
    }

    /// <summary>Options for IAdapter.Scan (the project passes only null).</summary>
    public class ScanConfig { }

    /// <summary>A Bluetooth failure, e.g. the one WhenConnectionFailed reports.</summary>
    public class BleException : Exception
    {
        public BleException(string message) : base(message) { }
    }

    /// <summary>The outcome of a read, write or notification: the bytes read, written or received.</summary>
    public class CharacteristicGattResult
    {
        public CharacteristicGattResult(IGattCharacteristic characteristic, byte[] data)
        {
            Characteristic = characteristic;
            Data = data;
        }

        public IGattCharacteristic Characteristic { get; }
        public byte[] Data { get; }
    }
}

namespace Plugin.BluetoothLE.Server
{
    /// <summary>Peripheral-side advertiser; only named as IAdapter.Advertiser's type.</summary>
    public interface IAdvertiser { }

    /// <summary>Peripheral-side GATT server; only named as IAdapter.CreateGattServer's type.</summary>
    public interface IGattServer { }
}
