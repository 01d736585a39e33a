/*
 * Holds the name and Uuid given to the constructor and tracks ConnectionStatus in memory only.
 * Connect and WhenStatusChanged set it to Connected, and CancelConnection sets it to Disconnected.
 * Its status observables come from Mock.Observables: one emits Connected as soon as it is
 * subscribed, and the other never emits.
 */
using Plugin.BluetoothLE.Server;

namespace Lorlatra.Board.Mock;

/// <summary>
/// Simulated device; connecting, disconnecting and the status observables work, the rest throws.
/// </summary>
public class DebugDevice : IDevice
{
    public string Name { get; }

    public Guid Uuid { get; }

    /// <summary>
    /// Fixed at 20; RequestMtu throws, so this value never changes.
    /// </summary>
    public int MtuSize => 20;

    public PairingStatus PairingStatus => throw new NotImplementedException();

    /// <summary>
    /// Starts at the enum's default value until Connect, CancelConnection or WhenStatusChanged
    /// assigns it.
    /// </summary>
    public ConnectionStatus Status { get; private set; }

    public DebugDevice(string name, Guid guid)
    {
        Name = name;
        Uuid = guid;
    }

    public IGattReliableWriteTransaction BeginReliableWriteTransaction()
    {
        throw new NotImplementedException();
    }

    public void CancelConnection()
    {
        Status = ConnectionStatus.Disconnected;
    }

    /// <summary>
    /// Connects at once, so BoardState.SelectedBoard can select a debug device.
    /// </summary>
    public void Connect(ConnectionConfig config = null)
    {
        Status = ConnectionStatus.Connected;
    }

    public IObservable<IGattService> DiscoverServices()
    {
        throw new NotImplementedException();
    }

    public IObservable<IGattService> GetKnownService(Guid serviceUuid)
    {
        throw new NotImplementedException();
    }

    public IObservable<bool> PairingRequest(string pin = null)
    {
        throw new NotImplementedException();
    }

    public IObservable<int> ReadRssi()
    {
        throw new NotImplementedException();
    }

    public IObservable<int> RequestMtu(int size)
    {
        throw new NotImplementedException();
    }

    public IObservable<ConnectionStatus> WhenStatusChanged()
    {
        // Calling this marks the device Connected even before anything subscribes. Each call
        // returns a new observable.
        Status = ConnectionStatus.Connected;
        return new Mock.Observables.ObservableConnectionStatus();
    }

    public IObservable<BleException> WhenConnectionFailed()
    {
        // The returned observable never calls its observer, so subscribers never see a connection
        // failure.
        return new Mock.Observables.ObservableBleException();
    }

    public IObservable<int> WhenMtuChanged()
    {
        throw new NotImplementedException();
    }

    public IObservable<string> WhenNameUpdated()
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// A simulated device has no native handle.
    /// </summary>
    public object NativeDevice => null;

    public DeviceFeatures Features => throw new NotImplementedException();
}
