using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using Force.Crc32;
using Lorlatra.Nrf.NrfDfu;
using Lorlatra.Nrf.NrfDfu.Application;
using Lorlatra.Nrf.ViewModels;
using Lorlatra.Stubs;
using PhoneHost;
using Plugin.BluetoothLE;
using Plugin.BluetoothLE.Server;
using Xamarin.Forms;
using Xunit;
using static Lorlatra.Tests.PhoneSteps;

namespace Lorlatra.Tests
{
    /// <summary>
    /// 010 Nrf: updating a board's firmware from the cloud's list (J21), and the ported secure DFU
    /// against a test double of the board.
    /// </summary>
    [Collection("Phone")]
    public class NrfTests
    {
        public NrfTests()
        {
            // The app keeps its database and firmware folder in LocalApplicationData.
            NewAppData("lorlatra-nrf-");
        }

        [Fact]
        public void UpdatesTheSelectedBoardFromTheCloudList()
        {
            using var cloud = CloudServer.Start();
            using var phone = Phone.Start("Nrf", new PhoneOptions { Cloud = cloud.Address });
            var vm = OpenUpdatePage(phone);
            var statuses = new List<string>();
            vm.PropertyChanged += (s, e) => { if (e.PropertyName == nameof(vm.Status)) statuses.Add(vm.Status); };

            Assert.Contains("25:FA:3B:89:E0:24", phone.Screen);
            Assert.Contains("1.3", phone.Screen);
            Assert.Contains("0.1.11", phone.Screen);
            Assert.Equal(new[] { "0.1.12", "0.1.11" }, vm.Firmwares.Select(f => f.Version));

            phone.Send($"pick {phone.Items.First(i => i.Kind == "picker").Number} 0");
            phone.Send($"tap {Submit(phone, vm)}");
            Assert.True(SpinWait.SpinUntil(() => ((NavigationPage)phone.App.MainPage).CurrentPage is Lorlatra.Nrf.Views.MainPage, 10000));

            var firmware = vm.Firmwares[0];
            Assert.True(File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "firmware", firmware.Id.ToString(), firmware.FileName)));
            Assert.Contains(statuses, s => s.EndsWith("(1/2)"));
            Assert.Contains(statuses, s => s.EndsWith("(2/2)"));
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public void AFailedDownloadAsksForInternetAndAStoppedCloudGivesTheErrorDialog()
        {
            var cloud = CloudServer.Start();
            using var phone = Phone.Start("Nrf", new PhoneOptions { Cloud = cloud.Address });
            var vm = OpenUpdatePage(phone);
            cloud.Stop();

            phone.Send($"pick {phone.Items.First(i => i.Kind == "picker").Number} 0");
            phone.Send($"tap {Submit(phone, vm)}");
            Assert.True(SpinWait.SpinUntil(() => phone.DialogOpen, 10000));
            phone.Send("ok");

            phone.Send("back");
            phone.Send("tap " + Number(phone, "DK50018"));
            Assert.True(SpinWait.SpinUntil(() => phone.DialogOpen, 15000));
            Assert.Empty(phone.Errors);
        }

        [Theory]
        [InlineData(0, 0)]
        [InlineData(3, 5)] // the 3rd data packet is lost (CRC mismatch, the object is sent again), the 5th write fails once (retried)
        public void PortedDfuRunsAWholeUpdateOnTheBoard(int lostPacket, int failedWrite)
        {
            var (dat, bin) = (Bytes(40, 1), Bytes(1000, 2));
            var board = new DfuBoard { LostPacket = lostPacket, FailedWrite = failedWrite };
            var (init, progress, complete) = (new List<int>(), new List<int>(), new List<int>());
            var dfu = new PortedDfu();
            dfu.OnInitChange += init.Add;
            dfu.OnProgressChanged += progress.Add;
            dfu.OnComplete += complete.Add;

            var phoneAdapter = CrossBleAdapter.Current;
            CrossBleAdapter.Current = board;
            try
            {
                Assert.True(dfu.StartDFU(Package(dat, bin), board.App));
                Assert.True(SpinWait.SpinUntil(() => board.Executed[2] == bin.Length, 10000));
            }
            finally
            {
                CrossBleAdapter.Current = phoneAdapter;
            }

            Assert.Equal(Crc32Algorithm.Compute(dat), Crc32Algorithm.Compute(board.Received[1].ToArray()));
            Assert.Equal(Crc32Algorithm.Compute(bin), Crc32Algorithm.Compute(board.Received[2].ToArray()));
            Assert.Equal(100, init.Last());
            Assert.Equal(100, progress.Last());
            Assert.Equal(new[] { 100 }, complete);
        }

