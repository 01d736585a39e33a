using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using Lorlatra.Board.Models;
using Lorlatra.Common.Types;
using Lorlatra.DK50018.Board;
using Lorlatra.DK50018.Collections;
using Lorlatra.DK50018.Configuration;
using Lorlatra.DK50018.Extentions;
using Lorlatra.DK50018.Mock;
using Lorlatra.DK50018.Models;
using Lorlatra.DK50018.State;
using Lorlatra.DK50018.Types;
using Lorlatra.DK50018.ViewModels;
using Lorlatra.Layout.Configuration;
using Lorlatra.Layout.Core;
using Lorlatra.Layout.Core.Settings;
using Lorlatra.Layout.MarkupExtension;
using Lorlatra.Layout.Models;
using Lorlatra.Layout.State;
using Lorlatra.Layout.Types;
using Lorlatra.Layout.ViewModels;
using Lorlatra.Stubs;
using PhoneHost;
using Plugin.BluetoothLE;
using Xamarin.Forms;
using Xunit;
using TextType = Lorlatra.Layout.Types.TextType;
using static Lorlatra.Tests.PhoneSteps;

namespace Lorlatra.Tests
{
    /// <summary>
    /// 007 DK50018 (J10-J15, J21/J23 entries): the DK50018 App on a simulated board chosen in the
    /// scan, the main app on a physical phone with the radio's DK50018, and DK50018Board with its
    /// proxy against that board.
    /// </summary>
    [Collection("Phone")]
    public class DK50018Tests
    {
        public DK50018Tests()
        {
            // The app keeps its database in LocalApplicationData.
            NewAppData("lorlatra-dk50018-");
            // Sign-out and English are reset for every test, since they outlive a test and the
            // steps find items by English texts such as Lock and Scan Boards.
            new GadgetSettings().SignOut();
            LanguageProvider.Set(LanguageType.EN);
        }

        [Fact]
        public void ChosenBoardOpensItsPageWhichLocksUnlocksAndResets()
        {
            using var cloud = CloudServer.Start();
            using var phone = Phone.Start("DK50018", new PhoneOptions { Cloud = cloud.Address });
            phone.Send("tap " + Number(phone, "Scan Boards"));
            WaitFor(phone, () => phone.Items.Any(i => i.Kind == "row"));
            // The record is keyed by the first scan result's Uuid and stored before its row is
            // tapped, so the page opens with the name Yard and a lock.
            var record = new BoardInfoModel { Id = Guid.NewGuid(), BoardId = Resolve<IBoardHost>(phone).ScanResults[0].Uuid, Name = "Yard", Type = BoardType.DK50018, HasLock = true };
            Resolve<ILocalHost>(phone).Insert(record, "BoardsModule_Boards");
            phone.Send("tap " + phone.Items.First(i => i.Kind == "row").Number);
            Assert.Contains("DK50018 - Yard", phone.Screen);
            // A board chosen from the scan is a DebugDK50018Board, whereas the physical test gets
            // a DK50018Board.
            Assert.IsType<DebugDK50018Board>(Board(phone));
            Assert.DoesNotContain(LanguageProvider.Get(TextType.PresetCVValues), phone.Screen);

            // Lock and unlock must reach both the board's lock status and the Locked flag of the
            // record in the local database.
            phone.Send("tap " + Exactly(phone, "Lock"));
            Assert.True(Board(phone).GetLockStatus().Result.Value);
            Assert.True(Resolve<ILocalHost>(phone).Get<BoardInfoModel>(record.Id, "BoardsModule_Boards").Locked);
            phone.Send("tap " + Exactly(phone, "Unlock"));
            Assert.False(Board(phone).GetLockStatus().Result.Value);
            Assert.False(Resolve<ILocalHost>(phone).Get<BoardInfoModel>(record.Id, "BoardsModule_Boards").Locked);

            // The preset is set behind the page, so that Reset to default has something to undo:
            // Preset3 goes back to Preset0.
            Board(phone).SetPreset(PresetType.Preset3).Wait();
            phone.Send("tap " + Number(phone, "Reset to default"));
            Assert.Equal(PresetType.Preset0, Board(phone).GetCurrentPreset().Result.Value);
            Assert.Empty(phone.Errors);
        }

