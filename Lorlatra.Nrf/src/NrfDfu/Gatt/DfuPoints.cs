using Lorlatra.Nrf.NrfDfu.Types;
using Plugin.BluetoothLE;

namespace Lorlatra.Nrf.NrfDfu.Gatt
{
    /// <summary>
    /// Holds the control point and data point characteristics found on the DFU service.
    /// </summary>
    public class DfuPoints
    {
        /// <summary>
        /// Control que guardara la caracteristica del control point
        /// </summary>
        public IGattCharacteristic Control { get; set; }

        /// <summary>
        /// Datos que guardara la caracteristica del data point
        /// </summary>
        public IGattCharacteristic Data { get; set; }

        /// <summary>
        /// The MTU the device granted
        /// </summary>
        public int Mtu { get; set; }

        public DfuPoints() { }

        public DfuPoints(IGattCharacteristic control, IGattCharacteristic data)
        {
            Control = control;
            Data = data;
        }
    }
}
