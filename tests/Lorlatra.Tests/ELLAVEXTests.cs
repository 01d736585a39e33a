/*
 * Drives the main app end to end on a simulated physical Android phone against the radio's
 * simulated ELLAVEX board. Tests send screen commands such as tap, type, slide and pick to items
 * found by their text or kind. They then check the screen, the bytes in each GATT characteristic,
 * the macro frames the board holds and the records in the local host. The constructor gives each
 * test fresh app data and English text, and Start opens the board's overview, so every test begins
 * on ELLAVEXPage. Frame builds the expected macro bytes, and Record reads the saved board entry to
 * check its lock flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Lorlatra.Board.Extentions;
using Lorlatra.Board.Models;
using Lorlatra.Board.State;
using Lorlatra.Common.Types;
using Lorlatra.ELLAVEX.Board;
using Lorlatra.ELLAVEX.Extensions;
using Lorlatra.ELLAVEX.Extentions;
using Lorlatra.ELLAVEX.Helpers;
using Lorlatra.ELLAVEX.Models;
using Lorlatra.ELLAVEX.State;
using Lorlatra.ELLAVEX.Types;
using Lorlatra.ELLAVEX.Views;
using Lorlatra.Layout.Core;
using Lorlatra.Layout.Core.Cloud;
using Lorlatra.Layout.Core.Log;
using Lorlatra.Layout.Core.Settings;
using Lorlatra.Layout.Extentions;
using Lorlatra.Layout.LocalHost;
using Lorlatra.Layout.MarkupExtension;
using Lorlatra.Layout.State;
using Lorlatra.Layout.Types;
using Lorlatra.Layout.ViewModels;
using Lorlatra.Nrf;
using Lorlatra.Nrf.Extentions;
using Lorlatra.Stubs;
using PhoneHost;
using Plugin.BluetoothLE;
using Prism.DryIoc;
using Prism.Ioc;
using ReactiveUI;
using Xamarin.Forms;
using Xunit;
using static Lorlatra.Tests.PhoneSteps;

namespace Lorlatra.Tests
{
    /// <summary>
    /// 008 ELLAVEX (J22, J23): the board's overview, settings and automations, in the main app on a
    /// physical Android phone (Droid), with the radio's simulated ELLAVEX LN saved as "Hall" and
    /// opened from the board list.
    /// </summary>
    [Collection("Phone")]
    public class ELLAVEXTests
    {
        /// <summary>
        /// Characteristic identifiers used as keys into board.Values and board.Writes, so a test
        /// can check the last bytes written to each setting, or how many writes it got, separately.
        /// </summary>
        static readonly Guid Address = GattConfiguration.ADDRESS_CHARACTERITIC, Inputs = GattConfiguration.INPUT_COUNT_CHARACTERITIC,
            Threshold = GattConfiguration.THRESHOLD_SETUP_CHARACTERITIC, Lock = GattConfiguration.LOCK_CHARACTERISTIC, Macros = GattConfiguration.MACROS_CHARACTERISTIC;

        public ELLAVEXTests()
        {
            // The app keeps its database in LocalApplicationData; the settings last saved for the board are 100 with 8 inputs.
            NewAppData("lorlatra-ellavex-");
            // The screen is checked against English strings such as "Lock board" and "Settings
            // saved", so the language is fixed before the test starts the app.
            LanguageProvider.Set(LanguageType.EN);
            // The values go in as sensitivity 12, address 100 and output 8, which the settings
            // page shows as "100" and "Sensitivity: 12". Tests that save new values read a fresh
            // ELLAVEXSettings to see what was stored.
            new Lorlatra.ELLAVEX.Settings.ELLAVEXSettings().SetSettings(12, 100, 8);
        }

        [Fact]
        public void OverviewLocksAndUnlocksTheBoardAndOpensConfigurationFirmwareAndHelp()
        {
            // The cloud server is started only in this test; the using declarations dispose the
            // phone first and then the server.
            using var cloud = CloudServer.Start();
            using var phone = Start(cloud);
            var board = phone.Radio.ELLAVEX;
            Assert.Contains("ELLAVEX - Hall", phone.Screen);

            // Locking writes 0x40 then 0x00 to the lock characteristic and sets Locked on the
            // saved board record. Unlocking writes two zero bytes, clears the flag and brings the
            // button text back to "Lock board".
            phone.Send("tap " + Number(phone, "Lock board"));
            Assert.Equal(new byte[] { 0x40, 0x00 }, board.Values[Lock]);
            Assert.True(Record(phone).Locked);
            phone.Send("tap " + Number(phone, "Unlock board"));
            Assert.Equal(new byte[] { 0x00, 0x00 }, board.Values[Lock]);
            Assert.False(Record(phone).Locked);
            Assert.Contains("Lock board", phone.Screen);

            phone.Send("tap " + Number(phone, "Start configuration"));
            Assert.IsType<ConfigurationMenuPage>(CurrentPage(phone));
            // The configuration menu is checked by its view model's title, not only by its page
            // type.
            Assert.Equal("ELLAVEX", ((ViewModel)CurrentPage(phone).BindingContext).Title);
            phone.Send("back");
            phone.Send("tap " + Number(phone, "Update firmware"));
            Assert.IsType<Lorlatra.Nrf.Views.UpdateFirmwarePage>(CurrentPage(phone));
            phone.Send("back");
            phone.Send("tap " + Number(phone, "Help"));
            // Help shows one tap item per link plus a "(Grid)" container, so every other item is
            // tapped. The numbers are copied into a list first so the loop does not enumerate
            // phone.Items while the taps change the screen.
            var opened = Launched(() =>
            {
                foreach (var item in phone.Items.Where(i => i.Kind == "tap" && i.Text != "(Grid)").Select(i => i.Number).ToList())
                    phone.Send("tap " + item);
            });
            Assert.Equal(4, opened.Count(line => line.StartsWith("Launcher: https://")));
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public void SettingsReadTheBoardAndSaveOnlyWhatChanged()
        {
            using var phone = Start();
            var board = phone.Radio.ELLAVEX;
            phone.Send("tap " + Number(phone, "Start configuration"));
            phone.Send("tap " + Number(phone, "Settings"));
            // The entry shows the address saved for the board, 100, and the slider label shows
            // sensitivity 12.
            Assert.Contains("\"100\"", phone.Screen);
            Assert.Contains("Sensitivity: 12", phone.Screen);

            phone.Send("type " + Kind(phone, "entry") + " 300");
            phone.Send("slide " + Kind(phone, "slider") + " 20");
            phone.Send("tap " + Number(phone, "Save"));
            Assert.Contains("Settings saved", phone.Screen);
            // 300 is 0x012C, written little-endian as 2C 01, while the threshold goes as a single
            // byte. The input count stayed at 8, so the inputs characteristic gets no write at
            // all.
            Assert.Equal(new byte[] { 0x2C, 0x01 }, board.Values[Address]);
            Assert.Equal(new byte[] { 20 }, board.Values[Threshold]);
            Assert.Empty(board.Writes(Inputs));
            var saved = new Lorlatra.ELLAVEX.Settings.ELLAVEXSettings();
            // The stored settings follow the board: the new address and sensitivity, with output
            // still 8.
            Assert.Equal((300, 20, 8), (saved.Address, saved.Sensitivity, saved.Output));

            // The next save compares with what the board now holds: back to 100 is a change.
            phone.Send("type " + Kind(phone, "entry") + " 100");
            phone.Send("tap " + Number(phone, "Save"));
            // 0x64 is 100. This write happens because the board now holds 300, even though 100 is
            // what the page first read.
            Assert.Equal(new byte[] { 0x64, 0x00 }, board.Values[Address]);
            Assert.Equal(100, new Lorlatra.ELLAVEX.Settings.ELLAVEXSettings().Address);
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public void NewAutomationIsUploadedWithItsInverseAndSaved()
        {
            using var phone = Start();
            var board = phone.Radio.ELLAVEX;
            phone.Send("tap " + Number(phone, "Start configuration"));
            phone.Send("tap " + Exactly(phone, "Automation"));
            phone.Send("tap " + Exactly(phone, "Save"));
            // Save with no name is refused with a dialog, which the next step dismisses with ok.
            Assert.Contains("The automation name is required", phone.Screen);
            phone.Send("ok");

            phone.Send("type " + Kind(phone, "entry") + " Hall lights");
            // Index 2 of the section picker gives section 102, as the expected frames below show.
            phone.Send("pick " + Kind(phone, "picker") + " 2");
            phone.Send("tap " + Number(phone, "(plus.png)"));
            phone.Send("tap " + Number(phone, "(plus.png)"));
            // Each plus adds an action row with its own address entry. Three entries means the
            // name entry plus two rows, and Skip(1) drops the name, so rows holds the two address
            // entries in order.
            WaitFor(phone, () => phone.Items.Count(i => i.Kind == "entry") == 3);
            var rows = phone.Items.Where(i => i.Kind == "entry").Skip(1).Select(i => i.Number).ToList();
            phone.Send($"type {rows[0]} 300");
            // The item right after an address entry is treated as that row's switch: tapping it
            // turns 300 on, while 301 stays off.
            phone.Send($"tap {rows[0] + 1}");
            phone.Send($"type {rows[1]} 301");
            phone.Send("tap " + Number(phone, "Add inverted macros"));
            phone.Send("tap " + Exactly(phone, "Save"));

            Assert.IsType<SavedAutomations>(CurrentPage(phone));
            Assert.Contains("Hall lights", phone.Screen);
            // With inverted macros on, two frames go up in order. First comes the picked section
            // with the actions as set, then the same section with bit 15 set and every value
            // flipped.
            Assert.Equal(new[] { Frame(102, false, (300, true), (301, false)), Frame(102, true, (300, false), (301, true)) }, board.Frames);
            var saved = Resolve<ILocalHost>(phone).GetList<MacrosModel>("ELLAVEX_Macros").Single();
            // Only the first frame's data is saved, and HasInvertedMacros records that an inverse
            // was sent as well.
            Assert.Equal(("Hall lights", 102, true), (saved.Name, (int)saved.Section, saved.HasInvertedMacros));
            Assert.Equal(new[] { (300, true), (301, false) }, saved.Actions.Select(a => ((int)a.Address, a.Value)));
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public void SavedAutomationIsUploadedAgainEditedAndRemoved()
        {
            using var phone = Start();
            var board = phone.Radio.ELLAVEX;
            var local = Resolve<ILocalHost>(phone);
            // The automation goes straight into the list the app reads under "ELLAVEX_Macros", so
            // the test starts with one saved entry without building it through the UI.
            local.Insert(new MacrosModel { Name = "Hall lights", Section = 101, Actions = new List<AutomationActionModel> { new AutomationActionModel { Address = 7, Value = true, MacrosType = MacrosTypeEnum.MacrosTypeSwitch } } }, "ELLAVEX_Macros");
            phone.Send("tap " + Number(phone, "Start configuration"));
            phone.Send("tap " + Number(phone, "Saved automations"));
            phone.Send("tap " + Number(phone, "Hall lights"));
            Assert.IsType<SavedAutomationMenu>(CurrentPage(phone));

            phone.Send("tap " + Number(phone, "Configure"));
            Assert.Contains("Success", phone.Screen);
            // Configure uploads only the saved frame, section 101 with address 7 on, since the
            // record has no inverse.
            Assert.Equal(new[] { Frame(101, false, (7, true)) }, board.Frames);

            phone.Send("tap " + Number(phone, "Edit"));
            Assert.Contains("\"Hall lights\"", phone.Screen);
            phone.Send("type " + Kind(phone, "entry") + " Hall lamps");
            phone.Send("tap " + Exactly(phone, "Save"));
            // Single proves the rename replaced the stored entry rather than adding a second one.
            Assert.Equal("Hall lamps", local.GetList<MacrosModel>("ELLAVEX_Macros").Single().Name);

            phone.Send("tap " + Number(phone, "Hall lamps"));
            phone.Send("tap " + Number(phone, "Remove"));
            Assert.IsType<SavedAutomations>(CurrentPage(phone));
            Assert.Contains("No saved automations", phone.Screen);
            Assert.Empty(local.GetList<MacrosModel>("ELLAVEX_Macros"));
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public void AutomationsOnTheBoardAreReadAndShownAfterAnUpload()
        {
            using var phone = Start();
            // A frame already on the board, section 103, must still be listed after the upload of
            // 101 adds a second frame; the device page lists them in the board's order, 103 then
            // 101.
            phone.Radio.ELLAVEX.Frames.Add(Frame(103, false, (9, true), (10, false)));
            Resolve<ILocalHost>(phone).Insert(new MacrosModel { Name = "Hall lights", Section = 101, Actions = new List<AutomationActionModel> { new AutomationActionModel { Address = 7, Value = true, MacrosType = MacrosTypeEnum.MacrosTypeSwitch } } }, "ELLAVEX_Macros");
            phone.Send("tap " + Number(phone, "Start configuration"));
            phone.Send("tap " + Number(phone, "Saved automations"));
            phone.Send("tap " + Number(phone, "Hall lights"));
            phone.Send("tap " + Number(phone, "Configure"));
            WaitFor(phone, () => phone.Screen.Contains("Success"));
            // Two backs leave the automation menu and the saved list, returning to the
            // configuration menu.
            phone.Send("back");
            phone.Send("back");
            Assert.IsType<ConfigurationMenuPage>(CurrentPage(phone));
            phone.Send("tap " + Number(phone, "Automation on the device"));
            // Reading the board's automations gets a longer poll here: 40 tries with a pause of
            // 100 between them.
            WaitFor(phone, () => phone.Screen.Contains("Automations on the device: 2"), tries: 40, pause: 100);
            Assert.Contains("103, 101", phone.Screen);
            Assert.Empty(phone.Errors);
        }

        /// <summary>
        /// The header on each ELLAVEX page: back goes back a page; the close (X) of the overview,
        /// its help and the configuration menu leaves the board for the main page, disconnected;
        /// that of the settings and the automation pages goes back to the configuration menu.
        /// </summary>
        [Fact]
        public void HeaderBackAndCloseLeaveEachPage()
        {
            using var phone = Start();
            phone.Send("tap " + Number(phone, "Start configuration"));
            // For each page reached from the configuration menu, the header close returns to the
            // menu rather than leaving the board.
            foreach (var page in new[] { "Settings", "Automation", "Saved automations" })
            {
                phone.Send("tap " + Exactly(phone, page));
                Assert.IsNotType<ConfigurationMenuPage>(CurrentPage(phone));
                CloseHeader(phone);
                Assert.IsType<ConfigurationMenuPage>(CurrentPage(phone));
            }
            phone.Send("tap " + Number(phone, "Settings"));
            // The back arrow has no text to search for, so it is found as the ImageButton bound to
            // the current view model's BackCommand.
            phone.Send("tap " + phone.Items.First(i => i.Target is ImageButton b && b.Command == ((ViewModel)CurrentPage(phone).BindingContext).BackCommand).Number);
            Assert.IsType<ConfigurationMenuPage>(CurrentPage(phone));

            CloseHeader(phone);
            Assert.IsType<Lorlatra.Pages.MainPage>(CurrentPage(phone));
            // Closing from the configuration menu leaves the board: the main page shows, and the
            // simulated board reports Disconnected.
            Assert.Equal(ConnectionStatus.Disconnected, phone.Radio.ELLAVEX.Status);
            OpenFromList(phone, "Hall");
            phone.Send("tap " + Number(phone, "Help"));
            CloseHeader(phone);
            Assert.IsType<Lorlatra.Pages.MainPage>(CurrentPage(phone));
            OpenFromList(phone, "Hall");
            CloseHeader(phone);
            Assert.IsType<Lorlatra.Pages.MainPage>(CurrentPage(phone));
            Assert.Empty(phone.Errors);
        }

        // The rules behind the jobs: bounds and rollback of the settings, what a new automation
        // needs, and the macro frames.

        [Fact]
        public void SettingsStayInBoundsAndRollBackToTheBoardsValuesWhenAWriteFails()
        {
            using var phone = Start();
            var board = phone.Radio.ELLAVEX;
            phone.Send("tap " + Number(phone, "Start configuration"));
            phone.Send("tap " + Number(phone, "Settings"));
            // Out-of-range input is clamped rather than refused. 5000 becomes 2048 (00 08
            // little-endian), slider 40 becomes 31, and picker index 2 writes 16 inputs.
            phone.Send("type " + Kind(phone, "entry") + " 5000");
            phone.Send("slide " + Kind(phone, "slider") + " 40");
            phone.Send("pick " + Kind(phone, "picker") + " 2");
            phone.Send("tap " + Number(phone, "Save"));
            Assert.Contains("Settings saved", phone.Screen);
            Assert.Equal(new byte[] { 0x00, 0x08 }, board.Values[Address]);
            Assert.Equal(new byte[] { 31 }, board.Values[Threshold]);
            Assert.Equal(new byte[] { 16 }, board.Values[Inputs]);

            // The write counts are taken before the failing save, so only that save's writes are
            // compared.
            var (addresses, thresholds, inputs) = (board.Writes(Address).Count, board.Writes(Threshold).Count, board.Writes(Inputs).Count);
            board.FailWrites(Address);
            phone.Send("type " + Kind(phone, "entry") + " 500");
            phone.Send("tap " + Number(phone, "Save"));
            Assert.Contains("Settings not saved", phone.Screen);
            Assert.Contains("\"2048\"", phone.Screen);
            // The failing save tries the address once, writes the threshold once and leaves the
            // inputs alone. It reports failure and puts the entry back to the board's 2048, and
            // the stored settings keep 2048 too.
            Assert.Equal((addresses + 1, thresholds + 1, inputs), (board.Writes(Address).Count, board.Writes(Threshold).Count, board.Writes(Inputs).Count));
            Assert.Equal(2048, new Lorlatra.ELLAVEX.Settings.ELLAVEXSettings().Address);
        }

        [Fact]
        public void NewAutomationTakesSectionsOfTheBoardAtMostTenActionsAndNeedsUploadOrSave()
        {
            using var phone = Start();
            var board = phone.Radio.ELLAVEX;
            phone.Send("tap " + Number(phone, "Start configuration"));
            phone.Send("tap " + Exactly(phone, "Automation"));
            Assert.Contains("100  [0 of 0..7]", phone.Screen);
            // Eleven taps but ten rows: at the limit, the extra plus adds nothing.
            for (var i = 0; i < 11; i++)
                phone.Send("tap " + Number(phone, "(plus.png)"));
            Assert.Contains("Actions 10/10", phone.Screen);
            // A picked row goes first, then, with nothing picked, the last one.
            phone.Send("tap " + phone.Items.First(i => i.Kind == "row").Number);
            phone.Send("tap " + Number(phone, "(minus.png)"));
            phone.Send("tap " + Number(phone, "(minus.png)"));
            // Two minuses take the ten rows down to eight.
            Assert.Contains("Actions 8/10", phone.Screen);

            phone.Send("type " + Kind(phone, "entry") + " Hall lights");
            phone.Send("tap " + Number(phone, "Upload to device"));
            phone.Send("tap " + Number(phone, "Save to my automations"));
            phone.Send("tap " + Exactly(phone, "Save"));
            // After the taps on "Upload to device" and "Save to my automations", Save opens a
            // dialog. Nothing then reaches the board or the saved list, although the automation is
            // named and has eight rows.
            Assert.True(phone.DialogOpen);
            phone.Send("ok");
            Assert.Empty(board.Frames);
            Assert.Empty(Resolve<ILocalHost>(phone).GetList<MacrosModel>("ELLAVEX_Macros"));
        }

        [Fact]
        public void MacroFramesCarryTheSectionTheInvertedBitAndTenActions()
        {
            var model = new MacrosModel
            {
                Section = 300,
                Actions = Enumerable.Range(1, 10).Select(i => new AutomationActionModel { Address = (ushort)(2038 + i), Value = i % 2 == 0, MacrosType = MacrosTypeEnum.MacrosTypeFunction }).ToList(),
            };
            var frame = MacrosHelper.CreateMacrosByteArray(model);
            var inverse = MacrosHelper.CreateMacrosByteArray(model, true);
            // 300 is 0x012C, giving 03 2C 01. 2039 is 0x07F7, giving F7 07, followed by value 00
            // and the function type byte 02.
            Assert.Equal(new byte[] { 0x03, 0x2C, 0x01, 0xF7, 0x07, 0x00, 0x02 }, frame.Take(7));
            // The inverse sets bit 15 of the section (2C 81) and flips the value to 80. Its type
            // byte is 01, which parses back as the switch type.
            Assert.Equal(new byte[] { 0x03, 0x2C, 0x81, 0xF7, 0x07, 0x80, 0x01 }, inverse.Take(7));

            var read = frame.ToMacrosModel();
            var readInverse = inverse.ToMacrosModel();
            Assert.Equal((300, false, 300, true), (read.Section, read.HasInvertedMacros, readInverse.Section, readInverse.HasInvertedMacros));
            Assert.Equal(model.Actions.Select(a => (a.Address, a.Value, a.MacrosType)), read.Actions.Select(a => (a.Address, a.Value, a.MacrosType)));
            // Parsing the inverse yields the flipped values and the switch type for every action,
            // whatever type the model had.
            Assert.Equal(model.Actions.Select(a => (a.Address, !a.Value, MacrosTypeEnum.MacrosTypeSwitch)), readInverse.Actions.Select(a => (a.Address, a.Value, a.MacrosType)));
            // A frame with one action and nine zeroed slots parses to one action, so empty slots
            // are not read as actions.
            Assert.Single(Frame(5, false, (7, true)).ToMacrosModel().Actions);
            // A one-byte array parses to null instead of a model.
            Assert.Null(new byte[] { 0 }.ToMacrosModel());
        }

        /// <summary>Droid on a physical phone, on the overview of the radio's ELLAVEX, saved as "Hall" and opened from the board list.</summary>
        static Phone Start(CloudServerInstance cloud = null)
        {
            // No cloud server is used unless one is passed. The page and error checks make a
            // failed start fail here rather than at a later step.
            var phone = Physical("Droid", cloud);
            Save(phone, phone.Radio.ELLAVEX, "Hall");
            OpenFromList(phone, "Hall");
            Assert.IsType<ELLAVEXPage>(CurrentPage(phone));
            Assert.Empty(phone.Errors);
            return phone;
        }

        /// <summary>A macro frame as the board keeps it: 0x03, the section (bit 15: inverted) and 4 bytes an action, little-endian.</summary>
        static byte[] Frame(ushort section, bool inverted, params (ushort Address, bool On)[] actions)
        {
            // The 43 bytes are the 0x03 marker, two section bytes and ten 4-byte action slots;
            // unused slots stay zero. More than ten actions run past the end and throw.
            var frame = new byte[43];
            frame[0] = 0x03;
            // Example: section 102 inverted is 0x8066, written as 66 80.
            BitConverter.GetBytes((ushort)(section | (inverted ? 0x8000 : 0))).CopyTo(frame, 1);
            for (var i = 0; i < actions.Length; i++)
            {
                BitConverter.GetBytes(actions[i].Address).CopyTo(frame, 3 + 4 * i);
                // Each slot holds the address low byte, the address high byte, 0x80 for on or 0
                // for off, then the type; expected frames always use the switch type.
                frame[5 + 4 * i] = (byte)(actions[i].On ? 0x80 : 0);
                frame[6 + 4 * i] = (byte)MacrosTypeEnum.MacrosTypeSwitch;
            }
            return frame;
        }

        /// <summary>
        /// Single fails the test if the board list holds no "Hall" entry or more than one.
        /// </summary>
        static BoardInfoModel Record(Phone phone) => Resolve<ILocalHost>(phone).GetList<BoardInfoModel>("BoardsModule_Boards").Single(b => b.Name == "Hall");
    }
}
