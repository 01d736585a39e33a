using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using Lorlatra.Layout.Configuration;
using System.Threading.Tasks;
using Lorlatra.Board.Collections;
using Lorlatra.Board.Host;
using Lorlatra.Board.Mock;
using Lorlatra.Board.Models;
using Lorlatra.Board.State;
using Lorlatra.Board.ViewModels;
using Lorlatra.Common.Models;
using Lorlatra.Common.Types;
using Lorlatra.Layout.Board;
using Lorlatra.Layout.Core;
using Lorlatra.Layout.Core.Settings;
using Lorlatra.Layout.MarkupExtension;
using Lorlatra.Layout.Types;
using Lorlatra.Stubs;
using PhoneHost;
using Plugin.BluetoothLE;
using Plugin.BluetoothLE.Server;
using Xamarin.Forms;
using Xunit;
using TextType = Lorlatra.Layout.Types.TextType;
using static Lorlatra.Tests.PhoneSteps;

namespace Lorlatra.Tests
{
    /// <summary>
    /// 004 Board: scanning, adding (scan, NFC), renaming, removing and opening boards, kept in step
    /// with the cloud (J6-J9), on the Board App with its simulated DK50018 boards.
    /// </summary>
    [Collection("Phone")]
    public class BoardTests
    {
        public BoardTests()
        {
            // The app keeps its database in LocalApplicationData.
            NewAppData("lorlatra-board-");
            new GadgetSettings().SignOut();
        }