        /// <summary>
        /// The board page on a physical Android phone (Droid): DK50018Board over Bluetooth to the
        /// radio's DK50018, saved as "Yard" and opened from the board list. Lock and unlock, a preset
        /// applied and read back, board address and protocol, decoder address, the switch board's
        /// outputs, a saved configuration written and applied again, reset; going back to the board
        /// list disconnects the board.
        /// </summary>
        [Fact]
        public async Task TheDK50018OverBluetoothTakesEachJobOfItsPage()
        {
            using var cloud = CloudServer.Start();
            using var phone = Physical("Droid", cloud);
            var device = phone.Radio.DK50018;
            Save(phone, device, "Yard");
            OpenFromList(phone, "Yard");
            Assert.Contains("DK50018 - Yard", phone.Screen);
            Assert.IsType<DK50018Board>(Board(phone));

            // Idle waits until the page's view model is no longer busy, so each step starts after
            // the previous read or write of the device.
            Idle(phone);
            phone.Send("tap " + Exactly(phone, "Lock"));
            // Locking sets the device's CV255 to 1, and the button then reads Unlock; unlocking
            // sets CV255 back to 0.
            WaitFor(phone, () => device.CVs[255] == 1 && phone.Items.Any(i => i.Text.StartsWith("Unlock")));
            Idle(phone);
            phone.Send("tap " + Exactly(phone, "Unlock"));
            WaitFor(phone, () => device.CVs[255] == 0 && phone.Items.Any(i => i.Text.StartsWith("Lock")));
            Idle(phone);

            OpenPresetList(phone);
            Idle(phone);
            phone.Send("tap " + Tile(phone, "Basic preset 4"));
            WaitFor(phone, () => Items(phone).Any(i => i.IsSelected));
            // The selected tile and the device's CV47 must both show preset 4's number.
            Assert.Equal((PresetType.Preset4, PresetType.Preset4.GetNumberOfThePreset()), (Items(phone).Single(i => i.IsSelected).Type, device.CVs[47]));
            phone.Send("tap " + Number(phone, "Board address"));
            Idle(phone);
            phone.Send("type " + Kind(phone, "entry") + " 1500");
            phone.Send("toggle " + Kind(phone, "checkbox"));
            phone.Send("tap " + Number(phone, "Configure"));
            // The page goes back once it has written the board; the list then reads the board again.
            WaitFor(phone, () => CurrentPage(phone) is Lorlatra.DK50018.Views.PresetListPage);
            Idle(phone);
            // The address is stored as a high byte in CV106 and a low byte in CV105: 1500 = 5 ×
            // 256 + 220, so CV106 is 5 and CV105 is 220. The toggled protocol box is expected as
            // CV48 = 1.
            Assert.Equal((1500, 1), ((device.CVs[106] << 8) + device.CVs[105], (int)device.CVs[48]));
            phone.Send("back");
            phone.Send("back");

            phone.Send("tap " + Number(phone, "Decoder address"));
            Idle(phone);
            phone.Send("type " + Kind(phone, "entry") + " 3000");
            phone.Send("tap " + Number(phone, "Configure"));
            Idle(phone);
            phone.Send("tap " + Number(phone, "Decoder address"));
            Idle(phone);
            // Reopening the decoder page reads the device again, so 3000 shows only if it was
            // written.
            Assert.Contains("\"3000\"", phone.Screen);
            phone.Send("back");

            phone.Send("tap " + Number(phone, "Switchboard"));
            // The page's busy indicator comes and goes while it reads the board: numbers are read after it settles.
            WaitFor(phone, () => SwitchButtons(phone).Count > 5);
            Idle(phone);
            // Buttons count from 0. Tapping the third and the sixth writes switch numbers 3 and 6
            // with 1, and the board then reports Green at indexes 2 and 5.
            phone.Send("tap " + SwitchButtons(phone)[2].Number);
            Idle(phone);
            phone.Send("tap " + SwitchButtons(phone)[5].Number);
            WaitFor(phone, () => device.Writes(GattConfiguration.SwitchChr).Count == 2);
            Assert.Equal(new[] { new byte[] { 3, 1 }, new byte[] { 6, 1 } }, device.Writes(GattConfiguration.SwitchChr));
            Assert.Equal(new[] { 2, 5 }, Board(phone).GetSwitchAddresses().Result.Select((c, i) => (c, i)).Where(a => a.c == AddressCommandType.Green).Select(a => a.i));
            phone.Send("back");

            // The configuration goes straight into the collection, not through the pages.
            var yard = Configuration("Yard lights", PresetItemType.Item0);
            await Resolve<DK50018ConfigurationCollection>(phone).AddAsync(yard);
            phone.Send("tap " + Number(phone, "Start configuration"));
            phone.Send("tap " + Number(phone, "Saved configurations"));
            // The list shows its rows once it has read the board's preset.
            WaitFor(phone, () => phone.Items.Any(i => i.Kind == "row" && i.Text.StartsWith("Yard lights")));
            phone.Send("tap " + phone.Items.First(i => i.Kind == "row" && i.Text.StartsWith("Yard lights")).Number);
            phone.Send("tap " + Exactly(phone, "Start configuration"));
            WaitFor(phone, () => phone.Screen.Contains("Success"));
            // The configuration's bytes without the address must fill CVs 49 through 253, which is
            // 205 values.
            Assert.Equal(yard.ToByteArrayWOAddress(), device.CVs.Skip(49).Take(205));
            phone.Send("back");
            phone.Send("back");
            phone.Send("back");

            phone.Send("tap " + Number(phone, "Reset to default"));
            Idle(phone);
            // Reset to default leaves all 205 of those CVs at zero.
            Assert.Equal(new byte[205], device.CVs.Skip(49).Take(205));
            phone.Send("back");
            // Going back from the board page to the list must disconnect the device.
            WaitFor(phone, () => device.Status == ConnectionStatus.Disconnected);
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public void PresetPastAddress2048IsAppliedOnlyAfterTheAddressIsMovedDown()
        {
            using var cloud = CloudServer.Start();
            using var phone = OpenBoard(cloud);
            // With the address at 2045, Preset1 cannot be applied as it is, and the page asks to
            // move the address to at most 2033.
            Board(phone).SetBoardAddress(new BoardAddress { LongAddress = 2045 }).Wait();
            OpenPresetList(phone);

            phone.Send("tap " + Tile(phone, "Basic preset 1"));
            Assert.Contains("at most 2033", phone.Screen);
            // Cancel leaves the board as it was: address 2045 and the starting Preset0. Later, ok
            // first moves the address to 2033 and then applies Preset1, which the list marks.
            phone.Send("cancel");
            WaitFor(phone, () => phone.Items.All(i => i.Kind != "busy"));
            Assert.Equal((2045, PresetType.Preset0), (Board(phone).GetBoardAddress().Result.LongAddress, Board(phone).GetCurrentPreset().Result.Value));

            phone.Send("tap " + Tile(phone, "Basic preset 1"));
            phone.Send("ok");
            WaitFor(phone, () => phone.Items.All(i => i.Kind != "busy"));
            Assert.Contains("Upload successful", phone.Screen);
            Assert.Equal((2033, PresetType.Preset1), (Board(phone).GetBoardAddress().Result.LongAddress, Board(phone).GetCurrentPreset().Result.Value));
            Assert.Equal(PresetType.Preset1, Items(phone).Single(i => i.IsSelected).Type);
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public void CurrentPresetIsMarkedOrNamedAfterTheSavedConfigurationOnTheBoard()
        {
            using var cloud = CloudServer.Start();
            using var phone = OpenBoard(cloud);
            Board(phone).SetPreset(PresetType.Preset4).Wait();
            OpenPresetList(phone);
            Assert.Equal(PresetType.Preset4, Items(phone).Single(i => i.IsSelected).Type);

            // A custom configuration with Preset2's outputs is saved and written to the board. The
            // list must then name it and mark no tile.
            var config = ConfigurationFactory.CreateCustom();
            config.Name = "Yard lights";
            config.AddressOutputs = PresetFactory.GetAddressOutput(PresetType.Preset2);
            Resolve<DK50018ConfigurationCollection>(phone).AddAsync(config).Wait();
            Board(phone).SetConfiguration(config).Wait();
            phone.Send("back");
            phone.Send("tap " + Number(phone, "Load presets"));
            Assert.Contains("Yard lights is selected", phone.Screen);
            Assert.DoesNotContain(Items(phone), i => i.IsSelected);

            // Changing CV107 makes the board match no saved configuration. Going back and
            // reopening the list reads the board again.
            Board(phone).SetCVValue(new CvValue { Address = 107, Value = 1 }).Wait();
            phone.Send("back");
            phone.Send("tap " + Number(phone, "Load presets"));
            Assert.Contains("No configuration is selected", phone.Screen);
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public void BoardAddressIsLimitedByThePresetAndWrittenWithTheProtocol()
        {
            using var cloud = CloudServer.Start();
            using var phone = OpenBoard(cloud);
            Board(phone).SetPreset(PresetType.Preset1).Wait();
            OpenPresetList(phone);
            phone.Send("tap " + Number(phone, "Board address"));
            // Under Preset1, a typed 2045 shows as 2033, and that is what Configure writes. The
            // toggled box leaves the protocol read back as false, and Configure returns to the
            // preset list.
            phone.Send("type " + Kind(phone, "entry") + " 2045");
            Assert.Contains("\"2033\"", phone.Screen);
            phone.Send("toggle " + Kind(phone, "checkbox"));
            phone.Send("tap " + Number(phone, "Configure"));

            Assert.IsType<Lorlatra.DK50018.Views.PresetListPage>(CurrentPage(phone));
            Assert.Equal(2033, Board(phone).GetBoardAddress().Result.LongAddress);
            Assert.False(Board(phone).GetProtocolType().Result.Value);
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public void DecoderAddressIsReadAndWrittenBack()
        {
            using var cloud = CloudServer.Start();
            using var phone = OpenBoard(cloud);
            phone.Send("tap " + Number(phone, "Decoder address"));
            // The simulated board reports 231 before anything is written.
            Assert.Contains("\"231\"", phone.Screen);
            phone.Send("type " + Kind(phone, "entry") + " 3000");
            phone.Send("tap " + Number(phone, "Configure"));

            var address = Board(phone).GetDecoderAddress().Result;
            Assert.Equal((BoardAddressType.Long, 3000), (address.AddressType, address.Value));
            phone.Send("tap " + Number(phone, "Decoder address"));
            Assert.Contains("\"3000\"", phone.Screen);
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public void SwitchBoardShowsSixteenAddressesFromTheBaseAndSwitchesEach()
        {
            using var cloud = CloudServer.Start();
            using var phone = OpenBoard(cloud);
            Board(phone).SetBoardAddress(new BoardAddress { LongAddress = 2040 }).Wait();
            phone.Send("tap " + Number(phone, "Switchboard"));
            var addresses = ((SwitchBoardViewModel)CurrentPage(phone).BindingContext).Addresses;
            // Sixteen addresses start at the board address: 2040 to 2055. Only 2040 to 2048 are
            // enabled, which gives nine buttons.
            Assert.Equal(Enumerable.Range(2040, 16).Select(a => (a.ToString(), a <= 2048)), addresses.Select(a => (a.Name, a.Enabled)));
            var buttons = SwitchButtons(phone).Where(i => !i.Text.EndsWith("(disabled)")).ToList();
            Assert.Equal(9, buttons.Count);

            // The output's button looks on while the output is on (its style's trigger).
            string Look() => phone.Items.First(i => i.Target == buttons[2].Target).Text;
            var off = Look();
            phone.Send("tap " + buttons[2].Number);
            // Each tap flips output index 2, Green and then Red, and the button's text goes back
            // to its off look.
            Assert.Equal(AddressCommandType.Green, Board(phone).GetSwitchAddresses().Result[2]);
            Assert.NotEqual(off, Look());
            phone.Send("tap " + buttons[2].Number);
            Assert.Equal(AddressCommandType.Red, Board(phone).GetSwitchAddresses().Result[2]);
            Assert.Equal(off, Look());
            // Closing the header leaves the board pages for the App's main page.
            CloseHeader(phone);
            Assert.IsType<Lorlatra.DK50018.Views.MainPage>(CurrentPage(phone));
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public void BoardCallsThatThrowOrFailAreShownAndLeaveThePagesUsable()
        {
            using var cloud = CloudServer.Start();
            using var phone = OpenBoard(cloud);
            var state = Resolve<IDK50018State>(phone);
            var board = state.Board;
            // Failing always wraps the original board, so each call replaces the previous failure
            // rather than adding to it. With no answer, the named call throws TimeoutException as
            // soon as it is called, not inside a returned task.
            void Failing(string call, object answer = null) =>
                state.Board = BoardWith.Around(board, call, _ => answer ?? throw new TimeoutException("connection lost"));
            var failure = LanguageProvider.Get(TextType.Bcu_BoardSendFailure);

            Failing(nameof(IDK50018Board.Reset));
            phone.Send("tap " + Number(phone, "Reset to default"));
            Assert.Contains(failure, phone.Screen);
            // With the board restored, Reset works again and takes Preset3 back to Preset0.
            state.Board = board;
            board.SetPreset(PresetType.Preset3).Wait();
            phone.Send("tap " + Number(phone, "Reset to default"));
            Assert.Equal(PresetType.Preset0, board.GetCurrentPreset().Result.Value);

            Failing(nameof(IDK50018Board.GetDecoderAddress));
            phone.Send("tap " + Number(phone, "Decoder address"));
            // A throwing decoder-address read shows DigtalDecoderNotFound rather than the general
            // failure text.
            Assert.Contains(LanguageProvider.Get(TextType.DigtalDecoderNotFound), phone.Screen);
            phone.Send("back");

            // A switch read answering null, as a failed read does in
            // FailedWritesAndReadsAreReportedAsErrors, also shows the failure.
            Failing(nameof(IDK50018Board.GetSwitchAddresses), Task.FromResult<AddressCommandType[]>(null));
            phone.Send("tap " + Number(phone, "Switchboard"));
            Assert.Contains(failure, phone.Screen);
            phone.Send("back");
            // A failing SetAddress shows the failure on tap. After the board is restored, the next
            // tap turns index 3 Green, so the page stays usable.
            Failing(nameof(IDK50018Board.SetAddress));
            phone.Send("tap " + Number(phone, "Switchboard"));
            phone.Send("tap " + SwitchButtons(phone)[2].Number);
            Assert.Contains(failure, phone.Screen);
            state.Board = board;
            phone.Send("tap " + SwitchButtons(phone)[3].Number);
            Assert.Equal(AddressCommandType.Green, board.GetSwitchAddresses().Result[3]);
            phone.Send("back");

            // A throwing GetCurrentPreset shows UploadError, yet the list still opens its other
            // pages.
            Failing(nameof(IDK50018Board.GetCurrentPreset));
            OpenPresetList(phone);
            Assert.Contains(LanguageProvider.Get(TextType.AppCloud_UploadError), phone.Screen);
            // A null board address shows the failure on the address page. The typed 300 is dropped
            // by going back, and a preset tapped while the read still gives null shows
            // UploadError.
            Failing(nameof(IDK50018Board.GetBoardAddress), Task.FromResult<BoardAddress>(null));
            phone.Send("tap " + Number(phone, "Board address"));
            Assert.Contains(failure, phone.Screen);
            phone.Send("type " + Kind(phone, "entry") + " 300");
            phone.Send("back");
            phone.Send("tap " + Tile(phone, "Basic preset 2"));
            Assert.Contains(LanguageProvider.Get(TextType.AppCloud_UploadError), phone.Screen);
            state.Board = board;
            phone.Send("tap " + Tile(phone, "Basic preset 1"));
            Assert.Equal(PresetType.Preset1, board.GetCurrentPreset().Result.Value);

            // With a null decoder address, Adjust CVs must still open the output page.
            Failing(nameof(IDK50018Board.GetDecoderAddress), Task.FromResult<DecoderAddress>(null));
            phone.Send("tap " + Number(phone, "Adjust CVs"));
            Assert.IsType<Lorlatra.DK50018.Views.OutputConfigurationPage>(CurrentPage(phone));
            phone.Send("back");
            phone.Send("back");
            // This wraps state.Board, which still fails GetDecoderAddress. The preset
            // configuration page must therefore open with both reads answering null.
            state.Board = BoardWith.Around(state.Board, nameof(IDK50018Board.GetBoardAddress), _ => Task.FromResult<BoardAddress>(null));
            phone.Send("tap " + Number(phone, "Preset configuration"));
            Assert.IsType<Lorlatra.DK50018.Views.PresetConfigurationPage>(CurrentPage(phone));
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public void UpdateFirmwareOpensTheNrfPageHelpLinksOpenInTheLauncherAndCloseLeavesTheBoard()
        {
            using var cloud = CloudServer.Start();
            using var phone = OpenBoard(cloud);
            phone.Send("tap " + Number(phone, "Update firmware"));
            Assert.IsType<Lorlatra.Nrf.Views.UpdateFirmwarePage>(CurrentPage(phone));
            phone.Send("back");
            phone.Send("tap " + Exactly(phone, "Help"));
            var opened = Launched(() =>
            {
                // Every tappable item of the help page except grid containers is tapped, and four
                // must open https links.
                foreach (var item in phone.Items.Where(i => i.Kind == "tap" && i.Text != "(Grid)").Select(i => i.Number).ToList())
                    phone.Send("tap " + item);
            });
            Assert.Equal(4, opened.Count(line => line.StartsWith("Launcher: https://")));
            CloseHeader(phone);
            Assert.IsType<Lorlatra.DK50018.Views.MainPage>(CurrentPage(phone));
            // The board is reopened from the scan to check that closing the header from Start
            // configuration also returns to the main page.
            OpenScanned(phone);
            phone.Send("tap " + Number(phone, "Start configuration"));
            CloseHeader(phone);
            Assert.IsType<Lorlatra.DK50018.Views.MainPage>(CurrentPage(phone));
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public void BoardWritesOneCVToThePresetCharacteristicAndReadsThroughCommandAndNotification()
        {
            using var phone = Phone.Start("DK50018");
            var device = new BoardRadio().DK50018;
            // CV255 set to 1 must read back as locked.
            device.CVs[255] = 1;
            var board = new DK50018Board(device);

            Assert.Equal(CvResultType.Success, board.Reset().Result.Result);
            Assert.Equal(CvResultType.Success, board.SetPreset(PresetType.Preset13).Result.Result);
            var locked = board.GetLockStatus().Result;
            board.SetAddress(AddressType.Address3, AddressCommandType.Green).Wait();

            // Reset and SetPreset each write one CV as a (CV, value) pair to the preset
            // characteristic: CV8 with 8, then CV47 with 13 for Preset13.
            Assert.Equal(new[] { new byte[] { 8, 8 }, new byte[] { 47, 13 } }, device.Writes(GattConfiguration.PresetChr));
            Assert.Equal((CvResultType.Success, true), (locked.Result, locked.Value));
            // The lock read writes one 19-byte command laid out like SetConfiguration's packs
            // (first CV 255, one value) but starting with 0x41, padded with zeros.
            Assert.Equal(new byte[] { 0x41, 255, 1 }.Concat(new byte[16]), device.Writes(GattConfiguration.CmdChr).Single());
            // Address3 set to Green goes to the switch characteristic as {3, 1}.
            Assert.Equal(new[] { new byte[] { 3, 1 } }, device.Writes(GattConfiguration.SwitchChr));
        }

        [Fact]
        public void CurrentPresetIsCv47AndPreset0OnlyWhileTheBlockIsItsImage()
        {
            using var phone = Phone.Start("DK50018");
            var device = new BoardRadio().DK50018;
            var board = new DK50018Board(device);
            // A CV47 other than 0 names the preset directly: 5 gives Preset5.
            device.CVs[47] = 5;
            Assert.Equal(PresetType.Preset5, board.GetCurrentPreset().Result.Value);

            // CV47 at 0 gives Preset0 only while CV49 on and CV107 on hold Preset0's modified
            // image, with CV105 at 33 here. Flipping the lowest bit of CV253 breaks the match,
            // giving Success with a null preset.
            device.CVs[47] = 0;
            PresetCVValues.Preset0ModifiedFirstPart.CopyTo(device.CVs, 49);
            PresetCVValues.Preset0ModifiedSecondPart.CopyTo(device.CVs, 107);
            device.CVs[105] = 33;
            Assert.Equal(PresetType.Preset0, board.GetCurrentPreset().Result.Value);
            device.CVs[253] ^= 1;
            var custom = board.GetCurrentPreset().Result;
            Assert.Equal((CvResultType.Success, (PresetType?)null), (custom.Result, custom.Value));

            // A failing read command becomes Error, not an exception.
            device.FailWrites(GattConfiguration.CmdChr);
            Assert.Equal(CvResultType.Error, board.GetCurrentPreset().Result.Result);
        }

        [Fact]
        public void AddressesAreSplitAcrossTheirCVsAndReadBack()
        {
            using var phone = Phone.Start("DK50018");
            var device = new BoardRadio().DK50018;
            var board = new DK50018Board(device);
            board.SetBoardAddress(new BoardAddress { LongAddress = 2033 }).Wait();
            var decoder = new DecoderAddress { AddressType = BoardAddressType.Long, ShortAddress = 3 };
            decoder.Value = 3000;
            board.SetDecoderAddress(decoder).Wait();

            // 2033 = 7 × 256 + 241, so CV106 gets 7 before CV105 gets 241. For the long decoder
            // address 3000 = 11 × 256 + 184, CV29 is written first, then CV17 gets 203 (192 + 11),
            // CV18 gets 184, and the short address 3 goes to CV1 last.
            Assert.Equal(new[] { new byte[] { 106, 7 }, new byte[] { 105, 241 }, new byte[] { 29, 0x62 }, new byte[] { 17, 203 }, new byte[] { 18, 184 }, new byte[] { 1, 3 } },
                device.Writes(GattConfiguration.PresetChr));
            Assert.Equal(2033, board.GetBoardAddress().Result.LongAddress);
            var read = board.GetDecoderAddress().Result;
            Assert.Equal((BoardAddressType.Long, 3000), (read.AddressType, read.Value));
        }

        [Fact]
        public void FailedWritesAndReadsAreReportedAsErrors()
        {
            using var phone = Phone.Start("DK50018");
            var device = new BoardRadio().DK50018;
            // Every preset-characteristic write fails, so Reset, SetPreset and SetCVValue must
            // report the failure without throwing.
            device.FailWrites(GattConfiguration.PresetChr);
            var board = new DK50018Board(device);

            Assert.Equal(CvResultType.Error, board.Reset().Result.Result);
            Assert.Equal(CvResultType.Error, board.SetPreset(PresetType.Preset1).Result.Result);
            Assert.False(board.SetCVValue(new CvValue { Address = 255, Value = 1 }).Result);

            // A read whose command fails gives null (no answer) rather than an exception or zeros.
            device.FailWrites(GattConfiguration.CmdChr);
            Assert.Null(board.GetSwitchAddresses().Result);
            Assert.Null(board.GetBoardAddress().Result);
            // getTempPresetAsync also answers null when the command characteristic fails.
            device.FailWrites(GattConfiguration.CmdChr, 1);
            Assert.Null(board.getTempPresetAsync().Result);
        }

        // 007 part 2 (J16-J19): build, save, apply, edit and remove configurations.

        [Fact]
        public void PresetConfigurationReadsTheBoardWritesAddressAndProtocolAtOnceAndPlacesItems()
        {
            using var cloud = CloudServer.Start();
            using var phone = OpenBoard(cloud);
            Board(phone).SetBoardAddress(new BoardAddress { LongAddress = 300 }).Wait();
            OpenPresetConfiguration(phone);
            // On opening, the page reads the board address (300) and lists PresetFactory's default
            // items as new items.
            Assert.Contains("\"300\"", phone.Screen);
            var viewModel = (PresetConfigurationViewModel)CurrentPage(phone).BindingContext;
            Assert.Equal(PresetFactory.DefaultItems.Select(i => i.Name), viewModel.NewItems.Select(i => i.Name));

            // Typing an address writes it to the board at once, together with protocol true, and
            // toggling the box writes false at once; there is no separate save step.
            phone.Send("type " + Kind(phone, "entry") + " 200");
            Assert.Equal(200, Board(phone).GetBoardAddress().Result.LongAddress);
            Assert.True(Board(phone).GetProtocolType().Result.Value);
            phone.Send("toggle " + Kind(phone, "checkbox"));
            Assert.False(Board(phone).GetProtocolType().Result.Value);

            // With picker choice 2 and the second checkbox toggled, the saved item is expected at
            // Address3 with outputs 3 and 4.
            phone.Send("tap " + NewItem(phone, "Basic preset 0"));
            phone.Send("pick " + Kind(phone, "picker") + " 2");
            phone.Send("toggle " + phone.Items.Where(i => i.Kind == "checkbox").ElementAt(1).Number);
            phone.Send("tap " + Exactly(phone, "Save"));
            Assert.Equal(new[] { (AddressType.Address3, OutputType.Output3), (AddressType.Address3, OutputType.Output4) },
                Edited(phone).AddressOutputs.Select(a => (a.Address, a.Output)));
            Assert.Equal(new[] { "Basic preset 0" }, viewModel.ConfigItems.Select(i => i.Name));

            // NMBS is a signal item. Cancel closes its page without adding a signal, Add to group
            // adds one, and Remove from group on the placed card removes it.
            phone.Send("tap " + NewItem(phone, "NMBS"));
            phone.Send("toggle " + phone.Items.Where(i => i.Kind == "checkbox").ElementAt(2).Number);
            phone.Send("tap " + Exactly(phone, "Cancel"));
            Assert.IsType<Lorlatra.DK50018.Views.PresetConfigurationPage>(CurrentPage(phone));
            Assert.Empty(Edited(phone).Signals);
            phone.Send("tap " + NewItem(phone, "NMBS"));
            phone.Send("toggle " + phone.Items.Where(i => i.Kind == "checkbox").ElementAt(2).Number);
            phone.Send("tap " + Exactly(phone, "Add to group"));
            Assert.NotEmpty(Edited(phone).Signals);
            // First picks the placed card, which comes before the new-item card that NewItem
            // takes.
            phone.Send("tap " + phone.Items.First(i => i.Kind == "tap" && i.Text.EndsWith("NMBS")).Number);
            phone.Send("tap " + Exactly(phone, "Remove from group"));
            Assert.Empty(Edited(phone).Signals);

            phone.Send("tap " + NewItem(phone, "Basic preset 0"));
            phone.Send("toggle " + Kind(phone, "checkbox"));
            phone.Send("tap " + Exactly(phone, "Save"));
            // Basic preset 0 added again with its default address is listed first: items are
            // ordered Address1 and then Address3, not in the order they were added.
            Assert.Equal(new[] { AddressType.Address1, AddressType.Address3 }, viewModel.ConfigItems.Select(i => i.AddressType));

            // The protocol toggled while the address is still being written is written after it.
            var board = Board(phone);
            // SetBoardAddress is delayed by a second, so the protocol toggle arrives while the
            // address write is still running. The wait needs both address 250 and protocol true on
            // the board, after which the edited configuration must hold IsBaseAddressZ21Roco 1.
            Resolve<IDK50018State>(phone).Board = BoardWith.Around(board, nameof(IDK50018Board.SetBoardAddress),
                args => Task.Delay(1000).ContinueWith(_ => board.SetBoardAddress((BoardAddress)args[0])).Unwrap());
            phone.Send("type " + Kind(phone, "entry") + " 250");
            phone.Send("toggle " + Kind(phone, "checkbox"));
            WaitFor(phone, () => board.GetBoardAddress().Result.LongAddress == 250 && board.GetProtocolType().Result.Value);
            Assert.Equal(1, Edited(phone).IsBaseAddressZ21Roco);
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public async Task SaveAndConfigureNeedsANameStoresLocallyAndInTheCloudAndWritesTheBoard()
        {
            using var cloud = CloudServer.Start();
            // The cloud list is later read with this token.
            var token = await SignIn(cloud);
            using var phone = OpenBoard(cloud);
            OpenPresetConfiguration(phone);
            phone.Send("tap " + NewItem(phone, "Basic preset 2"));
            phone.Send("toggle " + Kind(phone, "checkbox"));
            phone.Send("tap " + Exactly(phone, "Save"));

            // Save and configure asks for a name in a dialog. An ok with no name gives NameIsEmpty
            // and saves nothing, while ok Yard saves the configuration and moves on to the actions
            // page.
            phone.Send("tap " + Number(phone, "Save and configure"));
            WaitFor(phone, () => phone.DialogOpen);
            phone.Send("ok");
            WaitFor(phone, () => phone.Screen.Contains(LanguageProvider.Get(TextType.NameIsEmpty)));
            phone.Send("ok");
            Assert.Empty(Saved(phone));
            phone.Send("tap " + Number(phone, "Save and configure"));
            WaitFor(phone, () => phone.DialogOpen);
            phone.Send("ok Yard");

            WaitFor(phone, () => CurrentPage(phone) is Lorlatra.FENROREN.Views.ConfigurationActionsPage);
            var saved = Saved(phone).Single();
            Assert.Equal(("Yard", 2), (saved.Name, saved.AddressOutputs.Count));
            Assert.Equal(new[] { "Yard" }, (await CloudList(cloud, "dk50018", token)).Select(c => (string)c["Name"]));
            // The saved configuration must also be on the board, read back through
            // getTempPresetAsync.
            Assert.Equal(saved.ToByteArrayWOAddress(), Board(phone).getTempPresetAsync().Result);

            // SetConfiguration now answers false, so saving again from Edit must show
            // BoardAddedFailed. The answer is a Task<bool> because that is what the interface
            // method returns.
            Resolve<IDK50018State>(phone).Board = BoardWith.Around(Board(phone), nameof(IDK50018Board.SetConfiguration), _ => Task.FromResult(false));
            phone.Send("tap " + Exactly(phone, "Edit"));
            phone.Send("tap " + Number(phone, "Save and configure"));
            WaitFor(phone, () => phone.DialogOpen);
            phone.Send("ok");
            WaitFor(phone, () => phone.Screen.Contains(LanguageProvider.Get(TextType.BoardAddedFailed)));
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public async Task SavedConfigurationsMarkTheBoardsOneAndAreAppliedEditedPreviewedAndRemoved()
        {
            using var cloud = CloudServer.Start();
            var token = await SignIn(cloud);
            using var phone = OpenBoard(cloud);
            var collection = Resolve<DK50018ConfigurationCollection>(phone);
            var yard = Configuration("Yard", PresetItemType.Item0);
            await collection.AddAsync(Configuration("Shed", PresetItemType.Item2));
            await collection.AddAsync(yard);
            // Yard is written to the board behind the app, so the saved list must mark Yard and
            // nothing else.
            await Board(phone).SetConfiguration(yard);
            phone.Send("tap " + Number(phone, "Start configuration"));
            // Custom configuration is only expected to answer NotImplemented.
            phone.Send("tap " + Number(phone, "Custom configuration"));
            Assert.Contains(LanguageProvider.Get(TextType.NotImplemented), phone.Screen);
            phone.Send("ok");
            phone.Send("tap " + Number(phone, "Saved configurations"));
            var list = ((SavedConfigurationsViewModel)CurrentPage(phone).BindingContext).Configurations;
            Assert.Equal(new[] { "Yard" }, list.Where(c => c.IsSelected).Select(c => c.Name));

            // After Reset, the board no longer holds Yard, and applying Yard from its row must
            // write its bytes again.
            await Board(phone).Reset();
            phone.Send("tap " + phone.Items.First(i => i.Kind == "row" && i.Text.StartsWith("Yard")).Number);
            phone.Send("tap " + Exactly(phone, "Start configuration"));
            WaitFor(phone, () => phone.Screen.Contains("Success"));
            Assert.Equal(yard.ToByteArrayWOAddress(), Board(phone).getTempPresetAsync().Result);
            phone.Send("tap " + Exactly(phone, "Preview"));
            Assert.IsType<Lorlatra.DK50018.Views.OutputsBindingsPage>(CurrentPage(phone));
            phone.Send("back");
            phone.Send("tap " + Exactly(phone, "Edit"));
            Assert.Equal(new[] { "Basic preset 0" }, ((PresetConfigurationViewModel)CurrentPage(phone).BindingContext).ConfigItems.Select(i => i.Name));
            phone.Send("back");
            // Remove drops Yard both locally and in the cloud, then returns to the saved list.
            phone.Send("tap " + Exactly(phone, "Remove"));

            WaitFor(phone, () => CurrentPage(phone) is Lorlatra.DK50018.Views.SavedConfigurationsPage);
            Assert.DoesNotContain("Yard", phone.Screen);
            Assert.Equal(new[] { "Shed" }, Saved(phone).Select(c => c.Name));
            Assert.Equal(new[] { "Shed" }, (await CloudList(cloud, "dk50018", token)).Select(c => (string)c["Name"]));
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public void OutputEffectsGoLiveAndAreTriedCancelledSavedAndEditedAgain()
        {
            using var cloud = CloudServer.Start();
            using var phone = OpenBoard(cloud);
            OpenPresetList(phone);
            phone.Send("tap " + Tile(phone, "Basic preset 2"));
            phone.Send("tap " + Number(phone, "Adjust CVs"));
            Assert.IsType<Lorlatra.DK50018.Views.OutputConfigurationPage>(CurrentPage(phone));
            // Light is the low four bits of the first output's configuration CV in the board's
            // block.
            int Light() => Cv(phone, CvType.OutputConfiguration1) & 0x0F;

            // The slider writes to the board live. Try turns output index 0 Green and then Red,
            // and Cancel restores the preset's 14 and returns to the list.
            phone.Send("slide " + Kind(phone, "slider") + " 9");
            Assert.Equal(9, Light());
            phone.Send("tap " + Exactly(phone, "Try"));
            Assert.Equal(AddressCommandType.Green, Board(phone).GetSwitchAddresses().Result[0]);
            phone.Send("tap " + Exactly(phone, "Try"));
            Assert.Equal(AddressCommandType.Red, Board(phone).GetSwitchAddresses().Result[0]);
            phone.Send("tap " + Exactly(phone, "Cancel"));
            Assert.Equal(14, Light());
            Assert.IsType<Lorlatra.DK50018.Views.PresetListPage>(CurrentPage(phone));
            // Back on the list, the board's preset is read again and can be adjusted.
            Assert.Contains(phone.Items, i => i.Text.StartsWith("Adjust CVs"));

            phone.Send("tap " + Tile(phone, "Basic preset 2"));
            phone.Send("tap " + Number(phone, "Adjust CVs"));
            phone.Send("slide " + Kind(phone, "slider") + " 9");
            // Save asks for a name. The saved configuration keeps light 9, and Edit reopens the
            // output page with the slider at 9.
            phone.Send("tap " + Exactly(phone, "Save"));
            WaitFor(phone, () => phone.DialogOpen);
            phone.Send("ok Lights");
            WaitFor(phone, () => CurrentPage(phone) is Lorlatra.FENROREN.Views.ConfigurationActionsPage);
            Assert.Equal(9, Saved(phone).Single().AddressOutputs[0].OutputConfiguration.Light);
            phone.Send("tap " + Exactly(phone, "Edit"));
            Assert.IsType<Lorlatra.DK50018.Views.OutputConfigurationPage>(CurrentPage(phone));
            Assert.Equal("9", phone.Items.First(i => i.Kind == "slider").Text.Split(' ')[0]);
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public void SignalTimingGoesLiveTriesAllAddressesCancelsAndSaves()
        {
            using var cloud = CloudServer.Start();
            using var phone = OpenBoard(cloud);
            OpenPresetList(phone);
            phone.Send("tap " + Tile(phone, "NS Dutch"));
            phone.Send("tap " + Number(phone, "Adjust CVs"));
            Assert.IsType<Lorlatra.DK50018.Views.SignalParametersPage>(CurrentPage(phone));

            // DarkTime follows the slider live (90). Try sets every switch address Green, and
            // Cancel restores 70.
            phone.Send("slide " + Kind(phone, "slider") + " 90");
            Assert.Equal(90, Cv(phone, CvType.DarkTime));
            phone.Send("tap " + Exactly(phone, "Try"));
            Assert.All(Board(phone).GetSwitchAddresses().Result, a => Assert.Equal(AddressCommandType.Green, a));
            phone.Send("tap " + Exactly(phone, "Cancel"));
            Assert.Equal(70, Cv(phone, CvType.DarkTime));

            phone.Send("tap " + Exactly(phone, "Save"));
            WaitFor(phone, () => phone.DialogOpen);
            phone.Send("ok Signals");
            WaitFor(phone, () => CurrentPage(phone) is Lorlatra.FENROREN.Views.ConfigurationActionsPage);
            Assert.NotEmpty(Saved(phone).Single().Signals);
            phone.Send("tap " + Exactly(phone, "Edit"));
            Assert.IsType<Lorlatra.DK50018.Views.SignalParametersPage>(CurrentPage(phone));
            CloseHeader(phone);
            Assert.IsType<Lorlatra.DK50018.Views.MainPage>(CurrentPage(phone));
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public async Task ConfigurationsArePushedAndPulledOnSignInAndDroppedOnSignOut()
        {
            using var cloud = CloudServer.Start();
            using var phone = OpenBoard(cloud);
            // Local exists only on the phone and Cloud only in the cloud, so signing in must push
            // one and pull the other.
            await Resolve<DK50018ConfigurationCollection>(phone).AddAsync(Configuration("Local", PresetItemType.Item0));
            var token = await SignIn(cloud);
            await Http.PostAsync(cloud.Address + "dk50018/add?userToken=" + token, Json(Configuration("Cloud", PresetItemType.Item1)));

            // The sign-in event is run as a command on the main thread, and WaitFor gives the
            // synchronisation time.
            Device.BeginInvokeOnMainThread(() => Resolve<IAppEvent>(phone).OnEvent.Execute(AppEventType.AccountSignedIn));
            WaitFor(phone, () => Saved(phone).Count == 2);
            Assert.Equal(new[] { "Cloud", "Local" }, (await CloudList(cloud, "dk50018", token)).Select(c => (string)c["Name"]).OrderBy(n => n));

            // An edit and a removal that the cloud refuses (an expired token) reach it on the next pass.
            var collection = Resolve<DK50018ConfigurationCollection>(phone);
            var local = Saved(phone).Single(c => c.Name == "Local");
            local.Name = "Yard";
            new GadgetSettings().UserToken = "expired";
            await collection.UpdateAsync(local);
            await collection.DeleteAsync(Saved(phone).Single(c => c.Name == "Cloud"));
            new GadgetSettings().UserToken = token;
            // Synchronize runs again on every check of WaitFor, until it returns true and one
            // configuration is left locally.
            WaitFor(phone, () => collection.Synchronize().Result && Saved(phone).Count == 1);
            Assert.Equal("Yard", Saved(phone).Single().Name);
            Assert.Equal(new[] { "Yard" }, (await CloudList(cloud, "dk50018", token)).Select(c => (string)c["Name"]));

            // Signing out and raising AccountSignOut must empty the local list.
            new GadgetSettings().SignOut();
            Device.BeginInvokeOnMainThread(() => Resolve<IAppEvent>(phone).OnEvent.Execute(AppEventType.AccountSignOut));
            WaitFor(phone, () => Saved(phone).Count == 0);
        }

        [Fact]
        public void SetConfigurationResetsWritesEveryPackAsASequentialWriteAndSetsItsAddressesRed()
        {
            using var phone = Phone.Start("DK50018");
            var device = new BoardRadio().DK50018;
            var board = new DK50018Board(device);
            var config = Configuration("Yard", PresetItemType.Item0);

            // SetConfiguration first makes the same {8, 8} preset write as Reset, then sends its
            // CVs through the command characteristic.
            Assert.True(board.SetConfiguration(config).Result);

            Assert.Equal(new[] { new byte[] { 8, 8 } }, device.Writes(GattConfiguration.PresetChr));
            var packs = device.Writes(GattConfiguration.CmdChr);
            // Each pack is 19 bytes: 0x40, the first CV, the number of values, then up to 16
            // values padded with zeros. The counts must add up to the configuration's CVs.
            Assert.All(packs, p => Assert.Equal((19, 0x40), (p.Length, (int)p[0])));
            // CV1 comes alone with 231, then CV17 and CV18 with 231 and 15.
            Assert.Equal(new byte[] { 0x40, 1, 1, 231 }.Concat(new byte[15]), packs[0]);
            Assert.Equal(new byte[] { 0x40, 17, 2, 231, 15 }.Concat(new byte[14]), packs[1]);
            // Five values start at CV105: 1 and 0 make board address 1 (0 × 256 + 1), followed by
            // 70, 10 and 14.
            Assert.Equal(new byte[] { 0x40, 105, 5, 1, 0, 70, 10, 14 }.Concat(new byte[11]), packs.Single(p => p[1] == 105));
            // The pack at CV48 is full at 16 values, so the next pack starts at 64 = 48 + 16. A
            // single switch write {1, 0} follows.
            Assert.Equal((16, 64), (packs.Single(p => p[1] == 48)[2], packs[packs.FindIndex(p => p[1] == 48) + 1][1]));
            Assert.Equal(config.ToCvConfiguration().Count, packs.Sum(p => p[2]));
            Assert.Equal(new[] { new byte[] { 1, 0 } }, device.Writes(GattConfiguration.SwitchChr));
        }

        [Fact]
        public void CvPacksBreakAtGapsAndAfterSixteenValues()
        {
            var cvs = new CvConfiguration();
            // Cleared so that only the CVs added below are counted.
            cvs.Clear();
            foreach (var cv in new[] { CvType.OutputFadeSpeed1, CvType.OutputFlashingSpeed1, CvType.DarkTime, CvType.NightModeDimming })
                cvs.Add(cv, 5);
            // Neighbouring CVs share a pack: two at 49 and 50, and two at 107 and 108, with the
            // gap between them starting the second pack.
            Assert.Equal(new[] { (49, 2), (107, 2) }, cvs.ToCvList().Select(p => ((int)p.StartAddress, p.Values.Length)));
            cvs.Add(CvType.OutputFadeSpeed2, 5);
            // OutputFadeSpeed2 at 51 starts a third pack listed after 107 rather than joining the
            // pack at 49: packs keep the order in which their runs began.
            Assert.Equal(new[] { 49, 107, 51 }, cvs.ToCvList().Select(p => (int)p.StartAddress));
            // The live configuration also keeps insertion order, so 114 comes before 113.
            var live = new CvLiveConfiguration(-1) { { CvType.OutputConfiguration2, 1 }, { CvType.OutputConfiguration1, 2 } };
            Assert.Equal(new[] { 114, 113 }, live.ToCvList().Select(p => (int)p.StartAddress));

            // The full preset splits into packs of 1 to 16 values. The pack at 111 is full, so the
            // next one starts at 127.
            var full = ConfigurationFactory.CreatePreset().ToCvPacks();
            Assert.All(full, p => Assert.InRange(p.Values.Length, 1, 16));
            Assert.Equal(16, full.Single(p => p.StartAddress == 111).Values.Length);
            Assert.Equal(127, full.SkipWhile(p => p.StartAddress != 111).ElementAt(1).StartAddress);
        }

        /// <summary>The App on the board page of the first simulated board of the scan.</summary>
        static Phone OpenBoard(CloudServerInstance cloud)
        {
            var phone = Phone.Start("DK50018", new PhoneOptions { Cloud = cloud.Address });
            OpenScanned(phone);
            return phone;
        }

        /// <summary>From the App's first page: Scan Boards, then the first simulated board, whose page opens.</summary>
        static void OpenScanned(Phone phone)
        {
            phone.Send("tap " + Number(phone, "Scan Boards"));
            WaitFor(phone, () => phone.Items.Any(i => i.Kind == "row"));
            phone.Send("tap " + phone.Items.First(i => i.Kind == "row").Number);
            // Fails the step if the row did not open the board page.
            Assert.IsType<Lorlatra.DK50018.Views.DK50018Page>(CurrentPage(phone));
        }

        static void OpenPresetList(Phone phone)
        {
            phone.Send("tap " + Number(phone, "Start configuration"));
            phone.Send("tap " + Number(phone, "Load presets"));
        }

        /// <summary>
        /// Read from IDK50018State on each call, so it returns whatever BoardWith wrapper a test
        /// has put there.
        /// </summary>
        static IDK50018Board Board(Phone phone) => Resolve<IDK50018State>(phone).Board;

        static void OpenPresetConfiguration(Phone phone)
        {
            phone.Send("tap " + Number(phone, "Start configuration"));
            phone.Send("tap " + Number(phone, "Preset configuration"));
        }

        /// <summary>An item of the "new configuration" list (the later of two equal cards).</summary>
        static int NewItem(Phone phone, string name) => phone.Items.Last(i => i.Kind == "tap" && i.Text.EndsWith(name)).Number;

        /// <summary>
        /// The configuration that the preset configuration pages are editing, held in the shared
        /// state.
        /// </summary>
        static ConfigurationModel Edited(Phone phone) => Resolve<IDK50018State>(phone).EditConfiguration;

        /// <summary>
        /// The saved configurations as stored in the local database table DK50018_Configurations.
        /// </summary>
        static IList<ConfigurationModel> Saved(Phone phone) => Resolve<ILocalHost>(phone).GetList<ConfigurationModel>("DK50018_Configurations");

        /// <summary>
        /// The block starts at CV49, so CV n sits at index n − 49. A null block from a failed read
        /// throws here.
        /// </summary>
        static byte Cv(Phone phone, CvType cv) => Board(phone).getTempPresetAsync().Result[(int)cv - 49];

        /// <summary>
        /// A preset configuration renamed and given the address outputs of one preset item.
        /// </summary>
        static ConfigurationModel Configuration(string name, PresetItemType item)
        {
            var config = ConfigurationFactory.CreatePreset();
            config.Name = name;
            config.AddressOutputs = PresetFactory.GetAddressOutput(item);
            return config;
        }

        /// <summary>The simulated board, except that the named call answers as given (a failure, a throw, a delay).</summary>
        public class BoardWith : DispatchProxy
        {
            IDK50018Board inner;
            string call;
            Func<object[], object> answer;

            public static IDK50018Board Around(IDK50018Board board, string call, Func<object[], object> answer)
            {
                // Each Create makes a new proxy, and the casts through object reach its fields.
                // The answer must return what the replaced method returns, such as a Task of its
                // result type.
                var proxy = Create<IDK50018Board, BoardWith>();
                ((BoardWith)(object)proxy).inner = board;
                ((BoardWith)(object)proxy).call = call;
                ((BoardWith)(object)proxy).answer = answer;
                return proxy;
            }

            /// <summary>
            /// Matching is by name only, so every overload with that name is answered. All other
            /// calls go to the wrapped board through reflection.
            /// </summary>
            protected override object Invoke(MethodInfo method, object[] args) =>
                method.Name == call ? answer(args) : method.Invoke(inner, args);
        }

        /// <summary>Waits until the current page's view model has done its work (read or written the board).</summary>
        static void Idle(Phone phone) => WaitFor(phone, () => CurrentPage(phone).BindingContext is ViewModel vm && !vm.IsBusy);

        /// <summary>
        /// The cast throws unless the preset list page is current.
        /// </summary>
        static IList<PresetListItemViewModel> Items(Phone phone) => ((PresetListViewModel)CurrentPage(phone).BindingContext).Items;

        /// <summary>The switch board's output buttons on the screen, named by their addresses.</summary>
        static List<ScreenItem> SwitchButtons(Phone phone) => phone.Items.Where(i => i.Kind == "button" && int.TryParse(i.Text.Split("  {")[0], out _)).ToList();

        /// <summary>
        /// Tile takes the first card ending in the name, whereas NewItem takes the last.
        /// </summary>
        static int Tile(Phone phone, string name) => phone.Items.First(i => i.Kind == "tap" && i.Text.EndsWith(name)).Number;
    }
}
