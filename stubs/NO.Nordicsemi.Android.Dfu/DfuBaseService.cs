// Stands in for the Nordic DFU library's DfuBaseService. Started with an Intent carrying EXTRA_DEVICE_ADDRESS
// and EXTRA_FILE_PATH, it updates the device at that address through the phone's Bluetooth radio
// (CrossBleAdapter.Current, the radio stand-in): it reads the firmware package (a zip whose manifest.json
// names the init packet and the image), connects and enters the bootloader through the buttonless DFU
// characteristic, finds the bootloader at the device's address plus one and connects to it, then sends the
// init packet and the image as secure DFU objects (select, then for each object create, packets of
// EXTRA_CURRENT_MTU - 3 bytes, CRC checked against what was sent, execute). No peer here takes up the larger
// MTU asked for. It reports to the progress listeners each step as it happens, OnProgressChanged for each new
// percent of the image, and completion once the last execute has succeeded. A package that can't be read, a
// device that can't be found or connected, or an error answer of the bootloader gives OnError.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using Android.App;
using Android.Content;
using Force.Crc32;
using Newtonsoft.Json.Linq;
using Plugin.BluetoothLE;

namespace NO.Nordicsemi.Android.Dfu
{
    public abstract class DfuBaseService : IntentService
    {
        private const string Extra = "no.nordicsemi.android.dfu.extra.";
        private const int ErrorFileInvalid = 1;
        private const int ErrorCommunication = 2;
        private const int ErrorRemote = 3;
        private const int ErrorTypeOther = 0;
        private const int ErrorTypeRemote = 3;
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);

        /// <summary>The activity a tap on the DFU notification opens.</summary>
        protected abstract Java.Lang.Class NotificationTarget { get; }

        protected virtual bool IsDebug => false;

        protected override void OnHandleIntent(Intent intent)
        {
            string address = intent.GetStringExtra(Extra + "EXTRA_DEVICE_ADDRESS");
            byte[] init, image;
            try
            {
                (init, image) = Read(intent.GetStringExtra(Extra + "EXTRA_FILE_PATH"));
            }
            catch (Exception e)
            {
                DfuServiceListenerHelper.Report(listener => listener.OnError(address, ErrorFileInvalid, ErrorTypeOther, e.Message));
                return;
            }

            try
            {
                var adapter = CrossBleAdapter.Current;
                var device = Guid.TryParse(address, out var id) ? adapter.GetKnownDevice(id).FirstOrDefaultAsync().Wait() : null;
                if (device == null)
                    throw new DfuException(ErrorCommunication, ErrorTypeOther, "The device " + address + " was not found.");
                Connect(address, device);
                DfuServiceListenerHelper.Report(listener => listener.OnDfuProcessStarting(address));
                DfuServiceListenerHelper.Report(listener => listener.OnEnablingDfuMode(address));
                var buttonless = Characteristic(device, SimulatedBoard.Buttonless);
                buttonless.EnableNotifications(true).Wait();
                Command(buttonless, 0x20, 0x01);
                device.WhenStatusChanged().FirstAsync(s => s == ConnectionStatus.Disconnected).Timeout(Timeout).Wait();
                DfuServiceListenerHelper.Report(listener => listener.OnDeviceDisconnected(address));

                var bootloaderId = Bootloader.AddressOf(device.Uuid);
                var bootloader = adapter.Scan().FirstAsync(result => result.Device.Uuid == bootloaderId).Timeout(Timeout).Wait().Device;
                Connect(address, bootloader);
                var control = Characteristic(bootloader, Bootloader.ControlPoint);
                control.EnableNotifications(true).Wait();
                var packet = Characteristic(bootloader, Bootloader.Packet);
                int packetSize = intent.GetIntExtra(Extra + "EXTRA_CURRENT_MTU", 23) - 3;
                DfuServiceListenerHelper.Report(listener => listener.OnFirmwareValidating(address));
                Send(control, packet, 1, init, packetSize, null);
                DfuServiceListenerHelper.Report(listener => listener.OnDfuProcessStarted(address));
                var started = DateTime.UtcNow;
                int reported = 0;
                Send(control, packet, 2, image, packetSize, sent =>
                {
                    int percent = (int)(sent * 100L / image.Length);
                    if (percent == reported) return;
                    reported = percent;
                    float average = (float)(sent / Math.Max(1, (DateTime.UtcNow - started).TotalMilliseconds));
                    DfuServiceListenerHelper.Report(listener => listener.OnProgressChanged(address, percent, average, average, 1, 1));
                });

                DfuServiceListenerHelper.Report(listener => listener.OnDeviceDisconnecting(address));
                bootloader.CancelConnection();
                DfuServiceListenerHelper.Report(listener => listener.OnDeviceDisconnected(address));
                DfuServiceListenerHelper.Report(listener => listener.OnDfuCompleted(address));
            }
            catch (Exception e)
            {
                var error = e as DfuException ?? new DfuException(ErrorCommunication, ErrorTypeOther, e.Message);
                DfuServiceListenerHelper.Report(listener => listener.OnError(address, error.Error, error.ErrorType, error.Message));
            }
        }