        [Fact]
        public void FirmwareVersionsOrderNumericallyAndBadPackagesAreRefused()
        {
            Assert.True(new VersionComparer().Compare("0.1.10", "0.1.9") > 0);
            Assert.Null(new DfuArchive().Unzip(Zip(("app.bin", new byte[4]))));
            Assert.Null(new DfuArchive().Unzip(Zip(("manifest.json", Manifest), ("app.bin", new byte[4]))));

            var path = Path.GetTempFileName();
            File.WriteAllBytes(path, Zip(("app.bin", new byte[4])));
            var errors = new List<string>();
            var dfu = new VirtualDfu();
            dfu.OnError += errors.Add;
            Assert.False(dfu.StartDFU(path, null));
            Assert.Single(errors);
        }

        /// <summary>Scan Boards, the first simulated board, then the update page it leads to, once it lists the cloud's firmware.</summary>
        internal static UpdateFirmwareViewModel OpenUpdatePage(Phone phone)
        {
            phone.Send("tap " + Number(phone, "Scan Boards"));
            phone.Send("wait 2500");
            phone.Send("tap " + Number(phone, "DK50018"));
            UpdateFirmwareViewModel vm = null;
            Assert.True(SpinWait.SpinUntil(() => (vm = ((NavigationPage)phone.App.MainPage).CurrentPage.BindingContext as UpdateFirmwareViewModel)?.Firmwares?.Count > 1, 10000));
            phone.Send("screen");
            return vm;
        }

        internal static int Submit(Phone phone, UpdateFirmwareViewModel vm) =>
            phone.Items.First(item => item.Target is Button button && button.Command == vm.SubmitCommand).Number;

        private static byte[] Bytes(int length, int seed)
        {
            var bytes = new byte[length];
            new Random(seed).NextBytes(bytes);
            return bytes;
        }

        private static readonly byte[] Manifest = System.Text.Encoding.UTF8.GetBytes(
            "{\"manifest\":{\"application\":{\"bin_file\":\"app.bin\",\"dat_file\":\"app.dat\"}}}");

