// Stands in for the Nordic DFU library's DfuBaseService. It does not update a device (there is none
// here): started with an Intent carrying EXTRA_DEVICE_ADDRESS and EXTRA_FILE_PATH, it reads the firmware
// package (a zip), reports to the progress listeners the steps of a buttonless secure DFU - connecting,
// entering DFU mode, reconnecting to the bootloader, validating the init packet, sending the image -
// and completion. The image (the package's .bin files) goes in packets of EXTRA_CURRENT_MTU - 3 bytes
// (no peer here takes up the larger MTU asked for), one every few milliseconds; OnProgressChanged
// reports each new percent. A file that is missing or no zip with an image gives OnError.
using System;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;

namespace NO.Nordicsemi.Android.Dfu
{
    public abstract class DfuBaseService : IntentService
    {
        private const string Extra = "no.nordicsemi.android.dfu.extra.";
        private const int PacketMilliseconds = 5;
        private const int ErrorFileInvalid = 1;
        private const int ErrorTypeOther = 0;

        /// <summary>The activity a tap on the DFU notification opens.</summary>
        protected abstract Java.Lang.Class NotificationTarget { get; }

        protected virtual bool IsDebug => false;

        protected override void OnHandleIntent(Intent intent)
        {
            string address = intent.GetStringExtra(Extra + "EXTRA_DEVICE_ADDRESS");
            long size;
            try
            {
                using (var package = ZipFile.OpenRead(intent.GetStringExtra(Extra + "EXTRA_FILE_PATH")))
                    size = package.Entries.Where(entry => entry.Name.EndsWith(".bin")).Sum(entry => entry.Length);
                if (size == 0) throw new InvalidOperationException("The firmware package holds no image.");
            }
            catch (Exception e)
            {
                DfuServiceListenerHelper.Report(listener => listener.OnError(address, ErrorFileInvalid, ErrorTypeOther, e.Message));
                return;
            }

            DfuServiceListenerHelper.Report(listener => listener.OnDeviceConnecting(address));
            DfuServiceListenerHelper.Report(listener => listener.OnDeviceConnected(address));
            DfuServiceListenerHelper.Report(listener => listener.OnDfuProcessStarting(address));
            DfuServiceListenerHelper.Report(listener => listener.OnEnablingDfuMode(address));
            DfuServiceListenerHelper.Report(listener => listener.OnDeviceConnecting(address));
            DfuServiceListenerHelper.Report(listener => listener.OnDeviceConnected(address));
            DfuServiceListenerHelper.Report(listener => listener.OnFirmwareValidating(address));
            DfuServiceListenerHelper.Report(listener => listener.OnDfuProcessStarted(address));

            int packet = intent.GetIntExtra(Extra + "EXTRA_CURRENT_MTU", 23) - 3;
            var started = DateTime.UtcNow;
            int reported = 0;
            for (long sent = 0; sent < size;)
            {
                Thread.Sleep(PacketMilliseconds);
                sent = Math.Min(sent + packet, size);
                int percent = (int)(sent * 100 / size);
                if (percent == reported) continue;
                reported = percent;
                float speed = (float)packet / PacketMilliseconds;
                float average = (float)(sent / Math.Max(1, (DateTime.UtcNow - started).TotalMilliseconds));
                DfuServiceListenerHelper.Report(listener => listener.OnProgressChanged(address, percent, speed, average, 1, 1));
            }

            DfuServiceListenerHelper.Report(listener => listener.OnDeviceDisconnecting(address));
            DfuServiceListenerHelper.Report(listener => listener.OnDeviceDisconnected(address));
            DfuServiceListenerHelper.Report(listener => listener.OnDfuCompleted(address));
        }
    }
}
