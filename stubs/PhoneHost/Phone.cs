// The phone stand-in, usable in-process (tests) and from the command line (Program.cs): does the
// phone's part (Xamarin.Forms' platform services on its own main thread, Xamarin.Essentials'
// stand-in, dialogs, page appearing/disappearing, the hardware back button), creates the chosen
// App, starts it, and takes touches as text commands, answering with the screen as text.
//   using var phone = Phone.Start("Design");
//   phone.Send("tap 3");          // returns (and keeps in phone.Screen) the screen after the touch
// One phone at a time per process: Xamarin.Forms keeps its application and platform in statics.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Plugin.BluetoothLE;
using ReactiveUI;
using Xamarin.Forms;

namespace PhoneHost
{
    public sealed class PhoneOptions
    {
        /// <summary>Folder of the phone's preferences and app data; default LORLATRA_PREFERENCES or ~/.lorlatra-phone/preferences.</summary>
        public string DataFolder { get; set; }
        /// <summary>Address of the cloud service, stored as the preference "HostApi" before the App starts; default LORLATRA_CLOUD.</summary>
        public string Cloud { get; set; }
        /// <summary>The App counts as settled after this long without work on the main thread.</summary>
        public int QuietMs { get; set; } = 150;
        /// <summary>Longest wait for the App to settle after a command.</summary>
        public int SettleMs { get; set; } = 5000;
        /// <summary>Where Xamarin.Forms' log (binding errors, warnings; logcat on a phone) goes; null = nowhere.</summary>
        public TextWriter Log { get; set; }
        /// <summary>A physical phone (Xamarin.Essentials' DeviceType.Physical) whose radio finds the simulated boards; false = an emulator.</summary>
        public bool Physical { get; set; }
        /// <summary>The phone's platform: Android, iOS or UWP (DeviceInfo.Platform, Device.RuntimePlatform).</summary>
        public string Platform { get; set; } = "Android";
    }

    public sealed class Phone : IDisposable
    {
        public static readonly string HelpText = string.Join("\n",
            "tap N | type N TEXT | pick N INDEX | toggle N | slide N VALUE | back | wait MS | screen | sleep | resume | nfc HEX | quit",
            "a shown dialog takes the next line: ok | cancel | TEXT (prompt) | ok TEXT | answer N (choice); # starts a comment");

        readonly MainLoop loop = new MainLoop();
        readonly PhoneOptions options;
        readonly List<string> messages = new List<string>();
        readonly List<Exception> errors = new List<Exception>();
        Dialogs dialogs;
        List<Page> shown = new List<Page>();
        readonly HashSet<NavigationPage> watched = new HashSet<NavigationPage>();
        List<ScreenItem> items = new List<ScreenItem>();

        Phone(PhoneOptions options) { this.options = options ?? new PhoneOptions(); }

        public Application App { get; private set; }
        /// <summary>The radio of a physical phone, with its simulated boards; null on an emulator.</summary>
        public BoardRadio Radio { get; private set; }
        /// <summary>The screen as text after the last command (title, numbered items, an open dialog).</summary>
        public string Screen { get; private set; } = "";
        /// <summary>The numbered items of <see cref="Screen"/>.</summary>
        public IReadOnlyList<ScreenItem> Items => items;
        /// <summary>Unhandled exceptions on the main thread (a real phone would have closed the App).</summary>
        public IReadOnlyList<Exception> Errors { get { lock (errors) return errors.ToList(); } }
        public bool HasQuit { get; private set; }
        public bool DialogOpen => loop.Invoke(() => dialogs.IsOpen);
        /// <summary>Where "nfc HEX" hands the tag's payload: the Plugin.NFC stand-in's reader (Nfc.cs); false = not listening.</summary>
        public Func<byte[], bool> NfcReader { get; set; } = Nfc.DefaultReader;

        /// <summary>Starts the App named in <see cref="Apps"/> (Layout, Design, ...).</summary>
        public static Phone Start(string appName, PhoneOptions options = null)
        {
            var type = Apps.Find(appName) ?? throw new ArgumentException($"unknown App '{appName}'; known: {string.Join(", ", Apps.Names)}");
            return Start(() => Apps.Create(appName), options, type.Assembly);
        }

        /// <summary>Starts an App made by <paramref name="createApp"/> (called on the phone's main thread).</summary>
        public static Phone Start(Func<Application> createApp, PhoneOptions options = null, Assembly appAssembly = null)
        {
            var phone = new Phone(options);
            phone.Boot(createApp, appAssembly);
            return phone;
        }