        private static byte[] Zip(params (string Name, byte[] Data)[] entries)
        {
            using var stream = new MemoryStream();
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Create))
                foreach (var (name, data) in entries)
                    using (var entry = zip.CreateEntry(name).Open()) entry.Write(data, 0, data.Length);
            return stream.ToArray();
        }

        private static string Package(byte[] dat, byte[] bin)
        {
            var path = Path.GetTempFileName();
            File.WriteAllBytes(path, Zip(("manifest.json", Manifest), ("app.dat", dat), ("app.bin", bin)));
            return path;
        }
    }

    /// <summary>
    /// Test double of Plugin.BluetoothLE's adapter and devices: a board (App) that, once 1 is
    /// written to its buttonless characteristic, is found by the scan as its bootloader, which
    /// answers the secure DFU control point as DfuRunner expects (select, create, CRC, execute)
    /// and keeps what the packet characteristic receives, per object type (1 init, 2 firmware).
    /// </summary>
    internal sealed class DfuBoard : IAdapter
    {
        private const int MaxSize = 256;
        private byte type;
        private int packets;
        private bool entered;

        public DfuBoard()
        {
            App = new BleDevice("Board", ConnectionStatus.Connected,
                new Characteristic(DfuGatt.DfuButtonlessCharacteristicWithoutBonds, value => { entered = value[0] == 1; return null; }));
            Bootloader = new BleDevice("Board DFU", ConnectionStatus.Disconnected,
                new Characteristic(DfuGatt.SecureDFUControlPointCharacteristic, Answer),
                new Characteristic(DfuGatt.SecureDFUPacketCharacteristic, Receive));
        }

        public BleDevice App { get; }
        public BleDevice Bootloader { get; }
        public int LostPacket { get; set; }
        public int FailedWrite { get; set; }
        public Dictionary<byte, List<byte>> Received { get; } = new Dictionary<byte, List<byte>> { [1] = new List<byte>(), [2] = new List<byte>() };
        public Dictionary<byte, int> Executed { get; } = new Dictionary<byte, int> { [1] = 0, [2] = 0 };

        private byte[] Answer(byte[] command)
        {
            switch (command[0])
            {
                case 0x06:
                    type = command[1];
                    return Reply(0x06, MaxSize, Received[type].Count, (int)Crc(type));
                case 0x01:
                    Received[type].RemoveRange(Executed[type], Received[type].Count - Executed[type]);
                    return Reply(0x01);
                case 0x03:
                    return Reply(0x03, Received[type].Count, (int)Crc(type));
                default:
                    Executed[type] = Received[type].Count;
                    return Reply(0x04);
            }
        }

        private byte[] Receive(byte[] data)
        {
            if (++packets == FailedWrite) throw new BleException("write failed");
            if (packets != LostPacket) Received[type].AddRange(data);
            return null;
        }

        private uint Crc(byte type) => Crc32Algorithm.Compute(Received[type].ToArray());

        private static byte[] Reply(byte opcode, params int[] values) =>
            new byte[] { 0x60, opcode, 0x01 }.Concat(values.SelectMany(BitConverter.GetBytes)).ToArray();

        public string DeviceName => "Test";
        public IAdvertiser Advertiser => null;
        public AdapterFeatures Features => AdapterFeatures.None;
        public AdapterStatus Status => AdapterStatus.PoweredOn;
        public bool IsScanning { get; private set; }
        public IObservable<IGattServer> CreateGattServer() => throw new NotSupportedException();
        public IObservable<IEnumerable<IDevice>> GetConnectedDevices(Guid? serviceUuid = null) => throw new NotSupportedException();
        public IObservable<IDevice> GetKnownDevice(Guid deviceId) => throw new NotSupportedException();
        public IObservable<IEnumerable<IDevice>> GetPairedDevices() => throw new NotSupportedException();
        public IObservable<IScanResult> Scan(ScanConfig config = null)
        {
            IsScanning = true;
            return entered ? Observable.Return<IScanResult>(new ScanDouble(Bootloader, null, new[] { DfuGatt.DfuService })) : Observable.Never<IScanResult>();
        }
        public void OpenSettings() { }
        public void SetAdapterState(bool enable) { }
        public void StopScan() => IsScanning = false;
        public IObservable<IDevice> WhenDeviceStateRestored() => Observable.Never<IDevice>();
        public IObservable<AdapterStatus> WhenStatusChanged() => Observable.Return(Status);
    }

    internal sealed class BleDevice : IDevice, IGattService
    {
        private readonly BehaviorSubject<ConnectionStatus> status;
        private readonly Characteristic[] characteristics;

        public BleDevice(string name, ConnectionStatus initial, params Characteristic[] characteristics)
        {
            Name = name;
            status = new BehaviorSubject<ConnectionStatus>(initial);
            this.characteristics = characteristics;
        }

        public string Name { get; }
        public Guid Uuid { get; } = Guid.NewGuid();
        public int MtuSize => 23;
        public PairingStatus PairingStatus => PairingStatus.Unavailable;
        public ConnectionStatus Status => status.Value;
        public object NativeDevice => null;
        public DeviceFeatures Features => DeviceFeatures.None;
        public IGattReliableWriteTransaction BeginReliableWriteTransaction() => throw new NotSupportedException();
        public void CancelConnection() => status.OnNext(ConnectionStatus.Disconnected);
        public void Connect(ConnectionConfig config = null) => status.OnNext(ConnectionStatus.Connected);
        public IObservable<IGattService> DiscoverServices() => Observable.Return<IGattService>(this);
        public IObservable<IGattService> GetKnownService(Guid serviceUuid) =>
            serviceUuid == DfuGatt.DfuService ? Observable.Return<IGattService>(this) : Observable.Empty<IGattService>();
        public IObservable<IGattCharacteristic> GetKnownCharacteristics(params Guid[] ids) =>
            characteristics.Where(c => ids.Contains(c.Uuid)).ToObservable();
        public IObservable<bool> PairingRequest(string pin = null) => throw new NotSupportedException();
        public IObservable<int> ReadRssi() => throw new NotSupportedException();
        public IObservable<int> RequestMtu(int size) => Observable.Return(size);
        public IObservable<ConnectionStatus> WhenStatusChanged() => status;
        public IObservable<BleException> WhenConnectionFailed() => Observable.Never<BleException>();
        public IObservable<int> WhenMtuChanged() => Observable.Never<int>();
        public IObservable<string> WhenNameUpdated() => Observable.Never<string>();
    }

    /// <summary>A written value goes to the handler; what it returns comes back as a notification, on another thread as from a radio.</summary>
    internal sealed class Characteristic : IGattCharacteristic
    {
        private readonly Func<byte[], byte[]> handler;
        private readonly Subject<CharacteristicGattResult> notifications = new Subject<CharacteristicGattResult>();

        public Characteristic(Guid uuid, Func<byte[], byte[]> handler)
        {
            Uuid = uuid;
            this.handler = handler;
        }

        public Guid Uuid { get; }
        public IObservable<CharacteristicGattResult> Read() => throw new NotSupportedException();
        public IObservable<CharacteristicGattResult> Write(byte[] value) => Observable.Defer(() =>
        {
            var answer = handler(value);
            if (answer != null) Task.Run(() => notifications.OnNext(new CharacteristicGattResult(this, answer)));
            return Observable.Return(new CharacteristicGattResult(this, value));
        });
        public IObservable<CharacteristicGattResult> WriteWithoutResponse(byte[] value) => Write(value);
        public IObservable<CharacteristicGattResult> EnableNotifications(bool useIndicationsIfAvailable = false) =>
            Observable.Return(new CharacteristicGattResult(this, null));
        public IObservable<CharacteristicGattResult> WhenNotificationReceived() => notifications;
    }
}
