/*
 * Sends the enter command, the single byte ENTER_VALUE (1), to the buttonless characteristic of
 * the DFU service. Notifications on that characteristic are enabled first, and the write happens
 * only after that succeeds. The observer gets true and completion once the write is accepted. A
 * failure at any step goes to OnError, and false is never emitted. Enter must set the device
 * before Subscribe runs.
 */
using System;
using Lorlatra.Nrf.NrfDfu.Gatt;
using Plugin.BluetoothLE;

namespace Lorlatra.Nrf.NrfDfu.Dfu
{
    public class DfuEnter : IObservable<Boolean>, IDisposable
    {
        private const Byte ENTER_VALUE = 1;

        private IDevice Device { get; set; }

        /// <summary>
        /// Only stores the device; the service lookup and write happen in Subscribe.
        /// </summary>
        public IObservable<bool> Enter(IDevice device)
        {
            Device = device;
            return this;
        }

        public IDisposable Subscribe(IObserver<bool> observer)
        {
            Device.GetKnownService(DfuGatt.DfuService).Subscribe(s =>
            {
                s.GetKnownCharacteristics(DfuGatt.DfuButtonlessCharacteristicWithoutBonds).Subscribe(ch =>
                {
                    // Nordic's buttonless service rejects the enter write unless its indications
                    // are on, so they are enabled before writing.
                    ch.EnableNotifications(true).Subscribe(i =>
                    {
                        ch.Write(new Byte[] { ENTER_VALUE }).Subscribe(r =>
                        {
                            // Success here means only that the write was accepted; any reply the
                            // device sends through the enabled notifications is not read.
                            observer.OnNext(true);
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
            return this;
        }

        public void Dispose()
        {
        }
    }
}