        [Fact]
        public void ScanAndAddBoardPagesListTheSimulatedBoardsAsTheyComeAndGo()
        {
            using var cloud = CloudServer.Start();
            using var phone = Phone.Start("Board", new PhoneOptions { Cloud = cloud.Address });
            // The simulated boards come and go on the main thread, where the pages read the list.
            var offMain = false;
            Resolve<IBoardHost>(phone).ScanResults.CollectionChanged += (s, e) => offMain |= Device.IsInvokeRequired;
            phone.Send("tap " + Number(phone, "Scan Boards"));
            WaitFor(phone, () => Rows(phone) == 3);
            Assert.Contains(phone.Items, i => i.Kind == "busy");
            WaitFor(phone, () => Rows(phone) == 2);

            phone.Send("back");
            phone.Send("tap " + Number(phone, "Board List"));
            phone.Send("tap " + Number(phone, "plus.png"));
            WaitFor(phone, () => Rows(phone) > 0);
            Assert.Contains(phone.Items, i => i.Kind == "busy");
            phone.Send("toggle " + phone.Items.First(i => i.Kind == "checkbox").Number);
            Assert.False(Resolve<IBoardHost>(phone).ShowMyDevices);
            Assert.False(offMain);
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public async Task AddsAScannedBoardLocallyAndInTheCloudAndAsksToRenameASavedOne()
        {
            using var cloud = CloudServer.Start();
            var token = await SignIn(cloud);
            using var phone = Phone.Start("Board", new PhoneOptions { Cloud = cloud.Address });
            phone.Send("tap " + Number(phone, "Board List"));
            phone.Send("tap " + Number(phone, "plus.png"));
            WaitFor(phone, () => Rows(phone) > 0);

            phone.Send("tap " + FirstRow(phone));
            WaitFor(phone, () => phone.DialogOpen);
            phone.Send("ok");
            Assert.Contains(LanguageProvider.Get(TextType.PageBoardMessageMissingName), phone.Screen);
            phone.Send("ok");
            Assert.Empty(Resolve<BoardInfoCollection>(phone).GetList());

            phone.Send("tap " + FirstRow(phone));
            WaitFor(phone, () => phone.DialogOpen);
            phone.Send("Board A");
            WaitFor(phone, () => phone.Screen.Contains(LanguageProvider.Get(TextType.PageBoardMessageSaved)));
            phone.Send("ok");
            var saved = Resolve<BoardInfoCollection>(phone).GetList().Single();
            Assert.Equal(("Board A", MockBoard, BoardType.DK50018), (saved.Name, saved.BoardId, saved.Type));
            Assert.NotEqual(Guid.Empty, saved.CloudId);
            Assert.Equal(saved.CloudId, (Guid)(await CloudList(cloud, "boards", token)).Single()["CloudId"]);

            phone.Send("back");
            phone.Send("tap " + FirstRow(phone));
            WaitFor(phone, () => phone.DialogOpen);
            Assert.Contains(LanguageProvider.Get(TextType.PageBoardChangeDescription), phone.Screen);
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public void AddsTheBoardOfAnNfcTagOnlyWhileListeningAndRefusesOtherTags()
        {
            using var cloud = CloudServer.Start();
            using var phone = Phone.Start("Board", new PhoneOptions { Cloud = cloud.Address });
            phone.Send("tap " + Number(phone, "Board List"));
            Assert.Contains("not listening", phone.Send("nfc 0001130001AABBCCDDEEFF"));

            StartNfc(phone);
            phone.Send("nfc 0001130001");
            WaitFor(phone, () => phone.Screen.Contains(LanguageProvider.Get(TextType.PageBoardMessageNfcNotSupportedInfo)));
            phone.Send("ok");

            StartNfc(phone);
            phone.Send("nfc 0001130001AABBCCDDEEFF");
            WaitFor(phone, () => phone.DialogOpen);
            phone.Send("Tag Board");
            WaitFor(phone, () => CurrentPage(phone) is Lorlatra.Board.Views.MainPage);
            var saved = Resolve<BoardInfoCollection>(phone).GetList().Single();
            Assert.Equal(("Tag Board", Id(0xAA, 0xBB, 0xCC, 0xDD, 0xEE, 0xFF), BoardType.DK50018), (saved.Name, saved.BoardId, saved.Type));
            Assert.Empty(phone.Errors);
        }

        /// <summary>Taps the NFC button until the list listens (a tap while the list is busy is ignored).</summary>
        static void StartNfc(Phone phone)
        {
            var list = (BoardsViewModel)CurrentPage(phone).BindingContext;
            WaitFor(phone, () =>
            {
                if (!list.NfcIsStarted)
                    phone.Send("tap " + Number(phone, "NFC"));
                return list.NfcIsStarted;
            });
        }

        [Fact]
        public async Task RenamesAndRemovesSavedBoardsLocallyAndInTheCloudAskingToUnlockALockedOne()
        {
            using var cloud = CloudServer.Start();
            var token = await SignIn(cloud);
            using var phone = Phone.Start("Board", new PhoneOptions { Cloud = cloud.Address });
            var boards = Resolve<BoardInfoCollection>(phone);
            await boards.AddAsync(new BoardInfoModel { Name = "Plain", BoardId = Guid.NewGuid(), Type = BoardType.DK50018 });
            await boards.AddAsync(new BoardInfoModel { Name = "Locked", BoardId = Guid.NewGuid(), Type = BoardType.DK50018, HasLock = true, Locked = true });
            Assert.True(await boards.Synchronize());

            phone.Send("tap " + Number(phone, "Board List"));
            phone.Send("tap " + Number(phone, "edit.png"));
            var edit = (EditBoardViewModel)CurrentPage(phone).BindingContext;
            phone.Send("tap " + RowButton(phone, "Plain", edit.EditCommand));
            // The rename runs until its sync has ended, and its buttons wait for it.
            Assert.False(edit.EditCommand.CanExecute(null));
            phone.Send("ok Renamed");
            WaitFor(phone, () => CurrentPage(phone) is Lorlatra.Board.Views.MainPage);
            phone.Send("back");
            phone.Send("tap " + RowButton(phone, "Locked", edit.RemoveCommand));
            Assert.Contains(LanguageProvider.Get(TextType.ListBoardUnLockFirst), phone.Screen);
            phone.Send("ok");
            WaitFor(phone, () => CurrentPage(phone) is Lorlatra.Board.Views.MainPage);

            phone.Send("back");
            Assert.Equal(new[] { "Renamed" }, phone.Items.Where(i => i.Kind == "row").Select(i => i.Text.Split(' ')[0]));
            WaitFor(phone, () => CloudList(cloud, "boards", token).Result.Select(b => (string)b["Name"]).SequenceEqual(new[] { "Renamed" }));
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public async Task OpensASavedBoardFoundInTheScanAndMarksItsNewFirmware()
        {
            using var cloud = CloudServer.Start();
            using var phone = Phone.Start("Board", new PhoneOptions { Cloud = cloud.Address });
            await Resolve<BoardInfoCollection>(phone).AddAsync(new BoardInfoModel { Name = "Mine", BoardId = MockBoard, Type = BoardType.DK50018 });
            phone.Send("tap " + Number(phone, "Board List"));
            var list = (BoardsViewModel)CurrentPage(phone).BindingContext;
            // The scan marks the item online, then its firmware: the simulated board runs
            // 0.1.11 and the cloud offers 0.1.12.
            WaitFor(phone, () => list.BoardGroups.Single().Items.Single() is var item && item.Online && item.IsLastFirmware);
            Assert.True(list.BoardGroups.Single().Items.Single().IsLastFirmware);

            phone.Send("tap " + phone.Items.First(i => i.Kind == "tap" && i.Text.Contains("Mine")).Number);
            var state = Resolve<IBoardState>(phone);
            Assert.True(state.SelectedBoard.IsConnected);
            Assert.Equal("Mine", state.BoardInfo.Name);
            // A firmware list without the board's firmware offers nothing newer.
            Assert.False(Resolve<BoardInfoCollection>(phone).IsNotLastFirmware(new List<FirmwareModel>(), state.SelectedBoard));
            Assert.IsType<Lorlatra.Board.Views.MainPage>(CurrentPage(phone));

            // The selection retries its connection once, 500 ms after the tap, if it is not
            // connected then; leaving before that retry would have the board connected again.
            phone.Send("wait 600");
            phone.Send("back");
            // The list drops the connection once Prism has navigated back to it.
            WaitFor(phone, () => !state.SelectedBoard.IsConnected);
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public async Task SynchronizePushesNewPullsMissingDropsRemovedAndSignedOutPurgesUserRows()
        {
            using var cloud = CloudServer.Start();
            var token = await SignIn(cloud);
            using var phone = Phone.Start("Board", new PhoneOptions { Cloud = cloud.Address });
            var boards = Resolve<BoardInfoCollection>(phone);
            var local = Resolve<ILocalHost>(phone);
            await Http.PostAsync(cloud.Address + "boards/add?userToken=" + token, Json(new BoardInfoModel { Name = "Cloud" }));
            local.Insert(new BoardInfoModel { Name = "New" }, "BoardsModule_Boards");
            local.Insert(new BoardInfoModel { Name = "Removed", CloudId = Guid.NewGuid(), UserId = Guid.NewGuid() }, "BoardsModule_Boards");

            Assert.True(await boards.Synchronize());
            Assert.Equal(new[] { "Cloud", "New" }, boards.GetList().Select(b => b.Name).OrderBy(n => n));
            Assert.Equal(new[] { "Cloud", "New" }, (await CloudList(cloud, "boards", token)).Select(b => (string)b["Name"]).OrderBy(n => n));

            new GadgetSettings().SignOut();
            await boards.AddAsync(new BoardInfoModel { Name = "Guest" });
            Assert.True(await boards.Synchronize());
            Assert.Equal("Guest", boards.GetList().Single().Name);

            // A firmware fetch that fails leaves the collection marked for its next sync.
            cloud.Stop();
            Assert.Null(await boards.SynchronizeCollection());
            Assert.True(boards.IsDirty);
        }

        /// <summary>With the cloud down the board list retries the firmware list without holding up the screen.</summary>
        [Fact]
        public void TheBoardListAnswersWhileItRetriesTheFirmwareList()
        {
            using var cloud = CloudServer.Start();
            using var phone = Phone.Start("Board", new PhoneOptions { Cloud = cloud.Address });
            cloud.Stop();
            var watch = System.Diagnostics.Stopwatch.StartNew();
            phone.Send("tap " + Number(phone, "Board List"));
            phone.Send("back");
            Assert.True(watch.ElapsedMilliseconds < 4000, watch.ElapsedMilliseconds + " ms");
            Assert.IsType<Lorlatra.Board.Views.MainPage>(CurrentPage(phone));
        }

        /// <summary>A Bluetooth scan that fails (the emulator's radio is off) ends, so a later start is not turned away.</summary>
        [Fact]
        public async Task AFailedBluetoothScanEnds()
        {
            using var cloud = CloudServer.Start();
            using var phone = Phone.Start("Board", new PhoneOptions { Cloud = cloud.Address });
            var host = Resolve<BluetoothBoardHost>(phone);
            await host.StartScan();
            WaitFor(phone, () => !host.IsScanning);
        }

        /// <summary>
        /// On a physical Android phone (Droid) the board list's scan runs through BluetoothBoardHost
        /// and the radio: its three boards are listed, added by name as three saved boards, and
        /// renamed.
        /// </summary>
        [Fact]
        public void ThePhysicalPhonesScanAddsAndRenamesEachBoardOfTheRadio()
        {
            using var cloud = CloudServer.Start();
            using var phone = Physical("Droid", cloud);
            Assert.IsType<BluetoothBoardHost>(Resolve<IBoardHost>(phone));
            phone.Send("tap " + Number(phone, Text(TextType.UseAppWithoutAcc)));
            phone.Send("tap " + Number(phone, "plus.png"));
            WaitFor(phone, () => Rows(phone) == 3);
            var names = new[] { ("DK50018", "Yard"), ("ELLAVEX", "Hall"), ("DR50215", "Gate") };
            foreach (var (board, name) in names)
            {
                phone.Send("tap " + Row(phone, board));
                WaitFor(phone, () => phone.DialogOpen);
                phone.Send(name);
                WaitFor(phone, () => phone.DialogOpen);
                phone.Send("ok");
            }
            phone.Send("tap " + Row(phone, "ELLAVEX"));
            WaitFor(phone, () => phone.DialogOpen);
            phone.Send("ok");
            WaitFor(phone, () => phone.DialogOpen);
            phone.Send("Hall 2");
            WaitFor(phone, () => phone.DialogOpen);
            phone.Send("ok");

            var saved = Resolve<BoardInfoCollection>(phone).GetList();
            Assert.Equal(new[] { ("Gate", BoardType.DR50215, false), ("Hall 2", BoardType.ELLAVEXLN, true), ("Yard", BoardType.DK50018, true) },
                saved.Select(b => (b.Name, b.Type, b.HasLock)).OrderBy(b => b.Name));
            Assert.Equal(3, saved.Select(b => b.BoardId).Distinct().Count());
            Assert.Empty(phone.Errors);
        }

        /// <summary>
        /// BluetoothBoardHost on the radio of a physical phone: only Lorlatra advertisements, in 1 s
        /// batches, one entry a board; my devices shows unlocked and saved locked boards, new devices
        /// only unlocked unsaved ones; a board that falls silent (restarted as its bootloader) is
        /// dropped after 5 s.
        /// </summary>
        [Fact]
        public async Task BluetoothHostFiltersBuffersAndDropsSilentBoards()
        {
            using var cloud = CloudServer.Start();
            using var phone = Physical("Board", cloud);
            var radio = phone.Radio;
            var saved = Save(phone, radio.ELLAVEX, "Hall").BoardId;
            Write(radio.DK50018, GattConfiguration.CvService, GattConfiguration.PresetChr, 255, 1);
            Write(radio.ELLAVEX, Lorlatra.ELLAVEX.Board.GattConfiguration.ACTIONS_SERVICE, Lorlatra.ELLAVEX.Board.GattConfiguration.LOCK_CHARACTERISTIC, 0x40, 0);
            var host = Resolve<IBoardHost>(phone);
            host.ShowMyDevices = true;
            await host.StartScan();
            Assert.Empty(host.ScanResults);
            phone.Send("wait 1300");
            var gate = host.ScanResults.Single(r => r.BoardInfo.Board == BoardType.DR50215).Uuid;
            Assert.Equal(new[] { gate, saved }.OrderBy(g => g), host.ScanResults.Select(r => r.Uuid).OrderBy(g => g));

            host.ShowMyDevices = false;
            phone.Send("wait 1300");
            Assert.Equal(gate, host.ScanResults.Single().Uuid);

            Write(radio.DR50215, Lorlatra.Nrf.NrfDfu.DfuGatt.DfuService, Lorlatra.Nrf.NrfDfu.DfuGatt.DfuButtonlessCharacteristicWithoutBonds, 1);
            phone.Send("wait 3000");
            Assert.Single(host.ScanResults);
            // Dropped at the first batch more than 5 s after the last delivered advertisement.
            WaitFor(phone, () => host.ScanResults.Count == 0, 12);
            host.StopScan();
            Assert.False(radio.IsScanning);
        }

        /// <summary>
        /// The pages start and stop BluetoothBoardHost's scan from several threads (the board list
        /// off the main thread, the next page's start and the list's stop at once): however the
        /// calls meet, a stop leaves no scan of the radio running.
        /// </summary>
        [Fact]
        public async Task ScanStartsAndStopsMeetingOnThreadsLeaveNoScanRunning()
        {
            using var cloud = CloudServer.Start();
            using var phone = Physical("Board", cloud);
            var host = Resolve<IBoardHost>(phone);
            for (int i = 0; i < 200; i++)
                await Task.WhenAll(Task.Run(host.StartScan), Task.Run(host.StartScan), Task.Run(host.StopScan));
            host.StopScan();
            Assert.False(phone.Radio.IsScanning);
        }

        static void Write(IDevice device, Guid service, Guid characteristic, params byte[] value)
        {
            device.Connect();
            device.GetKnownService(service).Wait().GetKnownCharacteristics(characteristic).Wait().Write(value).Wait();
        }

        static int Row(Phone phone, string board) => phone.Items.First(i => i.Kind == "row" && i.Text.StartsWith(board)).Number;

        static int Rows(Phone phone) => phone.Items.Count(i => i.Kind == "row");

        static int FirstRow(Phone phone) => phone.Items.First(i => i.Kind == "row").Number;

        static int RowButton(Phone phone, string name, System.Windows.Input.ICommand command) =>
            phone.Items.First(i => i.Target is Button b && b.Command == command && ((BoardInfoModel)b.BindingContext).Name == name).Number;

        /// <summary>The board id of an address, as the scan and the NFC tag give it.</summary>
        static Guid Id(params byte[] address) => (Guid)(MacAddress)address;
    }
}
