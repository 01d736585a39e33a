using System;

namespace Lorlatra.Nrf.NrfDfu.Gatt
{
    /// <summary>
    /// Wraps a failure during the DFU steps, with a label naming the step and the underlying
    /// exception.
    /// </summary>
    public class DfuException : Exception
    {
        /// <summary>
        /// Nombre de la extensiòn
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Excepcion en cualquier momento de la extensiòn
        /// </summary>
        public Exception Exception { get; set; }

        public DfuException() { }

        public DfuException(string name, Exception exception)
        {
            Name = name;
            Exception = exception;
        }
    }
}