        void Boot(Func<Application> createApp, Assembly appAssembly)
        {
            var folder = options.DataFolder ?? Environment.GetEnvironmentVariable("LORLATRA_PREFERENCES");
            if (string.IsNullOrEmpty(folder))
                folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".lorlatra-phone", "preferences");
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("LORLATRA_PREFERENCES", folder);   // Xamarin.Essentials' stand-in keeps Preferences there
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("XDG_DATA_HOME")))   // the App's LocalApplicationData (LiteDB, firmware files)
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateDirectory(Path.Combine(folder, "appdata")).FullName);
            var version = appAssembly?.GetName().Version;
            if (version != null && Environment.GetEnvironmentVariable("LORLATRA_APP_VERSION") == null)
                Environment.SetEnvironmentVariable("LORLATRA_APP_VERSION", $"{version.Major}.{version.Minor}.{Math.Max(0, version.Build)}");
            var cloud = options.Cloud ?? Environment.GetEnvironmentVariable("LORLATRA_CLOUD");
            if (!string.IsNullOrEmpty(cloud)) Xamarin.Essentials.Preferences.Set("HostApi", cloud);
            Environment.SetEnvironmentVariable("LORLATRA_DEVICE_TYPE", options.Physical ? "Physical" : "Virtual");   // read by Xamarin.Essentials' stand-in
            Environment.SetEnvironmentVariable("LORLATRA_PLATFORM", options.Platform);
            // The phone's own Bluetooth radio: on a physical phone it finds the simulated boards, on an emulator it is off.
            Radio = options.Physical ? new BoardRadio() : null;
            CrossBleAdapter.Current = (IAdapter)Radio ?? new PhoneAdapter();

            loop.Crashed += e => { lock (errors) errors.Add(e); Note("! unhandled exception on the main thread: " + Describe(e)); };
            loop.Start();
            loop.Invoke(() =>
            {
                FormsPlatform.Init(loop, folder, () => HasQuit = true, options.Log, options.Platform);
                RxApp.MainThreadScheduler = new SynchronizationContextScheduler(loop.Context);
                dialogs = new Dialogs();
                try
                {
                    App = createApp();
                    Application.SetCurrentApplication(App);
                    loop.AfterWork = ShowPages;
                    ShowPages();
                    Call(App, "SendStart");
                }
                catch (Exception e) { lock (errors) errors.Add(e); Note("! the App did not start: " + Describe(e)); }
                return 0;
            });
            Settle(Math.Max(options.SettleMs, 10000));
            Screen = Take() + Render();
        }

        /// <summary>Runs one input line and returns what the phone shows after it (messages, then the screen).</summary>
        public string Send(string command)
        {
            command = (command ?? "").Trim();
            if (HasQuit) return "(the App has quit)\n";
            if (command.StartsWith("#")) return "";
            var parts = command.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            var verb = parts.Length > 0 ? parts[0].ToLowerInvariant() : "screen";
            if (verb == "quit" || verb == "exit") { Quit(); return Take() + "(quit)\n"; }
            if (verb == "wait") { loop.Wait(parts.Length > 1 && int.TryParse(parts[1], out var ms) ? ms : 1000); Settle(options.SettleMs); }
            else if (verb == "help") Note(HelpText);
            else
            {
                var message = loop.Invoke(() => Execute(command, verb, parts));
                if (message != null) Note(message);
                Settle(options.SettleMs);
            }
            Screen = Render();
            return Take() + Screen;
        }

        /// <summary>Puts the App to sleep (as on leaving it) and stops the phone.</summary>
        public void Quit()
        {
            if (loop == null || HasQuit && dialogs == null) return;
            loop.Invoke(() =>
            {
                try { if (App != null) Call(App, "SendSleep"); }
                catch (Exception e) { lock (errors) errors.Add(e); Note("! unhandled exception on the main thread: " + Describe(e)); }
                return 0;
            });
            Settle(options.SettleMs);
            loop.Invoke(() => { dialogs?.Dispose(); dialogs = null; return 0; });
            loop.Stop();
            Plugin.NFC.CrossNFC.Current.StopListening();   // the App's reading ends with it
            HasQuit = true;
        }

        public void Dispose() => Quit();

        string Execute(string line, string verb, string[] parts)
        {
            if (dialogs.IsOpen && verb != "screen" && verb != "sleep" && verb != "resume") return dialogs.Answer(line);
            ScreenItem Item()
            {
                if (parts.Length < 2 || !int.TryParse(parts[1], out var n) || n < 1 || n > items.Count)
                    throw new ArgumentException($"{verb} needs an item number 1..{items.Count}");
                return items[n - 1];
            }
            try
            {
                switch (verb)
                {
                    case "screen": return null;
                    case "tap": return Touch.Tap(Item());
                    case "type": return Touch.Type(Item(), parts.Length > 2 ? parts[2] : "");
                    case "pick": return Touch.Pick(Item(), parts.Length > 2 ? parts[2] : "");
                    case "toggle": return Touch.Toggle(Item());
                    case "slide": return Touch.Slide(Item(), parts.Length > 2 ? parts[2] : "");
                    case "back": return Back();
                    case "sleep": Call(App, "SendSleep"); return "(the App sleeps)";
                    case "resume": Call(App, "SendResume"); return "(the App resumes)";
                    case "nfc": return Nfc.Hand(NfcReader, parts.Length > 1 ? string.Concat(parts.Skip(1)) : "");
                    default: return $"unknown command '{verb}'\n{HelpText}";
                }
            }
            catch (ArgumentException e) { return e.Message; }
            catch (Exception e) { lock (errors) errors.Add(e); return "! unhandled exception on the main thread: " + Describe(e); }
        }

        /// <summary>The hardware back button, as Android's Forms activity and platform handle it.</summary>
        string Back()
        {
            var main = App?.MainPage;
            if (main == null) return "back: no page";
            var modal = main.Navigation.ModalStack.LastOrDefault();
            if (modal != null)
            {
                if (!modal.SendBackButtonPressed()) _ = main.Navigation.PopModalAsync();
                return null;
            }
            return main.SendBackButtonPressed() ? null : "back: at the first page (the phone would leave the App)";
        }

        /// <summary>After every piece of main-thread work: the shown pages get platform-enabled, laid out
        /// on the screen and told Appearing/Disappearing, as renderers do on a phone.</summary>
        void ShowPages()
        {
            var chain = global::PhoneHost.Screen.ShownChain(App);
            // A renderer shows a pushed or popped page while the push or pop runs, before the code
            // that awaited it goes on.
            foreach (var navigation in chain.OfType<NavigationPage>().Where(watched.Add))
            {
                ((INavigationPageController)navigation).PushRequested += (s, e) => ShowPages();
                ((INavigationPageController)navigation).PopRequested += (s, e) => ShowPages();
                ((INavigationPageController)navigation).PopToRootRequested += (s, e) => ShowPages();
            }
            foreach (var page in chain.Concat(App?.MainPage?.Navigation.NavigationStack ?? new Page[0]))
                if (!((IVisualElementController)page).IsPlatformEnabled) ((IVisualElementController)page).IsPlatformEnabled = true;
            if (chain.SequenceEqual(shown)) return;
            var gone = shown.Where(p => !chain.Contains(p)).Reverse().ToList();
            shown = chain;
            foreach (var page in gone) page.SendDisappearing();
            foreach (var page in chain)
            {
                page.Layout(new Rectangle(0, 0, PhoneDeviceInfo.Width, PhoneDeviceInfo.Height));
                page.SendAppearing();
            }
        }

        void Settle(int maxMs) => loop.WaitUntilQuiet(options.QuietMs, maxMs);

        string Render() => loop.Invoke(() =>
        {
            try
            {
                var text = global::PhoneHost.Screen.Render(App, dialogs?.Lines() ?? new string[0], out var list);
                items = list;
                return text;
            }
            catch (Exception e)
            {
                lock (errors) errors.Add(e);
                items = new List<ScreenItem>();
                return "! the screen could not be drawn: " + Describe(e) + "\n";
            }
        });

        void Note(string message) { lock (messages) messages.Add(message); }

        string Take()
        {
            lock (messages)
            {
                var text = string.Concat(messages.Select(m => m + "\n"));
                messages.Clear();
                return text;
            }
        }

        static string Describe(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            var lines = e.ToString().Split('\n');
            return string.Join("\n", lines.Take(12)) + (lines.Length > 12 ? "\n   ..." : "");
        }

        static void Call(object target, string method)
        {
            try { typeof(Application).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, Type.EmptyTypes, null).Invoke(target, null); }
            catch (TargetInvocationException e) when (e.InnerException != null) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }
    }
}
