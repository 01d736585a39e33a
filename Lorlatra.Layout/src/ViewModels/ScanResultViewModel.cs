using System;
using Lorlatra.Layout.Board;
using Lorlatra.Layout.Extentions;
using Plugin.BluetoothLE;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Lorlatra.Layout.ViewModels
{
    /// <summary>
    /// One board heard in a scan, refreshed by each advertisement of the same board.
    /// </summary>
    public class ScanResultViewModel : ReactiveObject
    {
        [Reactive] public Guid Uuid { get; private set; }
        [Reactive] public string Name { get; private set; }
        [Reactive] public BoardInfo BoardInfo { get; private set; }
        [Reactive] public bool IsConnectable { get; private set; }
        public IDevice Device { get; private set; }
        public DateTime LastAdvertise { get; private set; }
        public bool IsConnected => Device != null && Device.Status == ConnectionStatus.Connected;

        /// <summary>
        /// Takes the device and board data of the latest advertisement.
        /// </summary>
        public void TrySet(IScanResult result)
        {
            Uuid = result.GetUuid();
            Device = result.Device;
            Name = result.Device.Name;
            BoardInfo = result.ToBoardInfo();
            IsConnectable = result.AdvertisementData?.IsConnectable ?? false;
            LastAdvertise = DateTime.UtcNow;
        }
    }
}
