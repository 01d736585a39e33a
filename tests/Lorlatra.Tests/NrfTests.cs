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
using Lorlatra.Layout.Core;
using Lorlatra.Nrf.NrfDfu;
using Lorlatra.Nrf.NrfDfu.Application;
using Lorlatra.Nrf.NrfDfu.Gatt;
using Lorlatra.Nrf.NrfDfu.Parsers;
using Lorlatra.Nrf.NrfDfu.Types;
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
    /// against the radio's board.
    /// </summary>
    [Collection("Phone")]
    public class NrfTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test starts with an empty app-data
        /// folder, and Image finds only the packages that this test downloaded.
        /// </summary>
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

            // The address shown is the same six bytes as PhoneSteps.MockBoard.
            Assert.Contains("25:FA:3B:89:E0:24", phone.Screen);
            Assert.Contains("1.3", phone.Screen);
            Assert.Contains("0.1.11", phone.Screen);

            // Flash picks index 0, so 0.1.12 is installed; it also asserts the list matches this
            // array in order, so the newest version must be listed first.
            var statuses = Flash(phone, "0.1.12", "0.1.11");
            Assert.IsType<Lorlatra.Nrf.Views.MainPage>(CurrentPage(phone));

            var firmware = vm.Firmwares[0];
            // A download is kept under firmware, then the firmware's Id, then its FileName;
            // Firmwares[0] is the entry that was picked.
            Assert.True(File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "firmware", firmware.Id.ToString(), firmware.FileName)));
            // Flash subscribed to Status before submitting, so every status the update went
            // through is in the list, including both counted steps.
            Assert.Contains(statuses, s => s.EndsWith("(1/2)"));
            Assert.Contains(statuses, s => s.EndsWith("(2/2)"));

            // Sleep stops the cloud keep-alive and resume starts it again.
            var keepAlive = Timer(Resolve<IAppDispatcher>(phone), "CloudDispatcher", "KeepConnection");
            phone.Send("sleep");
            Assert.False(keepAlive.Enabled);
            phone.Send("resume");
            Assert.True(keepAlive.Enabled);
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public void AFailedDownloadAsksForInternetAndAStoppedCloudGivesTheErrorDialog()
        {
            // The cloud is stopped after the page has listed its firmware, so the list loads but
            // the download that submit starts fails.
            var cloud = CloudServer.Start();
            using var phone = Phone.Start("Nrf", new PhoneOptions { Cloud = cloud.Address });
            var vm = OpenUpdatePage(phone);
            cloud.Stop();

            phone.Send($"pick {phone.Items.First(i => i.Kind == "picker").Number} 0");
            phone.Send($"tap {Submit(phone, vm)}");
            Assert.True(SpinWait.SpinUntil(() => phone.DialogOpen, 10000));
            phone.Send("ok");

            // Opening the board again needs the firmware list, which now cannot be loaded, so the
            // other dialog comes and gets a longer wait.
            phone.Send("back");
            phone.Send("tap " + Number(phone, "DK50018"));
            Assert.True(SpinWait.SpinUntil(() => phone.DialogOpen, 15000));
            Assert.Empty(phone.Errors);
        }

        /// <summary>
        /// PortedDfu on a physical phone of another platform (UWP) drives the ported secure DFU against
        /// the radio's DR50215: enter, find the bootloader, send the init packet and the image (a packet
        /// write that fails once is sent again) in packets that fit the MTU of 180 less its 3-byte
        /// header. The board starts the image whole; the events come on the main thread, completion
        /// once, after the last execute. A second update whose control point write fails gives an error.
        /// </summary>
        [Fact]
        public void PortedDfuSendsTheWholeImageToTheBoardsBootloader()
        {
            // Fixed seeds give the same bytes on every run. With 177-byte packets the 9000-byte
            // image takes 51 writes: 50 of 177 bytes and one of 150.
            var (dat, bin) = (Bytes(40, 1), Bytes(9000, 2));
            using var phone = Physical("Nrf", platform: "UWP");
            var board = phone.Radio.DR50215;
            // The first write to the packet characteristic fails, so the image only arrives whole
            // if that packet is sent again.
            board.Bootloader.FailWrites(DfuGatt.SecureDFUPacketCharacteristic, 1);
            var dfu = Resolve<Lorlatra.Nrf.IDfu>(phone);
            Assert.IsType<PortedDfu>(dfu);
            // offMainThread records the name of any event raised where Device.IsInvokeRequired is
            // true, so it stays empty only if all events came on the main thread.
            var (init, progress, complete, offMainThread) = (new List<int>(), new List<int>(), new List<int>(), new List<string>());
            dfu.OnInitChange += p => { init.Add(p); if (Device.IsInvokeRequired) offMainThread.Add("init"); };
            dfu.OnProgressChanged += p => { progress.Add(p); if (Device.IsInvokeRequired) offMainThread.Add("progress"); };
            dfu.OnComplete += p => { complete.Add(p); if (Device.IsInvokeRequired) offMainThread.Add("complete"); };

            board.Connect();
            var package = Package(dat, bin);
            Device.BeginInvokeOnMainThread(() => dfu.StartDFU(package, board));
            // With 120 tries and the default pause of 250 ms, the wait lasts at most 30 seconds.
            WaitFor(phone, () => complete.Count > 0 && board.Firmware != null, tries: 120);
            Assert.Equal(Crc32Algorithm.Compute(bin), Crc32Algorithm.Compute(board.Firmware));
            Assert.False(board.InBootloader);
            Assert.Equal((100, 100), (init.Last(), progress.Last()));
            Assert.Equal(new[] { 100 }, complete);
            Assert.Empty(offMainThread);
            // 177 is the MTU of 180 less the 3-byte header.
            Assert.All(board.Bootloader.Writes(DfuGatt.SecureDFUPacketCharacteristic), w => Assert.InRange(w.Length, 1, 177));
            // If Unpack returns null, the ?. gives null and the Equal fails instead of throwing.
            Assert.Equal(DfuResultType.Success, new PrnParser().Unpack(new byte[] { 0x60, 0x02, 0x01 })?.DfuResult);

            var errors = new List<string>();
            // OnError is subscribed only now, so an error from the first run would not be counted
            // here.
            dfu.OnError += errors.Add;
            board.Bootloader.FailWrites(DfuGatt.SecureDFUControlPointCharacteristic, 1);
            board.Connect();
            Device.BeginInvokeOnMainThread(() => dfu.StartDFU(package, board));
            WaitFor(phone, () => errors.Count > 0, tries: 120);
            // The failed second run must not raise a second completion.
            Assert.Single(complete);
        }

        [Fact]
        public void ASecondTapOnUpdateWhileTheFirmwareDownloadsStartsNoSecondUpdate()
        {
            using var cloud = CloudServer.Start();
            using var phone = Phone.Start("Nrf", new PhoneOptions { Cloud = cloud.Address });
            var vm = OpenUpdatePage(phone);
            var inProgress = new List<bool>();
            // Records every value InProgress takes, so the list shows how many updates began.
            vm.PropertyChanged += (s, e) => { if (e.PropertyName == nameof(vm.InProgress)) inProgress.Add(vm.InProgress); };
            phone.Send($"pick {Kind(phone, "picker")} 0");
            // Both Execute calls run in one main-thread callback, so the second comes while the
            // first is still running; the recorded [true, false] shows that only one update ran.
            Device.BeginInvokeOnMainThread(() => { vm.SubmitCommand.Execute(null); vm.SubmitCommand.Execute(null); });
            WaitFor(phone, () => !(CurrentPage(phone) is Lorlatra.Nrf.Views.UpdateFirmwarePage), tries: 120);
            Assert.Equal(new[] { true, false }, inProgress);
        }

        [Fact]
        public void FirmwareVersionsOrderNumericallyAndBadPackagesAreRefused()
        {
            // Compared as text, "0.1.10" would sort before "0.1.9"; compared by numbers, 10 is
            // greater than 9.
            Assert.True(new VersionComparer().Compare("0.1.10", "0.1.9") > 0);
            // Without manifest.json the package is refused.
            Assert.Null(new DfuArchive().Unzip(Zip(("app.bin", new byte[4]))));
            // The manifest names app.dat, which this package lacks, so it is refused as well.
            Assert.Null(new DfuArchive().Unzip(Zip(("manifest.json", Manifest), ("app.bin", new byte[4]))));
            var image = Bytes(200000, 3);
            Assert.Equal(image, new DfuArchive().Unzip(Zip(("manifest.json", Manifest), ("app.dat", new byte[8]), ("app.bin", image))).Firmware);

            var path = Path.GetTempFileName();
            File.WriteAllBytes(path, Zip(("app.bin", new byte[4])));
            var errors = new List<string>();
            // A package that Unzip refuses makes StartDFU return false and raise OnError exactly
            // once; no board is needed for this.
            var dfu = new VirtualDfu();
            dfu.OnError += errors.Add;
            Assert.False(dfu.StartDFU(path, null));
            Assert.Single(errors);
        }

        /// <summary>
        /// On a physical phone of another platform (UWP) the main app updates the DR50215, opened
        /// from the board list, and the DK50018, from its board page, twice, through PortedDfu; the
        /// board starts each image whole and each update leaves the page as the first one does.
        /// </summary>
        [Fact]
        public void APhysicalPhoneOfAnotherPlatformUpdatesItsBoardsThroughPortedDfu()
        {
            using var cloud = CloudServer.Start();
            using var phone = Physical("Lorlatra", cloud, "UWP");
            // The boards are saved under names, so OpenFromList can find each one in the list
            // without an account.
            Save(phone, phone.Radio.DR50215, "Gate");
            Save(phone, phone.Radio.DK50018, "Yard");
            OpenFromList(phone, "Gate");
            var statuses = Flash(phone, "0.2.2", "0.2.1");
            Assert.Contains(statuses, s => s.EndsWith("(2/2)"));
            Assert.IsType<Lorlatra.Pages.MainPage>(CurrentPage(phone));
            WaitFor(phone, () => phone.Radio.DR50215.Firmware != null);
            // The board must hold exactly the .bin from the package the app downloaded for 0.2.2.
            Assert.Equal(Image("DR50215_HW1_0.2.2.zip"), phone.Radio.DR50215.Firmware);

            // Updating the same board again from its page must also end on the boards list.
            for (var i = 0; i < 2; i++)
            {
                OpenFromList(phone, "Yard");
                phone.Send("tap " + Number(phone, "Update firmware"));
                Flash(phone, "0.1.12", "0.1.11");
                Assert.IsType<Lorlatra.Board.Views.BoardsPage>(CurrentPage(phone));
            }
            WaitFor(phone, () => phone.Radio.DK50018.Firmware != null);
            Assert.Equal(Image("DK50018_HW1_0.1.12.zip"), phone.Radio.DK50018.Firmware);
            Assert.Empty(phone.Errors);
        }

        /// <summary>On the update page, once it lists the versions: the newest, submit, then waits until the app leaves the page; gives the statuses shown.</summary>
        internal static List<string> Flash(Phone phone, params string[] versions)
        {
            UpdateFirmwareViewModel vm = null;
            // vm is assigned inside the condition, so after the wait it holds the page's view
            // model; the wait ends once the list has as many entries as versions.
            WaitFor(phone, () => (vm = CurrentPage(phone).BindingContext as UpdateFirmwareViewModel)?.Firmwares?.Count == versions.Length);
            Assert.Equal(versions, vm.Firmwares.Select(f => f.Version));
            var statuses = new List<string>();
            // Subscribing before the pick and the tap captures the first status.
            vm.PropertyChanged += (s, e) => { if (e.PropertyName == nameof(vm.Status)) statuses.Add(vm.Status); };
            phone.Send($"pick {Kind(phone, "picker")} 0");
            phone.Send($"tap {Submit(phone, vm)}");
            // The page is left only when the update ends, so this allows up to 30 seconds.
            WaitFor(phone, () => !(CurrentPage(phone) is Lorlatra.Nrf.Views.UpdateFirmwarePage), tries: 120);
            return statuses;
        }

        /// <summary>The image (.bin) of a package that the app downloaded.</summary>
        internal static byte[] Image(string package)
        {
            // Searches all firmware subfolders by file name; First throws if the package was not
            // downloaded.
            var path = Directory.GetFiles(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "firmware"), package, SearchOption.AllDirectories).First();
            using var zip = ZipFile.OpenRead(path);
            using var image = new MemoryStream();
            // Single throws unless the package holds exactly one .bin entry.
            using (var entry = zip.Entries.Single(e => e.Name.EndsWith(".bin")).Open()) entry.CopyTo(image);
            return image.ToArray();
        }

        /// <summary>Scan Boards, the first simulated board, then the update page it leads to, once it lists the cloud's firmware.</summary>
        internal static UpdateFirmwareViewModel OpenUpdatePage(Phone phone)
        {
            phone.Send("tap " + Number(phone, "Scan Boards"));
            // Gives the scan time to find the simulated boards before the tap.
            phone.Send("wait 2500");
            phone.Send("tap " + Number(phone, "DK50018"));
            UpdateFirmwareViewModel vm = null;
            // Waits until the firmware list has more than one entry, for at most 10 seconds.
            Assert.True(SpinWait.SpinUntil(() => (vm = ((NavigationPage)phone.App.MainPage).CurrentPage.BindingContext as UpdateFirmwareViewModel)?.Firmwares?.Count > 1, 10000));
            phone.Send("screen");
            return vm;
        }

        /// <summary>
        /// Finds the tap number of the button bound to the view model's SubmitCommand, whatever its
        /// label says.
        /// </summary>
        internal static int Submit(Phone phone, UpdateFirmwareViewModel vm) =>
            phone.Items.First(item => item.Target is Button button && button.Command == vm.SubmitCommand).Number;

        internal static byte[] Bytes(int length, int seed)
        {
            var bytes = new byte[length];
            // The same seed always gives the same bytes, so tests can compare images.
            new Random(seed).NextBytes(bytes);
            return bytes;
        }

        /// <summary>
        /// The manifest names app.bin and app.dat, so an archive needs both entries to be accepted.
        /// </summary>
        private static readonly byte[] Manifest = System.Text.Encoding.UTF8.GetBytes(
            "{\"manifest\":{\"application\":{\"bin_file\":\"app.bin\",\"dat_file\":\"app.dat\"}}}");

        private static byte[] Zip(params (string Name, byte[] Data)[] entries)
        {
            using var stream = new MemoryStream();
            // The archive is disposed before ToArray, so its central directory is already written
            // and the bytes form a complete zip.
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Create))
                foreach (var (name, data) in entries)
                    using (var entry = zip.CreateEntry(name).Open()) entry.Write(data, 0, data.Length);
            return stream.ToArray();
        }

        internal static string Package(byte[] dat, byte[] bin)
        {
            // Returns the path of a temporary file, which is the form StartDFU takes a package in.
            var path = Path.GetTempFileName();
            File.WriteAllBytes(path, Zip(("manifest.json", Manifest), ("app.dat", dat), ("app.bin", bin)));
            return path;
        }
    }
}
