/*
 * Boots the Prism application on a DryIoc container. Prism calls RegisterTypes first: it binds the
 * core services, picks real or simulated board and firmware-update services from the device type
 * and platform, then lets each feature area add its own registrations. OnInitialized then enables
 * experimental Xamarin.Forms features, applies the theme and navigates to the main view. The
 * Start, Sleep and Resume lifecycle callbacks are forwarded to a freshly resolved IAppEvent.
 */
using System;
using DLToolkit.Forms.Controls;
using Prism;
using Prism.DryIoc;
using Prism.Ioc;
using Lorlatra;
using Lorlatra.Auth.Extentions;
using Lorlatra.Common;
using Lorlatra.Extentions;
using Lorlatra.Layout;
using Lorlatra.Layout.Core;
using Lorlatra.Layout.Core.Cloud;
using Lorlatra.Layout.Core.Log;
using Lorlatra.Layout.Core.Settings;
using Lorlatra.Layout.Extentions;
using Lorlatra.Layout.LocalHost;
using Lorlatra.Layout.State;
using Lorlatra.Layout.ViewModels;
using Lorlatra.Nrf;
using Lorlatra.Nrf.NrfDfu;
using Lorlatra.State;
using Lorlatra.Types;
using Acr.UserDialogs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Lorlatra.Board.Host;
using Lorlatra.Board.Extentions;
using Lorlatra.Nrf.Extentions;
using Lorlatra.DK50018.Extentions;
using Lorlatra.ELLAVEX.Extentions;

#pragma warning disable IDE0059 // Unnecessary assignment of a value
#pragma warning disable CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
namespace Lorlatra
{
    public partial class App : PrismApplication
    {
        /// <summary>
        /// Passes a null platform initializer on to the two-argument constructor.
        /// </summary>
        public App() : this(null) { }
        public App(IPlatformInitializer initializer):base(initializer) { }

        /// <summary>
        /// Runs after RegisterTypes, so every service is already bound. Because it is async void,
        /// an exception from navigation cannot be observed by Prism.
        /// </summary>
        protected override async void OnInitialized()
        {
            // The flags have to be set before InitializeComponent and before any page creates
            // MediaElement or Expander controls.
            Device.SetFlags(new string[] { "MediaElement_Experimental", "Expander_Experimental" });
            InitializeComponent();
            ThemeExtention.InitTheme(this);
            FlowListView.Init();
            await NavigationService.NavigateRootAsync(LorlatraViewType.Main);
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

        /// <summary>
        /// Any exception from resolving or executing is discarded, so a lifecycle callback never
        /// throws.
        /// </summary>
        private void OnEvent(AppEventType eventType)
        {
            try
            {
                // Resolved on every event rather than cached. IAppEvent is registered transient,
                // so each lifecycle event gets a new LorlatraAppEvent.
                var appEvent = Current.Container.Resolve<IAppEvent>();
                // The event type is the command parameter that LorlatraAppEvent acts on.
                appEvent.OnEvent.Execute(eventType);
            }
            catch (Exception) { }
        }
        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // Logger and the UserDialogs singleton are registered as existing instances, so every
            // resolve shares those two objects.
            containerRegistry.RegisterInstance<ILogger>(new Logger());
            containerRegistry.RegisterInstance(UserDialogs.Instance);

            containerRegistry.RegisterSingleton<ICloudHost, CloudHost>();
            containerRegistry.RegisterSingleton<ILocalHost, LiteDbLocalHost>();
            containerRegistry.Register<IAppEvent, LorlatraAppEvent>();
            containerRegistry.RegisterSingleton<IAppDispatcher, LorlatraAppDispatcher>();
            containerRegistry.RegisterSingleton<ISettings, GadgetSettings>();

            // On a physical device the Bluetooth board host is used. This branch registers
            // PortedDfu only when the platform is neither Android nor iOS.
            if (DeviceInfo.DeviceType == DeviceType.Physical)
            {
                containerRegistry.RegisterSingleton<IBoardHost, BluetoothBoardHost>();

                if (Device.RuntimePlatform != Device.Android && Device.RuntimePlatform != Device.iOS)
                    containerRegistry.RegisterSingleton<IDfu, PortedDfu>();
            }
            else
            {
                // On an emulator or simulator, the mock board and virtual DFU are registered
                // whatever the platform.
                containerRegistry.RegisterSingleton<IBoardHost, MockBoardHost>();
                containerRegistry.RegisterSingleton<IDfu, VirtualDfu>();
            }

            // Feature modules register through their own extension methods after the core
            // services.
            containerRegistry.RegisterAuth();
            containerRegistry.RegisterBoard();
            containerRegistry.RegisterNrf();
            containerRegistry.RegisterDK50018();
            containerRegistry.RegisterELLAVEX();
            containerRegistry.RegisterNavigation();
        }
    }
}
#pragma warning restore IDE0059 // Unnecessary assignment of a value
#pragma warning restore CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
