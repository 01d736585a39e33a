using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.Bluetooth;
using Lorlatra.Droid.NrfDfu;
using Plugin.BluetoothLE;
using Prism.Ioc;
using Xunit;

namespace Lorlatra.Tests
{
    /// <summary>
    /// 002 Droid: the Android firmware update, MDfu over the Nordic DFU library (its stand-in in stubs/).
    /// </summary>
    [Collection("Phone")]
    public class DroidTests
    {
        [Fact]
        public async Task MDfuStartsTheDfuServiceAndItsListenerRaisesTheUpdateEvents()
        {
            var path = Path.GetTempFileName();
            using (var zip = new ZipArchive(File.Create(path), ZipArchiveMode.Create))
            using (var image = zip.CreateEntry("app.bin").Open())
                image.Write(new byte[1000], 0, 1000);
            var (init, progress, complete) = (new List<int>(), new List<int>(), new List<int>());
            var dfu = new MDfu();
            dfu.OnInitChange += init.Add;
            dfu.OnProgressChanged += progress.Add;
            dfu.OnComplete += complete.Add;

            // Started off the test's synchronization context, the listener hears the service on its thread, in order.
            Assert.True(await Task.Run(() => dfu.StartDFU(path, DispatchProxy.Create<IDevice, AndroidBoard>())));
            Assert.True(SpinWait.SpinUntil(() => complete.Count == 1, 5000));
            Assert.Equal(new[] { 15, 30, 45, 57, 77, 85, 100 }, init);
            Assert.Equal(Enumerable.Range(1, 50).Select(i => 2 * i), progress); // 1000 bytes in 20-byte packets
        }

        [Fact]
        public void TheAndroidStartRegistersMDfuForTheMainApp()
        {
            using (var phone = PhoneHost.Phone.Start("Lorlatra"))
                Assert.IsType<Lorlatra.Nrf.NrfDfu.VirtualDfu>(((Prism.PrismApplicationBase)phone.App).Container.Resolve<Lorlatra.Nrf.IDfu>());
            using (var phone = PhoneHost.Phone.Start("Droid"))
            {
                Assert.IsType<MDfu>(((Prism.PrismApplicationBase)phone.App).Container.Resolve<Lorlatra.Nrf.IDfu>());
                Assert.Empty(phone.Errors);
            }
        }

        [Fact]
        public void TheUpdatePageFlashesThroughMDfuWithTheAndroidInitializer()
        {
            using var cloud = Lorlatra.Stubs.CloudServer.Start();
            using var phone = PhoneHost.Phone.Start(() => new Lorlatra.Nrf.App(new Lorlatra.Droid.AndroidInitializer()), new PhoneHost.PhoneOptions { Cloud = cloud.Address });
            var vm = NrfTests.OpenUpdatePage(phone);
            var statuses = new List<string>();
            vm.PropertyChanged += (s, e) => { if (e.PropertyName == nameof(vm.Status)) statuses.Add(vm.Status); };

            phone.Send($"pick {phone.Items.First(i => i.Kind == "picker").Number} 0");
            phone.Send($"tap {NrfTests.Submit(phone, vm)}");
            Assert.True(SpinWait.SpinUntil(() => ((Xamarin.Forms.NavigationPage)phone.App.MainPage).CurrentPage is Lorlatra.Nrf.Views.MainPage, 20000));
            Assert.Contains(statuses, s => s.EndsWith("(1/2)"));
            Assert.Contains(statuses, s => s.EndsWith("(2/2)"));
            Assert.Empty(phone.Errors);
        }

        /// <summary>A board as Plugin.BluetoothLE hands it out on Android, with Android's device as its native one.</summary>
        public class AndroidBoard : DispatchProxy
        {
            protected override object Invoke(MethodInfo method, object[] args) =>
                method.Name == "get_NativeDevice" ? new BluetoothDevice("25:FA:3B:89:E0:24", "DK50018") : null;
        }
    }
}
