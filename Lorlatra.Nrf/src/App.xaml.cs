/*
 * Sets up the Prism application. RegisterTypes fills the container with dialogs, logging,
 * settings, local and cloud storage, app events, a dispatcher, a board host and a DFU service,
 * then adds the board and navigation registrations. OnInitialized loads the XAML, applies the
 * theme and makes the main view the navigation root. The start, sleep and resume callbacks each
 * call the base handler first, then pass their event type to OnEvent.
 */
using Acr.UserDialogs;
using Lorlatra.Layout.Core;
using Lorlatra.Layout.Core.Cloud;
using Lorlatra.Layout.Core.Log;
using Lorlatra.Layout.Core.Settings;
using Lorlatra.Layout.Extentions;
using Lorlatra.Layout.LocalHost;
using Lorlatra.Layout.State;
using Lorlatra.Layout.ViewModels;
using Xamarin.Forms.Xaml;
using Prism;
using Prism.Ioc;
using Lorlatra.Nrf.Extentions;
using Lorlatra.Nrf.State;
using Lorlatra.Nrf.Types;
using Xamarin.Forms;
using Lorlatra.Board.Extentions;
using Lorlatra.Board.Host;
using Xamarin.Essentials;

namespace Lorlatra.Nrf
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App
    {
        public App(IPlatformInitializer initializer) : base(initializer)
        {
        }

        protected override async void OnInitialized()
        {
            InitializeComponent();
            this.InitTheme();

            await NavigationService.NavigateRootAsync(NrfViewType.Main);
        }

        protected override void OnSleep()
        {
            base.OnSleep();
            OnEvent(AppEventType.Sleep);
        }

        protected override void OnStart()
        {
            base.OnStart();
            OnEvent(AppEventType.Start);
        }

        protected override void OnResume()
        {
            base.OnResume();
            OnEvent(AppEventType.Resume);
        }

        private void OnEvent(AppEventType eventType)
        {
            try
            {
                // IAppEvent is registered with Register rather than RegisterSingleton, so each
                // lifecycle callback resolves a new NrfAppEvent. Any exception from resolving or
                // executing is swallowed, so OnEvent itself never throws.
                Current.Container.Resolve<IAppEvent>().OnEvent.Execute(eventType);
            }
            catch
            {
            }
        }

        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterInstance(UserDialogs.Instance);
            containerRegistry.RegisterInstance<ILogger>(new Logger());

            containerRegistry.RegisterSingleton<ISettings, GadgetSettings>();
            containerRegistry.RegisterSingleton<ILocalHost, LiteDbLocalHost>();
            containerRegistry.RegisterSingleton<ICloudHost, CloudHost>();

            containerRegistry.Register<IAppEvent, NrfAppEvent>();
            containerRegistry.RegisterSingleton<IAppDispatcher, NrfAppDispatcher>();

            // Physical devices get the Bluetooth board host. Emulators and simulators get the mock
            // board host and the virtual DFU instead.
            if (DeviceInfo.DeviceType == DeviceType.Physical)
            {
                containerRegistry.RegisterSingleton<IBoardHost, BluetoothBoardHost>();

                // On a physical Android or iOS device this block registers no IDfu. Only other
                // runtime platforms get PortedDfu.
                if (Device.RuntimePlatform != Device.Android && Device.RuntimePlatform != Device.iOS)
                {
                    containerRegistry.RegisterSingleton<IDfu, Lorlatra.Nrf.NrfDfu.PortedDfu>();
                }
            }
            else
            {
                containerRegistry.RegisterSingleton<IBoardHost, MockBoardHost>();
                containerRegistry.RegisterSingleton<IDfu, Lorlatra.Nrf.NrfDfu.VirtualDfu>();
            }

            containerRegistry.RegisterBoard();
            containerRegistry.RegisterNavigation();
        }
    }
}
