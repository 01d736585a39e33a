/*
 * Connects to the device set by Discover, and once it reports Connected, requests an MTU and then
 * fetches the DFU service and its control-point and packet characteristics, emitting them with the
 * granted MTU as one DfuPoints before completing. Each step starts only inside the previous step's
 * success callback, so the characteristics are looked up after the MTU exchange, and any failing
 * step ends in OnError. The status handler is registered before Connect is called, so a Connected
 * status raised by that connect reaches it.
 */
using System;

using Lorlatra.Nrf.NrfDfu.Gatt;

using Plugin.BluetoothLE;

namespace Lorlatra.Nrf.NrfDfu.Dfu
{
    /// <summary>
    /// Discover and Subscribe both return this same instance, which serves as the observable and as
    /// the subscription handle.
    /// </summary>
    public class DfuDiscover : IObservable<DfuPoints>, IDisposable
    {
        private IDevice Device { get; set; }

        public void Dispose()
        {
        }

        public IDisposable Subscribe(IObserver<DfuPoints> observer)
        {
            Device.WhenStatusChanged().Subscribe(d =>
            {
                // Other statuses are ignored, and the whole chain runs again for every Connected
                // status the device reports.
                if (d == ConnectionStatus.Connected)
                {
                    // Asks for an MTU of 180; the MTU granted goes with the points, and DfuSchedule
                    // sends data in packets that fit it.
                    Device.RequestMtu(180).Subscribe(mtu =>
                    {
                        Device.GetKnownService(DfuGatt.DfuService).Subscribe(s =>
                        {
                            s.GetKnownCharacteristics(DfuGatt.SecureDFUControlPointCharacteristic).Subscribe(c =>
                            {
                                s.GetKnownCharacteristics(DfuGatt.SecureDFUPacketCharacteristic).Subscribe(p =>
                                {
                                    // The constructor stores c as Control and p as Data; DfuRunner
                                    // writes commands to the first and file bytes to the second.
                                    observer.OnNext(new DfuPoints(c, p) { Mtu = mtu });
                                    observer.OnCompleted();
                                }, ex =>
                                {
                                    observer.OnError(ex);
                                });
                            }, ex =>
                            {
                                observer.OnError(ex);
                            });
                        }, ex =>
                        {
                            observer.OnError(ex);
                        });
                    }, ex =>
                    {
                        observer.OnError(ex);
                    });
                }
            });

            Device.Connect(new ConnectionConfig
            {
                AutoConnect = false
            });

            return this;
        }

        /// <summary>
        /// Only stores the device; no Bluetooth work starts until Subscribe, which needs Device to
        /// be set.
        /// </summary>
        public IObservable<DfuPoints> Discover(IDevice device)
        {
            Device = device;
            return this;
        }
    }
}