        /// <summary>The init packet and the image that the package's manifest names.</summary>
        private static (byte[] Init, byte[] Image) Read(string path)
        {
            using (var package = ZipFile.OpenRead(path))
            {
                byte[] Entry(string name)
                {
                    using (var stream = package.Entries.First(entry => entry.Name == name).Open())
                    using (var bytes = new MemoryStream())
                    {
                        stream.CopyTo(bytes);
                        return bytes.ToArray();
                    }
                }
                var application = JObject.Parse(System.Text.Encoding.UTF8.GetString(Entry("manifest.json")))["manifest"]["application"];
                var image = Entry((string)application["bin_file"]);
                if (image.Length == 0) throw new InvalidDataException("The firmware package holds no image.");
                return (Entry((string)application["dat_file"]), image);
            }
        }

        private static void Connect(string address, IDevice device)
        {
            DfuServiceListenerHelper.Report(listener => listener.OnDeviceConnecting(address));
            device.ConnectWait().Timeout(Timeout).Wait();
            DfuServiceListenerHelper.Report(listener => listener.OnDeviceConnected(address));
        }

        private static IGattCharacteristic Characteristic(IDevice device, Guid id) =>
            device.GetKnownService(SimulatedBoard.DfuService).Timeout(Timeout).Wait().GetKnownCharacteristics(id).Wait();

        /// <summary>Sends the command (opcode and parameters) and gives the device's answer, a notification: response, opcode, status, values.</summary>
        private static byte[] Command(IGattCharacteristic characteristic, byte response, params byte[] command)
        {
            var answer = characteristic.WhenNotificationReceived().Select(n => n.Data).FirstAsync().Timeout(Timeout).ToTask();
            characteristic.Write(command).Wait();
            var data = answer.GetAwaiter().GetResult();
            if (data.Length < 3 || data[0] != response || data[1] != command[0])
                throw new DfuException(ErrorRemote, ErrorTypeRemote, "Unexpected answer " + BitConverter.ToString(data));
            if (data[2] != 0x01)
                throw new DfuException(ErrorRemote, ErrorTypeRemote, $"The device answered {command[0]:X2} with error {data[2]:X2}");
            return data;
        }

        /// <summary>Sends the data as objects of the type (1 init packet, 2 image), each checked and executed.</summary>
        private static void Send(IGattCharacteristic control, IGattCharacteristic packet, byte type, byte[] data, int packetSize, Action<int> progress)
        {
            int maxSize = BitConverter.ToInt32(Command(control, 0x60, 0x06, type), 3);
            for (int offset = 0; offset < data.Length; offset += maxSize)
            {
                int size = Math.Min(maxSize, data.Length - offset);
                Command(control, 0x60, new byte[] { 0x01, type }.Concat(BitConverter.GetBytes(size)).ToArray());
                for (int sent = offset; sent < offset + size; sent += packetSize)
                {
                    packet.WriteWithoutResponse(new ArraySegment<byte>(data, sent, Math.Min(packetSize, offset + size - sent)).ToArray()).Wait();
                    progress?.Invoke(Math.Min(sent + packetSize, offset + size));
                }
                var crc = Command(control, 0x60, 0x03);
                if (BitConverter.ToInt32(crc, 3) != offset + size || BitConverter.ToUInt32(crc, 7) != Crc32Algorithm.Compute(data, 0, offset + size))
                    throw new DfuException(ErrorRemote, ErrorTypeRemote, "The object's CRC does not match what was sent.");
                Command(control, 0x60, 0x04);
            }
        }

        private sealed class DfuException : Exception
        {
            public DfuException(int error, int errorType, string message) : base(message)
            {
                Error = error;
                ErrorType = errorType;
            }

            public int Error { get; }
            public int ErrorType { get; }
        }
    }
}
