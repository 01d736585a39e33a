/*
 * Contract for starting a firmware update from a file path on a Bluetooth LE device, reporting
 * progress, notices, errors and completion through events.
 */
using Plugin.BluetoothLE;

namespace Lorlatra.Nrf
{
    public delegate void OnChange2(int a);
    public delegate void OnChange3(string a);

    public interface IDfu
    {
        event OnChange2 OnProgressChanged;
        event OnChange3 OnNotify;
        event OnChange2 OnInitChange;
        event OnChange3 OnError;        
        event OnChange2 OnComplete;   

        bool StartDFU(string pathToFile, IDevice device);
    }
}
