/*
 * Holds the init packet and firmware image read from a DFU archive.
 */
namespace Lorlatra.Nrf.NrfDfu.Application
{
    public class DfuData
    {
        public byte[] InitData { get; set; }

        public byte[] Firmware { get; set; }
    }
}
