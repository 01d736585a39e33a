using Plugin.BluetoothLE;

namespace Lorlatra.Nrf.NrfDfu
{
    /// <summary>
    /// Implements IDfu without performing an update: StartDFU returns false.
    /// </summary>
    public class VirtualDfu : IDfu
    {
        public event OnChange2 OnProgressChanged;

        public event OnChange3 OnNotify;

        public event OnChange2 OnInitChange;

        public event OnChange3 OnError;

        public event OnChange2 OnComplete;

        public bool StartDFU(string pathToFile, IDevice device)
        {
            return false;
        }
    }
}
