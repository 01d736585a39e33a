/*
 * Drives the app end to end through a Phone host. Each test starts it with Phone.Start, reads the
 * screen as numbered items and sends text commands (tap, type, toggle, back, ok, cancel, wait,
 * nfc, sleep, resume) through phone.Send. A local CloudServer answers account and board requests,
 * and the helpers at the bottom also call it directly to create accounts and seed boards. Sign-in
 * in GadgetSettings and the language in LanguageProvider live outside the phone, so the
 * constructor and Dispose reset them around every test. Every test ends by requiring phone.Errors
 * to be empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Lorlatra.Board.Collections;
using Lorlatra.Board.Mock;
using Lorlatra.Board.Models;
using Lorlatra.Board.State;
using Lorlatra.Board.ViewModels;
using Lorlatra.Common.Models;
using Lorlatra.Common.Types;
using Lorlatra.DK50018.State;
using Lorlatra.DK50018.Types;
using Lorlatra.ELLAVEX.State;
using Lorlatra.Layout.Core;
using Lorlatra.Layout.Core.Settings;
using Lorlatra.Layout.MarkupExtension;
using Lorlatra.Layout.Models;
using Lorlatra.Layout.State;
using Lorlatra.Layout.Types;
using Lorlatra.Layout.ViewModels;
using Lorlatra.Stubs;
using Newtonsoft.Json;
using Plugin.BluetoothLE;
using System.Reactive.Linq;
using Newtonsoft.Json.Linq;
using PhoneHost;
using Xamarin.Forms;
using Xunit;
using TextType = Lorlatra.Layout.Types.TextType;
using static Lorlatra.Tests.PhoneSteps;

namespace Lorlatra.Tests
{
    /// <summary>
    /// 001, the main app, as the phone stand-in starts it (Lorlatra.App with every module
    /// registered): its main page, sign-in and sign-out, opening a board on its module, the
    /// Settings popup, the main switch board and the lifecycle (J4, J5, J9, J15, J24, J26).
    /// </summary>
    [Collection("Phone")]
    public class MainAppTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each fact, so this setup runs before every test.
        /// </summary>
        public MainAppTests()
        {
            // The app keeps its database in LocalApplicationData.
            NewAppData("lorlatra-main-");
            // Text(...) in the assertions reads the current language and its overrides, so every
            // test starts in English with no overrides. The settings test switches to Dutch and
            // the start test loads an override.
            LanguageProvider.Set(new List<LanguageModificationModel>());
            LanguageProvider.Set(LanguageType.EN);
            // The app then starts on the signed-out main page with its three buttons.
            new GadgetSettings().SignOut();
        }

        /// <summary>
        /// Resets the same shared settings after the test so a language or sign-in change doesn't
        /// leak into the next test.
        /// </summary>
        public void Dispose()
        {
            LanguageProvider.Set(new List<LanguageModificationModel>());
            LanguageProvider.Set(LanguageType.EN);
            new GadgetSettings().SignOut();
        }

        // Job 1
        [Fact]
        public void MainPageOpensBoardListSignUpSignInAndSettingsAndShowsTheSignedInButtons()
        {
            // First run is signed out, because the constructor signed out.
            using (var phone = Phone.Start("Lorlatra"))
            {
                // Assert.Equal compares the sequences in order, so the buttons' order on screen is
                // checked too.
                Assert.Equal(new[] { Text(TextType.UseAppWithoutAcc), Text(TextType.CreateAccount), Text(TextType.SignIn) }, Buttons(phone));
                Tap(phone, "button", Text(TextType.UseAppWithoutAcc));
                Assert.IsType<Lorlatra.Board.Views.BoardsPage>(CurrentPage(phone));
                // Each check returns with "back" so the next button is tapped on the main page.
                phone.Send("back");
                Tap(phone, "button", Text(TextType.CreateAccount));
                Assert.IsType<Lorlatra.Auth.Views.UserNamePage>(CurrentPage(phone));
                Assert.NotNull(Resolve<Lorlatra.Auth.State.IAuthState>(phone).SignupUser);
                phone.Send("back");
                Tap(phone, "button", Text(TextType.SignIn));
                Assert.IsType<Lorlatra.Auth.Views.SignInPage>(CurrentPage(phone));
                phone.Send("back");
                // Image items show as their file name in parentheses; Buttons drops such items,
                // and Tap finds this one by that text.
                Tap(phone, "tap", "(menu.png)");
                Assert.IsType<Lorlatra.Views.SettingsPage>(Popup(phone));
                phone.Send("back");
                // Popup reads the modal stack, so null means the Settings popup has closed.
                Assert.Null(Popup(phone));
                Assert.IsType<Lorlatra.Pages.MainPage>(CurrentPage(phone));
                Assert.Empty(phone.Errors);
            }

            // The sign-in is written to settings before the second start, so the app opens with
            // the signed-in buttons.
            SignInLocally("token");
            using (var phone = Phone.Start("Lorlatra"))
            {
                Assert.Equal(new[] { Text(TextType.MyDevices), Text(TextType.SignOut) }, Buttons(phone));
                Tap(phone, "button", Text(TextType.MyDevices));
                Assert.IsType<Lorlatra.Board.Views.BoardsPage>(CurrentPage(phone));
                Assert.Empty(phone.Errors);
            }
        }

        // Job 2
        [Fact]
        public async Task SignInKeepsTheUserSyncsHisBoardsAndReturnsAndSignOutPurgesThem()
        {
            // Locals declared with using var are disposed in reverse order, so the phone shuts
            // down before the cloud.
            using var cloud = CloudServer.Start();
            var token = await CreateAccount(cloud, "ann@example.com");
            // The board exists only on the cloud, so finding it in the phone's list after sign-in
            // shows that the boards were synced.
            await Post(cloud, "boards/add?userToken=" + token, new BoardInfoModel { Name = "Cloud", BoardId = Guid.NewGuid(), Type = BoardType.DK50018 });
            using var phone = Phone.Start("Lorlatra", new PhoneOptions { Cloud = cloud.Address });
            Tap(phone, "button", Text(TextType.SignIn));
            // Nth counts from 1: the first entry takes the email and the second the password.
            phone.Send($"type {Nth(phone, "entry", 1)} ann@example.com");
            phone.Send($"type {Nth(phone, "entry", 2)} Secret-123");
            Tap(phone, "button", Text(TextType.SignIn));
            // Sign-in goes over the network, so the test polls until the main page is back.
            WaitFor(phone, () => CurrentPage(phone) is Lorlatra.Pages.MainPage);

            Assert.Equal(new[] { Text(TextType.MyDevices), Text(TextType.SignOut) }, Buttons(phone));
            Assert.Equal("ann@example.com", new GadgetSettings().Email);
            var boards = Resolve<BoardInfoCollection>(phone);
            Assert.Equal("Cloud", boards.GetList().Single().Name);

            Tap(phone, "button", Text(TextType.SignOut));
            Assert.Equal(new[] { Text(TextType.UseAppWithoutAcc), Text(TextType.CreateAccount), Text(TextType.SignIn) }, Buttons(phone));
            Assert.False(new GadgetSettings().Authenticated);
            // The same collection instance was read before sign-out, so this shows sign-out
            // emptied it rather than replacing it.
            Assert.Empty(boards.GetList());
            Assert.Empty(phone.Errors);
        }

        // Job 3
        [Fact]
        public async Task ASavedBoardTappedInTheListOpensItsModule()
        {
            using var cloud = CloudServer.Start();
            using var phone = Phone.Start("Lorlatra", new PhoneOptions { Cloud = cloud.Address });
            // The board is saved before the list opens. MockBoard is the id the simulated host
            // reports, so its row becomes Online once the scan finds it.
            await Resolve<BoardInfoCollection>(phone).AddAsync(new BoardInfoModel { Name = "Mine", BoardId = MockBoard, Type = BoardType.DK50018 });
            Tap(phone, "button", Text(TextType.UseAppWithoutAcc));
            var list = (BoardsViewModel)CurrentPage(phone).BindingContext;
            WaitFor(phone, () => list.BoardGroups.Single().Items.Single().Online);

            // Its NFC tag opens it (the tag of a saved board), then a tap in the list.
            WaitFor(phone, () =>
            {
                // The tap is sent only while NFC is not started, so later polls never tap an
                // already started reader again.
                if (!list.NfcIsStarted) Tap(phone, "button", "NFC");
                return list.NfcIsStarted;
            });
            // The tag payload is handed to the app as given, and the app is expected to open the
            // saved board's page.
            phone.Send("nfc 000113001B25FA3B89E024");
            WaitFor(phone, () => CurrentPage(phone) is Lorlatra.DK50018.Views.DK50018Page);
            // The page title joins the board type and the saved name.
            Assert.Contains("DK50018 - Mine", phone.Screen);
            phone.Send("back");
            // The wait for the row to be Online runs again after leaving, before the list tap.
            WaitFor(phone, () => list.BoardGroups.Single().Items.Single().Online);

            Tap(phone, "tap", "Mine");
            Assert.IsType<Lorlatra.DK50018.Views.DK50018Page>(CurrentPage(phone));
            // The opened module holds the debug board class, which shows that the saved board was
            // bound to the simulated device.
            Assert.IsType<Lorlatra.DK50018.Mock.DebugDK50018Board>(Resolve<IDK50018State>(phone).Board);
            Assert.Equal("Mine", Resolve<IBoardState>(phone).BoardInfo.Name);
            Assert.Empty(phone.Errors);
        }

        // Job 4
        [Fact]
        public async Task SettingsPopupSetsTheLanguageRemovesTheAccountAndShowsTheVersion()
        {
            using var cloud = CloudServer.Start();
            SignInLocally(await CreateAccount(cloud, "ann@example.com"));
            using var phone = Phone.Start("Lorlatra", new PhoneOptions { Cloud = cloud.Address });
            Tap(phone, "tap", "(menu.png)");
            // The version line is the localized label followed directly by the app version.
            Assert.Contains(Text(TextType.VersionNumberIs) + Xamarin.Essentials.VersionTracking.CurrentVersion, phone.Screen);

            // Picking a language closes the popup at once.
            Tap(phone, "tap", "Dutch");
            Assert.Null(Popup(phone));
            Assert.Equal(LanguageType.NL, LanguageProvider.Current);
            // The choice is stored as an int under "Settings.Language". The -1 default makes a
            // missing key fail the check.
            Assert.Equal((int)LanguageType.NL, Xamarin.Essentials.Preferences.Get("Settings.Language", -1));
            Assert.Equal(new[] { Text(TextType.MyDevices), Text(TextType.SignOut) }, Buttons(phone));
            // The main buttons now show Dutch text that differs from the English one.
            Assert.NotEqual(LanguageProvider.Get(LanguageType.EN, TextType.MyDevices), Text(TextType.MyDevices));

            Tap(phone, "tap", "(menu.png)");
            Tap(phone, "button", Text(TextType.RemoveAccount));
            // The removal first asks for confirmation; the first "ok" confirms and the second
            // closes the result message.
            Assert.Contains(Text(TextType.AccountRemove) + "?", phone.Screen);
            phone.Send("ok");
            WaitFor(phone, () => phone.Screen.Contains(Text(TextType.AccountRemoved)));
            phone.Send("ok");
            Assert.Null(Popup(phone));
            Assert.False(new GadgetSettings().Authenticated);
            Assert.Equal(new[] { Text(TextType.UseAppWithoutAcc), Text(TextType.CreateAccount), Text(TextType.SignIn) }, Buttons(phone));
            // Post already fails the test on an HTTP error, so a success status whose Result is
            // false shows that the server no longer knows the removed account.
            Assert.False((bool)JObject.Parse(await (await Post(cloud, "signin", new { Email = "ann@example.com", Password = "Secret-123" })).Content.ReadAsStringAsync())["Result"]);
            Assert.Empty(phone.Errors);
        }

        // Job 5
        [Fact]
        public async Task MainSwitchBoardListsTheOnlineBoardsAndSwitchesThePickedBoardsOutputs()
        {
            using var cloud = CloudServer.Start();
            using var phone = Phone.Start("Lorlatra", new PhoneOptions { Cloud = cloud.Address });
            var saved = Resolve<BoardInfoCollection>(phone);
            await saved.AddAsync(new BoardInfoModel { Name = "Mine", BoardId = MockBoard, Type = BoardType.DK50018 });
            // The second board has a random id that the scan never reports, so it should not
            // appear in the switch board.
            await saved.AddAsync(new BoardInfoModel { Name = "Away", BoardId = Guid.NewGuid(), Type = BoardType.DK50018 });
            Tap(phone, "button", Text(TextType.UseAppWithoutAcc));
            // The board list's switch board button (GetSwitchBoardCommand) is laid out hidden.
            OnMainThread(phone, () => ((BoardsViewModel)CurrentPage(phone).BindingContext).GetSwitchBoardCommand.Execute(null));
            Assert.IsType<Lorlatra.Views.MainSwitchBoardPage>(CurrentPage(phone));
            WaitFor(phone, () => phone.Items.Any(i => i.Kind == "row" && i.Text.Contains("Mine")));
            // Only online boards are listed, so the board that never comes online must be missing.
            Assert.DoesNotContain(phone.Items, i => i.Text.Contains("Away"));

            // The simulated boards come and go every 2 s, and their row with them: the scan is stopped
            // while the row shows, then the row is tapped until it is picked.
            OnMainThread(phone, () => Resolve<Lorlatra.Layout.Core.IBoardHost>(phone).StopScan());
            var switchBoard = (Lorlatra.ViewModels.MainSwitchBoard)CurrentPage(phone).BindingContext;
            // Up to 5 taps, each followed by at most 20 waits of 250 ms (5 s), and both loops end
            // as soon as the title shows the picked board.
            for (var i = 0; i < 5 && switchBoard.Title != "Mine"; i++)
            {
                WaitFor(phone, () => phone.Items.Any(r => r.Kind == "row" && r.Text.Contains("Mine")));
                Tap(phone, "row", "Mine");
                for (var j = 0; j < 20 && switchBoard.Title != "Mine"; j++)
                    phone.Send("wait 250");
            }
            // The addresses are read only after the board is picked and no longer busy.
            WaitFor(phone, () => switchBoard.Title == "Mine" && !switchBoard.IsBusy);
            var board = Resolve<IDK50018State>(phone).Board;
            var first = (await board.GetBoardAddress()).Value;
            // The switch board shows 16 consecutive addresses from the board's first one; with a
            // first address of 1 the names are "1" to "16".
            Assert.Equal(Enumerable.Range(first, 16).Select(a => a.ToString()), switchBoard.Addresses.Select(a => a.Name));

            // TapButton matches the label exactly, so "1" doesn't hit "10".
            TapButton(phone, first.ToString());
            Assert.Equal(AddressCommandType.Green, (await board.GetSwitchAddresses())[0]);
            Assert.True(switchBoard.Addresses[0].IsSelected);
            // After tapping first+3 and then first again, index 3 is Green and index 0 has flipped
            // to Red; the Where keeps indices 0 and 3 and gives [Red, Green].
            TapButton(phone, (first + 3).ToString());
            TapButton(phone, first.ToString());
            Assert.Equal(new[] { AddressCommandType.Red, AddressCommandType.Green }, (await board.GetSwitchAddresses()).Where((c, i) => i == 0 || i == 3));
            Assert.Empty(phone.Errors);
        }

        // Job 6
        [Fact]
        public async Task StartRunsTheSyncAndTheTextOverridesAndSleepStopsTheDispatcher()
        {
            // A fresh cloud data folder whose cloud.json seeds one English override for the
            // version label.
            var data = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "LorlatraCloud-" + Guid.NewGuid().ToString("N"))).FullName;
            File.WriteAllText(Path.Combine(data, "cloud.json"), JsonConvert.SerializeObject(new
            {
                LanguageModifications = new[] { new { Id = Guid.NewGuid(), LanguageType = (int)LanguageType.EN, TextType = (int)TextType.VersionNumberIs, Value = "Release-" } }
            }));
            var log = new StringWriter();
            // The cloud writes one line per request to log, and the test watches it for the
            // overrides download.
            using var cloud = CloudServer.Start(data, log);
            var token = await CreateAccount(cloud, "ann@example.com");
            await Post(cloud, "boards/add?userToken=" + token, new BoardInfoModel { Name = "Cloud", BoardId = Guid.NewGuid(), Type = BoardType.DK50018 });
            SignInLocally(token);

            using var phone = Phone.Start("Lorlatra", new PhoneOptions { Cloud = cloud.Address });
            // Start is expected to sync the boards and fetch the text overrides, so the test polls
            // for both.
            WaitFor(phone, () => Resolve<BoardInfoCollection>(phone).GetList().Count == 1 && log.ToString().Contains("GET /languages/modifications -> 200"));
            Assert.Equal("Cloud", Resolve<BoardInfoCollection>(phone).GetList().Single().Name);
            Tap(phone, "tap", "(menu.png)");
            // The override replaces the version label's text.
            Assert.Contains("Release-" + Xamarin.Essentials.VersionTracking.CurrentVersion, phone.Screen);
            phone.Send("back");
            var dispatcher = Resolve<IAppDispatcher>(phone);
            // Timer reaches a named timer inside a named dispatcher, and both must run after
            // start.
            Assert.True(Timer(dispatcher, "CloudDispatcher", "KeepConnection").Enabled);
            Assert.True(Timer(dispatcher, "CollectionsDispatcher", "KeepClean").Enabled);

            Tap(phone, "button", Text(TextType.MyDevices));
            // The list starts its scan once it has synchronized the firmware list with the cloud.
            WaitFor(phone, () => Resolve<IBoardHost>(phone).IsScanning);
            // Sleep must stop the scan and both timers; resume must restart the timers.
            phone.Send("sleep");
            Assert.False(Resolve<IBoardHost>(phone).IsScanning);
            Assert.False(Timer(dispatcher, "CloudDispatcher", "KeepConnection").Enabled);
            Assert.False(Timer(dispatcher, "CollectionsDispatcher", "KeepClean").Enabled);
            phone.Send("resume");
            Assert.True(Timer(dispatcher, "CloudDispatcher", "KeepConnection").Enabled);
            Assert.True(Timer(dispatcher, "CollectionsDispatcher", "KeepClean").Enabled);
            Assert.Empty(phone.Errors);
        }

        /// <summary>
        /// The header's close (X): on a board's page, its help, its configuration and a page of it it
        /// leaves the board for the main page, disconnected; on a list of the configuration it goes
        /// back a page; on the sign-up's name and email steps it leaves the sign-up.
        /// </summary>
        [Fact]
        public async Task HeaderCloseLeavesTheBoardOrGoesBackAPage()
        {
            using var cloud = CloudServer.Start();
            using var phone = Phone.Start("Lorlatra", new PhoneOptions { Cloud = cloud.Address });
            await Resolve<BoardInfoCollection>(phone).AddAsync(new BoardInfoModel { Name = "Mine", BoardId = MockBoard, Type = BoardType.DK50018 });
            // Four paths: the board page itself, its help, its configuration and a page three
            // steps into the configuration. Each pass reopens the board from the list.
            foreach (var steps in new[] { new string[0], new[] { "Help" }, new[] { "Start configuration" }, new[] { "Start configuration", "Load presets", "Board address" } })
            {
                OpenFromList(phone, "Mine");
                phone.Send("wait 600"); // past the selection's connection retry
                foreach (var step in steps)
                    TapButton(phone, step);
                CloseHeader(phone);
                WaitFor(phone, () => CurrentPage(phone) is Lorlatra.Pages.MainPage);
                // Closing must also disconnect the selected board.
                Assert.False(Resolve<IBoardState>(phone).SelectedBoard.IsConnected);
            }

            OpenFromList(phone, "Mine");
            TapButton(phone, "Start configuration");
            TapButton(phone, "Load presets");
            CloseHeader(phone);
            // On a configuration list the close goes back one page instead of leaving the board.
            WaitFor(phone, () => CurrentPage(phone) is Lorlatra.DK50018.Views.ConfigureBoardPage);
            // These backs return to the main page, whose Create account button the next step taps.
            phone.Send("back");
            phone.Send("back");
            phone.Send("back");

            // The close on the first sign-up step (name) leaves the sign-up.
            Tap(phone, "button", Text(TextType.CreateAccount));
            CloseHeader(phone);
            WaitFor(phone, () => CurrentPage(phone) is Lorlatra.Pages.MainPage);
            Tap(phone, "button", Text(TextType.CreateAccount));
            phone.Send($"type {Nth(phone, "entry", 1)} Ann");
            phone.Send($"type {Nth(phone, "entry", 2)} Smith");
            Tap(phone, "button", Text(TextType.Next));
            // After Next the email step is shown, and its close must leave the sign-up too.
            CloseHeader(phone);
            WaitFor(phone, () => CurrentPage(phone) is Lorlatra.Pages.MainPage);
            Assert.Empty(phone.Errors);
        }

        /// <summary>
        /// The account's ends in the main app: a new account signs in (AppEventType.SignIn from the
        /// last sign-up step) and lands on the main page; removing it asks first and a cancel keeps
        /// it; a removal the cloud can't answer still signs out.
        /// </summary>
        [Fact]
        public void SignUpSignsInAndRemovalIsConfirmedAndSignsOutWithoutTheCloud()
        {
            using var cloud = CloudServer.Start();
            using var phone = Phone.Start("Lorlatra", new PhoneOptions { Cloud = cloud.Address });
            Tap(phone, "button", Text(TextType.CreateAccount));
            phone.Send($"type {Nth(phone, "entry", 1)} Ann");
            phone.Send($"type {Nth(phone, "entry", 2)} Smith");
            Tap(phone, "button", Text(TextType.Next));
            phone.Send($"type {Nth(phone, "entry", 1)} new@example.com");
            phone.Send($"type {Nth(phone, "entry", 2)} new@example.com");
            // Disabled buttons carry "(disabled)" in their text, so the test waits until both
            // emails are accepted and Next enables.
            WaitFor(phone, () => !Item(phone, "button", Text(TextType.Next)).Text.Contains("(disabled)"));
            Tap(phone, "button", Text(TextType.Next));
            phone.Send($"type {Nth(phone, "entry", 1)} Secret12");
            phone.Send($"type {Nth(phone, "entry", 2)} Secret12");
            // ToList takes a snapshot of the checkboxes before toggling, so each one is toggled
            // exactly once.
            foreach (var check in phone.Items.Where(i => i.Kind == "checkbox").ToList())
                phone.Send("toggle " + check.Number);
            // The last button on the final step is tapped by its label, which is the text before "
            // {".
            Tap(phone, "button", phone.Items.Last(i => i.Kind == "button").Text.Split("  {")[0]);
            WaitFor(phone, () => phone.DialogOpen);
            phone.Send("ok");
            WaitFor(phone, () => CurrentPage(phone) is Lorlatra.Pages.MainPage);
            Assert.Equal(new[] { Text(TextType.MyDevices), Text(TextType.SignOut) }, Buttons(phone));
            Assert.Equal("new@example.com", new GadgetSettings().Email);

            Tap(phone, "tap", "(menu.png)");
            Tap(phone, "button", Text(TextType.RemoveAccount));
            // Cancel must keep the account signed in and leave the popup open.
            phone.Send("cancel");
            Assert.True(new GadgetSettings().Authenticated);
            Assert.NotNull(Popup(phone));

            // With the cloud stopped, the removal can't be answered but must still sign out after
            // the confirmation and the message.
            cloud.Stop();
            Tap(phone, "button", Text(TextType.RemoveAccount));
            phone.Send("ok");
            WaitFor(phone, () => phone.DialogOpen);
            phone.Send("ok");
            WaitFor(phone, () => Popup(phone) == null);
            Assert.False(new GadgetSettings().Authenticated);
            Assert.Empty(phone.Errors);
        }

        /// <summary>
        /// Gives the top modal page, or null when no popup is open.
        /// </summary>
        static Page Popup(Phone phone) => phone.App.MainPage.Navigation.ModalStack.LastOrDefault();

        /// <summary>
        /// Button labels without their "  {" suffix, leaving out image items whose text starts with
        /// "(".
        /// </summary>
        static string[] Buttons(Phone phone) =>
            phone.Items.Where(i => i.Kind == "button").Select(i => i.Text.Split("  {")[0]).Where(t => !t.StartsWith("(")).ToArray();

        /// <summary>
        /// Matches by containment on the label and throws when nothing matches, so a missing item
        /// fails the test.
        /// </summary>
        static ScreenItem Item(Phone phone, string kind, string text) => phone.Items.First(i => i.Kind == kind && i.Text.Split("  {")[0].Contains(text));

        /// <summary>
        /// Sends the tap by the item's number and returns the phone's reply.
        /// </summary>
        static string Tap(Phone phone, string kind, string text) => phone.Send("tap " + Item(phone, kind, text).Number);

        /// <summary>
        /// Uses exact equality where Item uses containment; with containment, "1" would also match
        /// "11" or "16".
        /// </summary>
        static string TapButton(Phone phone, string text) =>
            phone.Send("tap " + phone.Items.First(i => i.Kind == "button" && i.Text.Split("  {")[0] == text).Number);

        /// <summary>
        /// n counts from 1; ElementAt throws when the screen has fewer items of that kind.
        /// </summary>
        static int Nth(Phone phone, string kind, int n) => phone.Items.Where(i => i.Kind == kind).ElementAt(n - 1).Number;

        /// <summary>
        /// BeginInvokeOnMainThread only queues the action and returns, so the 100 ms wait gives it
        /// time to run before the next check.
        /// </summary>
        static void OnMainThread(Phone phone, Action action)
        {
            Device.BeginInvokeOnMainThread(action);
            phone.Send("wait 100");
        }

        /// <summary>
        /// Writes a signed-in user to settings with the given token, so the next app start is
        /// signed in.
        /// </summary>
        static void SignInLocally(string token) =>
            new GadgetSettings().SignIn(new UserInfoModel { AccessToken = token, UserName = "Ann", UserEmail = "ann@example.com" });

        /// <summary>Creates an account (password Secret-123) and gives its token.</summary>
        static async Task<string> CreateAccount(CloudServerInstance cloud, string email)
        {
            // The answer body is a JSON Guid, which is returned as its string form for use in the
            // userToken query.
            var answer = await Post(cloud, "signup/create/", new { FirstName = "Ann", LastName = "Smith", Email = email, Password = "Secret-123" });
            return JsonConvert.DeserializeObject<Guid>(await answer.Content.ReadAsStringAsync()).ToString();
        }

        /// <summary>
        /// EnsureSuccessStatusCode throws on a non-success status, so an HTTP error fails the test
        /// here. Otherwise the response is returned so callers can read its body.
        /// </summary>
        static async Task<HttpResponseMessage> Post(CloudServerInstance cloud, string path, object body) =>
            (await Http.PostAsync(cloud.Address + path, Json(body))).EnsureSuccessStatusCode();
    }
}
