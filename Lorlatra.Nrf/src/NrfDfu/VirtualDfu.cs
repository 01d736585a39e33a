using System;
using System.IO;
using Lorlatra.Nrf.NrfDfu.Application;
using Plugin.BluetoothLE;
using Xamarin.Forms;

namespace Lorlatra.Nrf.NrfDfu
{
    /// <summary>
    /// The emulator's IDfu: there is no board to flash, so StartDFU unpacks the package and, on a
    /// main-thread timer, reports its init packet and then its firmware as sent in 177-byte packets
    /// every 10 ms (as DfuSchedule and DfuRunner send them at an MTU of 180), then completes with
    /// 100. A package DfuArchive cannot read raises OnError and returns false.
    /// </summary>
    public class VirtualDfu : IDfu
    {
        private const Int32 PACKET = 177;

        public event OnChange2 OnProgressChanged;

        public event OnChange3 OnNotify;

        public event OnChange2 OnInitChange;

        public event OnChange3 OnError;

        public event OnChange2 OnComplete;

        public bool StartDFU(string pathToFile, IDevice device)
        {
            var file = new DfuArchive().Unzip(File.ReadAllBytes(pathToFile));
            if (file == null)
            {
                OnError?.Invoke("Invalid File");
                return false;
            }

            Int32 init = 0, firmware = 0;
            Device.StartTimer(TimeSpan.FromMilliseconds(10), () =>
            {
                if (init < file.InitData.Length)
                {
                    init = Math.Min(init + PACKET, file.InitData.Length);
                    OnInitChange?.Invoke(init * 100 / file.InitData.Length);
                    return true;
                }

                firmware = Math.Min(firmware + PACKET, file.Firmware.Length);
                OnProgressChanged?.Invoke(firmware * 100 / file.Firmware.Length);
                if (firmware < file.Firmware.Length)
                {
                    return true;
                }

                OnComplete?.Invoke(100);
                return false;
            });

            return true;
        }
    }
}
