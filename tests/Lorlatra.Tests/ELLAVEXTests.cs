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
    /// 008 ELLAVEX (J22, J23): the board's overview, settings and automations, on the module as the
    /// main app joins it (RegisterELLAVEX; a selected ELLAVEX board handed to ELLAVEXBoard and
    /// routed to ELLAVEX.ELLAVEX), against a test double of the board's Bluetooth device.
    /// </summary>
    [Collection("Phone")]
    public class ELLAVEXTests
    {
        static readonly Guid Address = GattConfiguration.ADDRESS_CHARACTERITIC, Inputs = GattConfiguration.INPUT_COUNT_CHARACTERITIC,
            Threshold = GattConfiguration.THRESHOLD_SETUP_CHARACTERITIC, Lock = GattConfiguration.LOCK_CHARACTERISTIC, Macros = GattConfiguration.MACROS_CHARACTERISTIC;

        public ELLAVEXTests()
        {
            // The app keeps its database in LocalApplicationData; the settings last saved for the board are 100 with 8 inputs.
            NewAppData("lorlatra-ellavex-");
            LanguageProvider.Set(LanguageType.EN);
            new Lorlatra.ELLAVEX.Settings.ELLAVEXSettings().SetSettings(12, 100, 8);
        }

        [Fact]
        public void OverviewLocksAndUnlocksTheBoardAndOpensConfigurationFirmwareAndHelp()
        {
            using var cloud = CloudServer.Start();
            var board = new BoardDouble();
            using var phone = Start(board, cloud);
            Assert.Contains("ELLAVEX - Hall", phone.Screen);

            phone.Send("tap " + Number(phone, "Lock board"));
            Assert.Equal(new byte[] { 0x40, 0x00 }, board.Values[Lock]);
            Assert.True(Record(phone).Locked);
            phone.Send("tap " + Number(phone, "Unlock board"));
            Assert.Equal(new byte[] { 0x00, 0x00 }, board.Values[Lock]);
            Assert.False(Record(phone).Locked);
            Assert.Contains("Lock board", phone.Screen);

            phone.Send("tap " + Number(phone, "Start configuration"));
            Assert.IsType<ConfigurationMenuPage>(CurrentPage(phone));
            Assert.Equal("ELLAVEX", ((ViewModel)CurrentPage(phone).BindingContext).Title);
            phone.Send("back");
            phone.Send("tap " + Number(phone, "Update firmware"));
            Assert.IsType<Lorlatra.Nrf.Views.UpdateFirmwarePage>(CurrentPage(phone));
            phone.Send("back");
            phone.Send("tap " + Number(phone, "Help"));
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
            var board = new BoardDouble();
            using var phone = Start(board);
            phone.Send("tap " + Number(phone, "Start configuration"));
            phone.Send("tap " + Number(phone, "Settings"));
            Assert.Contains("\"100\"", phone.Screen);
            Assert.Contains("Sensitivity: 12", phone.Screen);

            phone.Send("type " + Kind(phone, "entry") + " 300");
            phone.Send("slide " + Kind(phone, "slider") + " 20");
            phone.Send("tap " + Number(phone, "Save"));
            Assert.Contains("Settings saved", phone.Screen);
            Assert.Equal(new byte[] { 0x2C, 0x01 }, board.Values[Address]);
            Assert.Equal(new byte[] { 20 }, board.Values[Threshold]);
            Assert.DoesNotContain(Inputs, board.Written);
            var saved = new Lorlatra.ELLAVEX.Settings.ELLAVEXSettings();
            Assert.Equal((300, 20, 8), (saved.Address, saved.Sensitivity, saved.Output));
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public void NewAutomationIsUploadedWithItsInverseAndSaved()
        {
            var board = new BoardDouble();
            using var phone = Start(board);
            phone.Send("tap " + Number(phone, "Start configuration"));
            phone.Send("tap " + Exactly(phone, "Automation"));
            phone.Send("tap " + Exactly(phone, "Save"));
            Assert.Contains("The automation name is required", phone.Screen);
            phone.Send("ok");

            phone.Send("type " + Kind(phone, "entry") + " Hall lights");
            phone.Send("pick " + Kind(phone, "picker") + " 2");
            phone.Send("tap " + Number(phone, "(plus.png)"));
            phone.Send("tap " + Number(phone, "(plus.png)"));
            var rows = phone.Items.Where(i => i.Kind == "entry").Skip(1).Select(i => i.Number).ToList();
            phone.Send($"type {rows[0]} 300");
            phone.Send($"tap {rows[0] + 1}");
            phone.Send($"type {rows[1]} 301");
            phone.Send("tap " + Number(phone, "Add inverted macros"));
            phone.Send("tap " + Exactly(phone, "Save"));

            Assert.IsType<SavedAutomations>(CurrentPage(phone));
            Assert.Contains("Hall lights", phone.Screen);
            Assert.Equal(new[] { Frame(102, false, (300, true), (301, false)), Frame(102, true, (300, false), (301, true)) }, board.Frames);
            var saved = Resolve<ILocalHost>(phone).GetList<MacrosModel>("ELLAVEX_Macros").Single();
            Assert.Equal(("Hall lights", 102, true), (saved.Name, (int)saved.Section, saved.HasInvertedMacros));
            Assert.Equal(new[] { (300, true), (301, false) }, saved.Actions.Select(a => ((int)a.Address, a.Value)));
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public void SavedAutomationIsUploadedAgainEditedAndRemoved()
        {
            var board = new BoardDouble();
            using var phone = Start(board);
            var local = Resolve<ILocalHost>(phone);
            local.Insert(new MacrosModel { Name = "Hall lights", Section = 101, Actions = new List<AutomationActionModel> { new AutomationActionModel { Address = 7, Value = true, MacrosType = MacrosTypeEnum.MacrosTypeSwitch } } }, "ELLAVEX_Macros");
            phone.Send("tap " + Number(phone, "Start configuration"));
            phone.Send("tap " + Number(phone, "Saved automations"));
            phone.Send("tap " + Number(phone, "Hall lights"));
            Assert.IsType<SavedAutomationMenu>(CurrentPage(phone));

            phone.Send("tap " + Number(phone, "Configure"));
            Assert.Contains("Success", phone.Screen);
            Assert.Equal(new[] { Frame(101, false, (7, true)) }, board.Frames);

            phone.Send("tap " + Number(phone, "Edit"));
            Assert.Contains("\"Hall lights\"", phone.Screen);
            phone.Send("type " + Kind(phone, "entry") + " Hall lamps");
            phone.Send("tap " + Exactly(phone, "Save"));
            Assert.Equal("Hall lamps", local.GetList<MacrosModel>("ELLAVEX_Macros").Single().Name);

            phone.Send("tap " + Number(phone, "Hall lamps"));
            phone.Send("tap " + Number(phone, "Remove"));
            Assert.IsType<SavedAutomations>(CurrentPage(phone));
            Assert.Contains("No saved automations", phone.Screen);
            Assert.Empty(local.GetList<MacrosModel>("ELLAVEX_Macros"));
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public void AutomationsOnTheBoardAreReadAndShown()
        {
            var board = new BoardDouble();
            board.Frames.Add(Frame(100, false, (7, true)));
            board.Frames.Add(Frame(100, true, (7, false)));
            board.Frames.Add(Frame(103, false, (9, true), (10, false)));
            using var phone = Start(board);
            phone.Send("tap " + Number(phone, "Start configuration"));
            phone.Send("tap " + Number(phone, "Automation on the device"));
            WaitFor(phone, () => phone.Screen.Contains("Automations on the device: 3"), tries: 40, pause: 100);
            Assert.Contains("100, 100, 103", phone.Screen);
            Assert.Empty(phone.Errors);
        }

        // The rules behind the jobs: bounds and rollback of the settings, what a new automation
        // needs, and the macro frames.

        [Fact]
        public void SettingsStayInBoundsAndRollBackToTheBoardsValuesWhenAWriteFails()
        {
            var board = new BoardDouble();
            using var phone = Start(board);
            phone.Send("tap " + Number(phone, "Start configuration"));
            phone.Send("tap " + Number(phone, "Settings"));
            phone.Send("type " + Kind(phone, "entry") + " 5000");
            phone.Send("slide " + Kind(phone, "slider") + " 40");
            phone.Send("pick " + Kind(phone, "picker") + " 2");
            phone.Send("tap " + Number(phone, "Save"));
            Assert.Contains("Settings saved", phone.Screen);
            Assert.Equal(new byte[] { 0x00, 0x08 }, board.Values[Address]);
            Assert.Equal(new byte[] { 31 }, board.Values[Threshold]);
            Assert.Equal(new byte[] { 16 }, board.Values[Inputs]);

            board.Written.Clear();
            board.Failing = Address;
            phone.Send("type " + Kind(phone, "entry") + " 500");
            phone.Send("tap " + Number(phone, "Save"));
            Assert.Contains("Settings not saved", phone.Screen);
            Assert.Contains("\"2048\"", phone.Screen);
            Assert.Equal(new[] { Address, Threshold }, board.Written);
            Assert.Equal(2048, new Lorlatra.ELLAVEX.Settings.ELLAVEXSettings().Address);
        }

        [Fact]
        public void NewAutomationTakesSectionsOfTheBoardAtMostTenActionsAndNeedsUploadOrSave()
        {
            var board = new BoardDouble();
            using var phone = Start(board);
            phone.Send("tap " + Number(phone, "Start configuration"));
            phone.Send("tap " + Exactly(phone, "Automation"));
            Assert.Contains("100  [0 of 0..7]", phone.Screen);
            for (var i = 0; i < 11; i++)
                phone.Send("tap " + Number(phone, "(plus.png)"));
            Assert.Contains("Actions 10/10", phone.Screen);

            phone.Send("type " + Kind(phone, "entry") + " Hall lights");
            phone.Send("tap " + Number(phone, "Upload to device"));
            phone.Send("tap " + Number(phone, "Save to my automations"));
            phone.Send("tap " + Exactly(phone, "Save"));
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
            Assert.Equal(new byte[] { 0x03, 0x2C, 0x01, 0xF7, 0x07, 0x00, 0x02 }, frame.Take(7));
            Assert.Equal(new byte[] { 0x03, 0x2C, 0x81, 0xF7, 0x07, 0x80, 0x01 }, inverse.Take(7));

            var read = frame.ToMacrosModel();
            var readInverse = inverse.ToMacrosModel();
            Assert.Equal((300, false, 300, true), (read.Section, read.HasInvertedMacros, readInverse.Section, readInverse.HasInvertedMacros));
            Assert.Equal(model.Actions.Select(a => (a.Address, a.Value, a.MacrosType)), read.Actions.Select(a => (a.Address, a.Value, a.MacrosType)));
            Assert.Equal(model.Actions.Select(a => (a.Address, !a.Value, MacrosTypeEnum.MacrosTypeSwitch)), readInverse.Actions.Select(a => (a.Address, a.Value, a.MacrosType)));
            Assert.Single(Frame(5, false, (7, true)).ToMacrosModel().Actions);
            Assert.Null(new byte[] { 0 }.ToMacrosModel());
        }

        /// <summary>The phone running the module as the main app joins it, on the overview of the board double.</summary>
        static Phone Start(BoardDouble board, CloudServerInstance cloud = null)
        {
            TestApp.Board = board;
            var phone = Phone.Start(() => new TestApp(), new PhoneOptions { Cloud = cloud?.Address });
            Assert.Empty(phone.Errors);
            return phone;
        }

        /// <summary>A macro frame as the board keeps it: 0x03, the section (bit 15: inverted) and 4 bytes an action, little-endian.</summary>
        static byte[] Frame(ushort section, bool inverted, params (ushort Address, bool On)[] actions)
        {
            var frame = new byte[43];
            frame[0] = 0x03;
            BitConverter.GetBytes((ushort)(section | (inverted ? 0x8000 : 0))).CopyTo(frame, 1);
            for (var i = 0; i < actions.Length; i++)
            {
                BitConverter.GetBytes(actions[i].Address).CopyTo(frame, 3 + 4 * i);
                frame[5 + 4 * i] = (byte)(actions[i].On ? 0x80 : 0);
                frame[6 + 4 * i] = (byte)MacrosTypeEnum.MacrosTypeSwitch;
            }
            return frame;
        }

        static BoardInfoModel Record(Phone phone) => Resolve<ILocalHost>(phone).Get<BoardInfoModel>(TestApp.RecordId, "BoardsModule_Boards");

        /// <summary>
        /// What the main app (001) registers that the module takes from the container, the module
        /// itself, and the hand-over of a selected ELLAVEX board (001 LorlatraAppEvent, BoardSelected).
        /// </summary>
        sealed class TestApp : PrismApplication
        {
            public static BoardDouble Board;
            public static readonly Guid RecordId = Guid.NewGuid();

            public TestApp() : base(null) { }

            protected override void RegisterTypes(IContainerRegistry containerRegistry)
            {
                containerRegistry.RegisterInstance(UserDialogs.Instance);
                containerRegistry.RegisterInstance<ILogger>(new Logger());
                containerRegistry.RegisterSingleton<ISettings, GadgetSettings>();
                containerRegistry.RegisterSingleton<ILocalHost, LiteDbLocalHost>();
                containerRegistry.RegisterSingleton<ICloudHost, CloudHost>();
                containerRegistry.RegisterSingleton<IDfu, Lorlatra.Nrf.NrfDfu.VirtualDfu>();
                containerRegistry.Register<IAppEvent, AppEventDouble>();
                containerRegistry.RegisterBoard();
                containerRegistry.RegisterNrf();
                containerRegistry.RegisterELLAVEX();
                containerRegistry.RegisterForNavigation<NavigationPage>("Test.Navigation");
            }

            protected override async void OnInitialized()
            {
                this.InitTheme();
                var record = new BoardInfoModel { Id = RecordId, Name = "Hall", BoardId = Guid.NewGuid(), Type = BoardType.ELLAVEXLN, HasLock = true };
                Container.Resolve<ILocalHost>().Insert(record, "BoardsModule_Boards");
                var scan = new ScanResultViewModel();
                // The ELLAVEX board's advertisement: ELLAVEXLN, unlocked, with a lock.
                scan.TrySet(new ScanDouble(Board, new byte[] { 0x77, 0x77, 0x00, (byte)BoardType.ELLAVEXLN, 0x10, 0x00, 0x01, 1, 2, 3, 4, 5, 6 }));
                var boards = Container.Resolve<IBoardState>();
                boards.SelectedBoard = scan;
                boards.BoardInfo = record;
                Container.Resolve<IELLAVEXState>().Board = new ELLAVEXBoard(boards.SelectedBoard.Device);
                await NavigationService.NavigateAsync("Test.Navigation/ELLAVEX.ELLAVEX");
            }
        }

        sealed class AppEventDouble : IAppEvent
        {
            public System.Windows.Input.ICommand OnEvent { get; } = ReactiveCommand.Create<AppEventType>(_ => { });
        }

        /// <summary>
        /// The ELLAVEX board as a test double of Plugin.BluetoothLE's device. Each characteristic of
        /// the two services keeps what was last written to it and reads give it back (the address
        /// little-endian). The macros characteristic keeps each macro frame written to it (43 bytes,
        /// one per condition) and answers a read request (0x02) with a notification per frame, then
        /// the packet end, a single 0.
        /// </summary>
        public sealed class BoardDouble : IDevice
        {
            public readonly Dictionary<Guid, byte[]> Values = new Dictionary<Guid, byte[]>
            {
                [Address] = new byte[] { 100, 0 }, [Inputs] = new byte[] { 8 }, [Threshold] = new byte[] { 12 }, [Lock] = new byte[] { 0, 0 },
            };
            public readonly List<byte[]> Frames = new List<byte[]>();
            public readonly List<Guid> Written = new List<Guid>();
            /// <summary>Writes to this characteristic fail.</summary>
            public Guid Failing;
            readonly Subject<CharacteristicGattResult> notifications = new Subject<CharacteristicGattResult>();
            readonly Subject<ConnectionStatus> status = new Subject<ConnectionStatus>();
            readonly Dictionary<Guid, Guid[]> services = new Dictionary<Guid, Guid[]>
            {
                [GattConfiguration.SETTINGS_SERVICE] = new[] { Address, Inputs, Threshold },
                [GattConfiguration.ACTIONS_SERVICE] = new[] { Lock, Macros },
            };

            public string Name => "ELLAVEX";
            public Guid Uuid { get; } = Guid.NewGuid();
            public int MtuSize => 20;
            public PairingStatus PairingStatus => PairingStatus.Unavailable;
            public ConnectionStatus Status { get; private set; }
            public object NativeDevice => null;
            public DeviceFeatures Features => DeviceFeatures.None;

            public void Connect(ConnectionConfig config = null) { Status = ConnectionStatus.Connected; status.OnNext(Status); }
            public void CancelConnection() => Status = ConnectionStatus.Disconnected;
            public IObservable<ConnectionStatus> WhenStatusChanged() => status;
            public IObservable<BleException> WhenConnectionFailed() => Observable.Never<BleException>();
            public IObservable<IGattService> GetKnownService(Guid serviceUuid) => Observable.Return<IGattService>(new Service(this, services[serviceUuid]));
            public IGattReliableWriteTransaction BeginReliableWriteTransaction() => throw new NotSupportedException();
            public IObservable<IGattService> DiscoverServices() => throw new NotSupportedException();
            public IObservable<bool> PairingRequest(string pin = null) => throw new NotSupportedException();
            public IObservable<int> ReadRssi() => throw new NotSupportedException();
            public IObservable<int> RequestMtu(int size) => throw new NotSupportedException();
            public IObservable<int> WhenMtuChanged() => throw new NotSupportedException();
            public IObservable<string> WhenNameUpdated() => throw new NotSupportedException();

            IObservable<CharacteristicGattResult> Write(Characteristic characteristic, byte[] value)
            {
                lock (Written) Written.Add(characteristic.Uuid);
                if (characteristic.Uuid == Failing)
                    return Observable.Throw<CharacteristicGattResult>(new BleException("write failed"));
                if (characteristic.Uuid != Macros)
                    Values[characteristic.Uuid] = value;
                else if (value[0] == 0x03)
                {
                    Frames.RemoveAll(f => f[1] == value[1] && f[2] == value[2]);
                    Frames.Add(value);
                }
                else if (value[0] == 0x02)
                {
                    var replies = Frames.Append(new byte[] { 0 }).ToList();
                    Task.Run(async () =>
                    {
                        await Task.Delay(20);
                        foreach (var reply in replies)
                            notifications.OnNext(new CharacteristicGattResult(characteristic, reply));
                    });
                }
                return Observable.Return(new CharacteristicGattResult(characteristic, value));
            }

            sealed class Service : IGattService
            {
                readonly BoardDouble board;
                readonly Guid[] characteristics;
                public Service(BoardDouble board, Guid[] characteristics) { this.board = board; this.characteristics = characteristics; }

                public IObservable<IGattCharacteristic> GetKnownCharacteristics(params Guid[] ids) =>
                    ids.Where(characteristics.Contains).Select(id => (IGattCharacteristic)new Characteristic(board, id)).ToObservable();
            }

            sealed class Characteristic : IGattCharacteristic
            {
                readonly BoardDouble board;
                public Characteristic(BoardDouble board, Guid uuid) { this.board = board; Uuid = uuid; }
                public Guid Uuid { get; }
                public IObservable<CharacteristicGattResult> Read() => Observable.Return(new CharacteristicGattResult(this, board.Values[Uuid]));
                public IObservable<CharacteristicGattResult> Write(byte[] value) => Observable.Defer(() => board.Write(this, value));
                public IObservable<CharacteristicGattResult> WriteWithoutResponse(byte[] value) => throw new NotSupportedException();
                public IObservable<CharacteristicGattResult> EnableNotifications(bool useIndicationsIfAvailable = false) => Observable.Return(new CharacteristicGattResult(this, null));
                public IObservable<CharacteristicGattResult> WhenNotificationReceived() => board.notifications;
            }
        }
    }
}
