// Stands in for Plugin.BluetoothLE 6.2's extension methods on IAdapter and IDevice; they work on any implementation.
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace Plugin.BluetoothLE
{
    public static class Extensions
    {
        public static bool CanControlAdapterState(this IAdapter adapter)
            => adapter.Features.HasFlag(AdapterFeatures.ControlAdapterState);

        public static bool IsConnected(this IDevice device)
            => device.Status == ConnectionStatus.Connected;

        /// <summary>Waits until WhenStatusChanged reports PoweredOn, then scans (stopping a running scan first when restart is set).</summary>
        public static IObservable<IScanResult> ScanExtra(this IAdapter adapter, ScanConfig config = null, bool restart = false)
            => Observable.Defer(() => adapter.WhenStatusChanged())
                .Where(s => s == AdapterStatus.PoweredOn)
                .Take(1)
                .Select(_ =>
                {
                    if (restart && adapter.IsScanning)
                        adapter.StopScan();
                    return adapter.Scan(config);
                })
                .Switch();

        /// <summary>
        /// Connects (unless already connected) and emits the device once, then completes, when WhenStatusChanged
        /// reports Connected; fails with the exception WhenConnectionFailed reports.
        /// </summary>
        public static IObservable<IDevice> ConnectWait(this IDevice device, ConnectionConfig config = null)
            => Observable.Create<IDevice>(observer =>
            {
                var done = false;
                var subscriptions = new CompositeDisposable();
                void Finish()
                {
                    if (done) return;
                    done = true;
                    observer.OnNext(device);
                    observer.OnCompleted();
                }

                try
                {
                    subscriptions.Add(device.WhenConnectionFailed().Subscribe(ex =>
                    {
                        if (done) return;
                        done = true;
                        observer.OnError(ex);
                    }));
                    subscriptions.Add(device.WhenStatusChanged()
                        .Where(s => s == ConnectionStatus.Connected)
                        .Take(1)
                        .Subscribe(_ => Finish()));
                    if (!done)
                    {
                        if (device.Status == ConnectionStatus.Connected)
                            Finish();
                        else
                            device.Connect(config);
                    }
                }
                catch (Exception ex)
                {
                    if (!done)
                    {
                        done = true;
                        observer.OnError(ex);
                    }
                }
                return subscriptions;
            });
    }
}
