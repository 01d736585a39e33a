/*
 * Board scanning contract: an observable collection of ScanResultViewModel results, a
 * ShowMyDevices switch, an IsScanning flag, an async start and a synchronous stop.
 */
using Lorlatra.Layout.ViewModels;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Lorlatra.Layout.Core
{
    public interface IBoardHost
    {
        ObservableCollection<ScanResultViewModel> ScanResults { get; }
        bool ShowMyDevices { get; set; }
        bool IsScanning { get; }
        Task StartScan();
        void StopScan();
    }
}
