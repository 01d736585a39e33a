using Lorlatra.Nrf.NrfDfu.Gatt;

using Plugin.BluetoothLE;

using System;
using System.Linq;

namespace Lorlatra.Nrf.NrfDfu.Dfu
{
    /// <summary>
    /// Scans for a device in DFU mode whose advertised name contains "DFU" and which lists the DFU
    /// service; it emits the first match.
    /// </summary>
    public class DfuSearch : IObservable<IDevice>, IDisposable
    {
        private const String NAME_SUFFIX = "DFU";

        private IAdapter Adapter { get; set; }

        public IObservable<IDevice> Search(IAdapter adapter)
        {
            Adapter = adapter;
            return this;
        }

        public IDisposable Subscribe(IObserver<IDevice> observer)
        {
            // Any scan already running is stopped before the new scan starts.
            if (Adapter.IsScanning)
            {
                Adapter.StopScan();
            }

            Adapter.ScanExtra(null, false).Subscribe(d =>
            {
                //Si el nombre del dispositivo es nulo no continua
                var data = d.AdvertisementData;
                var name = data.LocalName;

                if (String.IsNullOrEmpty(name)) return;

                // Filtro del nombre del dispositivo contenga DFU y su servicio es igual a DfuService
                if (name.Contains(NAME_SUFFIX)
                    && data.ServiceUuids.Contains(DfuGatt.DfuService))
                {
                    // The scan stops before the device is emitted, so only one device is reported.
                    Adapter.StopScan();
                    //Siguiente paso en el observer, el cual es el IDevice filtrado
                    observer.OnNext(d.Device);
                    observer.OnCompleted();
                }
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
