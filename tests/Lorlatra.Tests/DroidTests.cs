using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Lorlatra.Droid.NrfDfu;
using Lorlatra.Nrf;
using Lorlatra.Nrf.NrfDfu;
using Plugin.BluetoothLE;
using PhoneHost;
using Xunit;
using static Lorlatra.Tests.PhoneSteps;

namespace Lorlatra.Tests
{
    /// <summary>
    /// 002 Droid: the Android firmware update, MDfu over the Nordic DFU library (its stand-in in stubs/),
    /// and the IDfu each start registers.
    /// </summary>
    [Collection("Phone")]
    public class DroidTests
    {
        [Fact]
        public async Task MDfuStartsTheDfuServiceAndOnlyItsLatestListenerRaisesTheUpdateEvents()
        {
            var image = NrfTests.Bytes(1000, 1);
            var path = NrfTests.Package(new byte[40], image);
            var (init, progress, complete) = (new List<int>(), new List<int>(), new List<int>());
            var dfu = new MDfu();
            dfu.OnInitChange += init.Add;
            dfu.OnProgressChanged += progress.Add;
            dfu.OnComplete += complete.Add;
            var radio = new BoardRadio();
            CrossBleAdapter.Current = radio;
            var board = radio.DR50215;
            board.Connect();

            // Started off the test's synchronization context, the listener hears the service on its thread, in order.
            Assert.True(await Task.Run(() => dfu.StartDFU(path, board)));
            Assert.True(SpinWait.SpinUntil(() => complete.Count == 1, 5000));
            Assert.Equal(ConnectionStatus.Disconnected, board.Status);
            Assert.Equal(new[] { 15, 30, 45, 57, 77, 85, 100 }, init);
            Assert.Equal(Enumerable.Range(1, 50).Select(i => 2 * i), progress); // 1000 bytes in 20-byte packets
            Assert.True(SpinWait.SpinUntil(() => !board.InBootloader, 5000));
            Assert.Equal(image, board.Firmware);

            Assert.True(await Task.Run(() => dfu.StartDFU(path, board)));
            Assert.True(SpinWait.SpinUntil(() => complete.Count >= 2, 5000));
            Thread.Sleep(200);
            Assert.Equal(2, complete.Count);
        }

        [Fact]
        public void EachStartRegistersTheDfuOfItsPlatform()
        {
            using (var phone = Phone.Start("Droid"))
                Assert.IsType<VirtualDfu>(Resolve<IDfu>(phone));
            using (var phone = Physical("Droid"))
            {
                Assert.IsType<MDfu>(Resolve<IDfu>(phone));
                Assert.Empty(phone.Errors);
            }
            using (var phone = Physical("Lorlatra", platform: "UWP"))
                Assert.IsType<PortedDfu>(Resolve<IDfu>(phone));
        }

        /// <summary>
        /// On a physical Android phone (Droid) the DR50215, opened from the board list, the DK50018,
        /// from its board page, twice, and the ELLAVEX, from its overview, are updated through MDfu;
        /// each board's bootloader receives the image whole, and each update leaves the page as its
        /// completion handler says, the second like the first.
        /// </summary>
        [Fact]
        public void APhysicalAndroidPhoneUpdatesItsBoardsThroughMDfu()
        {
            using var cloud = Lorlatra.Stubs.CloudServer.Start();
            using var phone = Physical("Droid", cloud);
            Save(phone, phone.Radio.DR50215, "Gate");
            Save(phone, phone.Radio.DK50018, "Yard");
            Save(phone, phone.Radio.ELLAVEX, "Hall");
            OpenFromList(phone, "Gate");
            var statuses = NrfTests.Flash(phone, "0.2.2", "0.2.1");
            Assert.Contains(statuses, s => s.EndsWith("(1/2)"));
            Assert.Contains(statuses, s => s.EndsWith("(2/2)"));
            Assert.IsType<Lorlatra.Pages.MainPage>(CurrentPage(phone));
            WaitFor(phone, () => phone.Radio.DR50215.Firmware != null);
            Assert.Equal(NrfTests.Image("DR50215_HW1_0.2.2.zip"), phone.Radio.DR50215.Firmware);

            for (var i = 0; i < 2; i++)
            {
                OpenFromList(phone, "Yard");
                phone.Send("tap " + Number(phone, "Update firmware"));
                NrfTests.Flash(phone, "0.1.12", "0.1.11");
                Assert.IsType<Lorlatra.Board.Views.BoardsPage>(CurrentPage(phone));
                WaitFor(phone, () => phone.Radio.DK50018.Status == ConnectionStatus.Disconnected);
            }
            WaitFor(phone, () => phone.Radio.DK50018.Firmware != null);
            Assert.Equal(NrfTests.Image("DK50018_HW1_0.1.12.zip"), phone.Radio.DK50018.Firmware);

            OpenFromList(phone, "Hall");
            phone.Send("tap " + Number(phone, "Update firmware"));
            NrfTests.Flash(phone, "0.1.12", "0.1.11");
            WaitFor(phone, () => phone.Radio.ELLAVEX.Firmware != null);
            Assert.Equal(NrfTests.Image("ELLAVEXLN_HW1_0.1.12.zip"), phone.Radio.ELLAVEX.Firmware);
            Assert.Empty(phone.Errors);
        }
    }
}
