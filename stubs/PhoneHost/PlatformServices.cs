// Xamarin.Forms' platform part, as Forms.Init on Android sets it up: Device.PlatformServices (main
// thread, timers, named sizes, hashes, streams, storage, quit), Device.Info and the idiom, the
// system resources (Device.Styles), Application.Properties' store, the expression search and the
// registrar's scan. No renderers: the phone stand-in shows pages as text (Screen.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneHost
{
    static class FormsPlatform
    {
        static bool initialized;
        static TextWriter log;

        /// <summary>What Forms.Init does on a platform, once per process; the services follow <paramref name="loop"/>.</summary>
        public static void Init(MainLoop loop, string dataFolder, Action quit, TextWriter logTo, string platform)
        {
            log = logTo;
            Services.RuntimePlatform = platform;
            Services.Loop = loop; Services.DataFolder = dataFolder; Services.Quit = quit;
            PropertiesStore.FilePath = Path.Combine(dataFolder, "properties.xml");
            Ticker.SetDefault(loop.Ticker);
            if (initialized) return;
            initialized = true;
            Log.Listeners.Add(new DelegateLogListener((category, message) => log?.WriteLine($"[{category}] {message}")));
            Device.PlatformServices = Services;
            Device.Info = new PhoneDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            Device.SetFlowDirection(FlowDirection.LeftToRight);
            ExpressionSearch.Default = new PhoneExpressionSearch();
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            DependencyService.Register<IDeserializer, PropertiesStore>();
            Registrar.RegisterAll(Array.Empty<Type>());
        }

        static readonly PhonePlatformServices Services = new PhonePlatformServices();
    }

    sealed class PhonePlatformServices : IPlatformServices
    {
        static readonly HttpClient Http = new HttpClient();
        public MainLoop Loop;
        public string DataFolder;
        public Action Quit;

        public bool IsInvokeRequired => !Loop.IsMainThread;
        public string RuntimePlatform { get; set; } = Device.Android;
        /// <summary>
        /// Always Light here, whereas Android's platform services follow the device's night-mode
        /// setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => Loop.Post(action);
        public void StartTimer(TimeSpan interval, Func<bool> callback) => Loop.StartTimer(interval, callback);
        public Ticker CreateTicker() => Loop.Ticker;
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => GetMD5Hash(input);
        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
        }

        // Android's sizes in device-independent units.
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Header: return 96;
                case NamedSize.Title: return 24;
                case NamedSize.Subtitle: return 16;
                default: return typeof(Button).IsAssignableFrom(targetElementType) || typeof(Entry).IsAssignableFrom(targetElementType) ? 16 : 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;
        /// <summary>
        /// The cancellation token is not passed on, so cancelling does not stop the download,
        /// unlike Xamarin.Forms on Android.
        /// </summary>
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => Http.GetStreamAsync(uri);
        public IIsolatedStorageFile GetUserStoreForApplication() => new FolderStorage(Path.Combine(DataFolder, "storage"));
        /// <summary>
        /// Only writes the address to the console, where Android starts an activity to open it.
        /// </summary>
        public void OpenUriAction(Uri uri) => Console.WriteLine($"Launcher: {uri.OriginalString}");
        public void QuitApplication() => Quit?.Invoke();

        // No native views: a text's size from its length, anything else a 40-unit square.
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            var text = (view as Label)?.Text ?? (view as Button)?.Text ?? (view as Entry)?.Text;
            // A text is estimated at 8 units per character and 20 units high, capped at the width
            // constraint; for example, "Hello" with a width of 300 gives 40 x 20, unlike Android,
            // which measures the native view.
            var size = text == null ? new Size(40, 40) : new Size(Math.Min(widthConstraint, text.Length * 8), 20);
            return new SizeRequest(size);
        }
    }

    /// <summary>A phone screen of 1080 x 2280 pixels at density 2.75 (like Xamarin.Essentials' DeviceDisplay stand-in).</summary>
    sealed class PhoneDeviceInfo : Xamarin.Forms.Internals.DeviceInfo
    {
        /// <summary>
        /// A fixed screen of about 392.7 x 829.1 units, whereas Android reads the size and density
        /// from the device's display.
        /// </summary>
        public const double Width = 1080 / 2.75, Height = 2280 / 2.75;
        public override Size PixelScreenSize => new Size(1080, 2280);
        public override Size ScaledScreenSize => new Size(Width, Height);
        public override double ScalingFactor => 2.75;
    }

    /// <summary>The styles Device.Styles names, as Android's resources provider gives them.</summary>
    sealed class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            // Fixed font sizes here, whereas Android's provider takes them from the theme's text
            // appearances.
            Style LabelStyle(double size) => new Style(typeof(Label)) { Setters = { new Setter { Property = Label.FontSizeProperty, Value = size } } };
            return new ResourceDictionary
            {
                [Device.Styles.TitleStyleKey] = LabelStyle(24),
                [Device.Styles.SubtitleStyleKey] = LabelStyle(16),
                [Device.Styles.BodyStyleKey] = LabelStyle(14),
                [Device.Styles.CaptionStyleKey] = LabelStyle(12),
                [Device.Styles.ListItemTextStyleKey] = LabelStyle(16),
                [Device.Styles.ListItemDetailTextStyleKey] = LabelStyle(14),
            };
        }
    }

    /// <summary>Application.Properties, kept in a file beside the preferences (Android keeps them in app storage).</summary>
    sealed class PropertiesStore : IDeserializer
    {
        public static string FilePath;

        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            IDictionary<string, object> result = new Dictionary<string, object>();
            try
            {
                if (File.Exists(FilePath))
                    using (var stream = File.OpenRead(FilePath))
                        result = (IDictionary<string, object>)new DataContractSerializer(typeof(Dictionary<string, object>)).ReadObject(stream);
            }
            catch (Exception e) { Console.WriteLine($"! Application.Properties could not be read: {e.Message}"); }
            return Task.FromResult(result);
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            using (var stream = File.Create(FilePath))
                new DataContractSerializer(typeof(Dictionary<string, object>)).WriteObject(stream, new Dictionary<string, object>(properties));
            return Task.CompletedTask;
        }
    }

    /// <summary>Finds the objects of a type that an expression refers to (what the platforms' ExpressionSearch does).</summary>
    sealed class PhoneExpressionSearch : ExpressionVisitor, IExpressionSearch
    {
        readonly List<object> found = new List<object>();
        Type wanted;

        public List<T> FindObjects<T>(Expression expression) where T : class
        {
            lock (found)
            {
                found.Clear(); wanted = typeof(T);
                Visit(expression);
                return found.OfType<T>().ToList();
            }
        }

        protected override Expression VisitMember(MemberExpression node)
        {
            if (node.Expression is ConstantExpression constant && node.Member is FieldInfo field)
            {
                var value = field.GetValue(constant.Value);
                if (wanted.IsInstanceOfType(value)) found.Add(value);
            }
            return base.VisitMember(node);
        }

        protected override Expression VisitConstant(ConstantExpression node)
        {
            if (wanted.IsInstanceOfType(node.Value)) found.Add(node.Value);
            return base.VisitConstant(node);
        }
    }

    /// <summary>The App's private storage (images cached by Xamarin.Forms), a folder on this machine.</summary>
    sealed class FolderStorage : IIsolatedStorageFile
    {
        readonly string root;
        public FolderStorage(string root) { this.root = root; Directory.CreateDirectory(root); }
        string Full(string path) => Path.Combine(root, path.TrimStart('/', '\\'));
        public Task CreateDirectoryAsync(string path) { Directory.CreateDirectory(Full(path)); return Task.CompletedTask; }
        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));
        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult((DateTimeOffset)File.GetLastWriteTimeUtc(Full(path)));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => Task.FromResult<Stream>(File.Open(Full(path), mode, access));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(File.Open(Full(path), mode, access, share));
    }
}
