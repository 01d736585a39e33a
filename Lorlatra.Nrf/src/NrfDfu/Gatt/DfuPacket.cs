using System;
using Lorlatra.Nrf.NrfDfu.Types;

namespace Lorlatra.Nrf.NrfDfu.Gatt
{
    /// <summary>
    /// One write to the device; Point decides whether it goes to the control or the data
    /// characteristic.
    /// </summary>
    public class DfuPacket
    {
        /// <summary>
        /// Guid que contiene el ID para el packete
        /// </summary>
        public Guid Id { get; set; } = Guid.NewGuid();

        /// <summary>
        /// Identifica el datapoint o el control point
        /// </summary>
        public DfuPointType Point { get; set; }

        /// <summary>
        /// Tiene los datos a empaquetar para enviarlo por una caracteristica
        /// </summary>
        public byte[] Data { get; set; }
    }
}
