/*
 * Simulates a Bluetooth LE adapter whose only working member is Scan; every other member throws
 * NotImplementedException. Subscribing to Scan runs fromObserver, which first stops any earlier
 * scan loop through the shared worker field. It then starts a background task that takes devices
 * in turn from DeviceCollection, wraps each in a DebugScanResult and pushes it to the subscriber.
 * Disposing the subscription disposes the CancellationDisposable, and the loop stops at its next
 * token check.
 */
using Plugin.BluetoothLE.Server;
using System.Reactive.Disposables;
using System.Threading;

namespace Lorlatra.Board.Mock;

public class DebugAdapter : IAdapter
{
    /// <summary>
    /// Cancellation handle of the running scan loop. It is shared by all subscriptions, so each new
    /// subscription replaces it.
    /// </summary>
    private IDisposable worker;

    public IObservable<IScanResult> Scan(ScanConfig config = null)
    {
        // The config argument is not read; Observable.Create calls fromObserver once per
        // subscription.
        return Observable.Create<IScanResult>(fromObserver);
    }

    private IDisposable fromObserver(IObserver<IScanResult> arg)
    {
        // Only one loop runs at a time, so subscribing again ends the previous subscriber's stream
        // of results. Any exception from that dispose is swallowed.
        if (worker != null)
        {
            try { worker.Dispose(); } catch { }
        }

        // Emits a fake scan result every second until the subscription is disposed.
        var stop = new CancellationDisposable();
        worker = stop;
        Task.Run(() =>
        {
            while (!stop.Token.IsCancellationRequested)
            {
                IScanResult scanResult = new DebugScanResult(DeviceCollection.Next());
                // OnNext is called on a thread-pool thread, not on the subscriber's thread.
                arg.OnNext(scanResult);
                Thread.Sleep(1000);
            }
        });

        return worker;
    }
    
    

    public string DeviceName => throw new NotImplementedException();

    private DebugDeviceCollection DeviceCollection { get; set; } = new DebugDeviceCollection();

    public IAdvertiser Advertiser => throw new NotImplementedException();

    public AdapterFeatures Features => throw new NotImplementedException();

    public AdapterStatus Status => throw new NotImplementedException();

    public bool IsScanning => throw new NotImplementedException();

    public IObservable<IGattServer> CreateGattServer()
    {
        throw new NotImplementedException();
    }

    public IObservable<IEnumerable<IDevice>> GetConnectedDevices(Guid? serviceUuid = null)
    {
        throw new NotImplementedException();
    }

    public IObservable<IDevice> GetKnownDevice(Guid deviceId)
    {
        throw new NotImplementedException();
    }

    public IObservable<IEnumerable<IDevice>> GetPairedDevices()
    {
        throw new NotImplementedException();
    }

    public void OpenSettings()
    {
        throw new NotImplementedException();
    }

    public void SetAdapterState(bool enable)
    {
        throw new NotImplementedException();
    }

    public void StopScan()
    {
        throw new NotImplementedException();
    }

    public IObservable<IDevice> WhenDeviceStateRestored()
    {
        throw new NotImplementedException();
    }

    public IObservable<AdapterStatus> WhenStatusChanged()
    {
        throw new NotImplementedException();
    }
}
