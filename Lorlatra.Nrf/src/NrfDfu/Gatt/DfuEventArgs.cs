using System;

namespace Lorlatra.Nrf.NrfDfu.Gatt
{
    /// <summary>
    /// Payload for DFU progress events: an operation name and a percentage.
    /// </summary>
    public class DfuEventArgs : EventArgs
    {
        /// <summary>
        /// Nombre del servicio
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Progreso de la operacion
        /// </summary>
        public int Progress { get; set; }

        public DfuEventArgs() { }

        public DfuEventArgs(string name)
        {
            Name = name;
        }

        public DfuEventArgs(string name, int progress)
        {
            Name = name;
            Progress = progress;
        }
    }
}
