/*
 * Sets up the app: registers services in the dependency container, then loads the XAML, applies
 * the theme, prepares the flow list view and navigates to the main view. Where it runs decides the
 * board host and DFU registrations: Bluetooth on physical devices, mock and virtual ones
 * elsewhere. Sleep, start and resume callbacks each forward a matching event to the app-event
 * handler.
 */
using System;
using DLToolkit.Forms.Controls;
using Acr.UserDialogs;
using Lorlatra.Layout.Core;
using Lorlatra.Layout.Core.Cloud;
using Lorlatra.Layout.Core.Log;
using Lorlatra.Layout.Core.Settings;
using Lorlatra.Layout.Extentions;
using Lorlatra.Layout.LocalHost;
using Lorlatra.Layout.State;
using Lorlatra.Layout.ViewModels;
using Lorlatra.Nrf;
using Lorlatra.Nrf.Extentions;
using Lorlatra.Nrf.NrfDfu;
using Lorlatra.DK50018.Extentions;
using Lorlatra.DK50018.State;
using Lorlatra.DK50018.Types;
using Prism;
using Prism.Ioc;
using Xamarin.Essentials;
using Xamarin.Forms;
using Lorlatra.Board.Host;
using Lorlatra.Board.Extentions;
using Device = Xamarin.Forms.Device;

namespace Lorlatra.DK50018
{
    public partial class App
    {
        public App(IPlatformInitializer initializer) : base(initializer)
        {
        }

        protected override async void OnInitialized()
        {
            InitializeComponent();

            this.InitTheme();

            // FlowListView.Init runs before navigation, so the main page can use flow list views
            // when it is built.
            FlowListView.Init();

            await NavigationService.NavigateRootAsync(DK50018ViewType.Main);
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
                // A new handler is resolved on each call, since IAppEvent is registered as
                // transient. Any failure, in resolution or in the command, is swallowed so that
                // lifecycle callbacks never throw.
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

            // Registered as transient, unlike the singletons around it, so each resolve creates a
            // new DK50018AppEvent.
            containerRegistry.Register<IAppEvent, DK50018AppEvent>();

            containerRegistry.RegisterSingleton<IAppDispatcher, DK50018AppDispatcher>();

            // On a physical Android or iOS device this method registers no IDfu. Every
            // non-physical device gets the mock host and the virtual DFU.
            if (DeviceInfo.DeviceType == DeviceType.Physical)
            {
                containerRegistry.RegisterSingleton<IBoardHost, BluetoothBoardHost>();
                if (Device.RuntimePlatform != Device.Android && Device.RuntimePlatform != Device.iOS)
                {
                    containerRegistry.RegisterSingleton<IDfu, PortedDfu>();
                }
            }
            else
            {
                containerRegistry.RegisterSingleton<IBoardHost, MockBoardHost>();
                containerRegistry.RegisterSingleton<IDfu, VirtualDfu>();
            }

            containerRegistry.RegisterBoard();
            containerRegistry.RegisterNrf();

            containerRegistry.RegisterNavigation();
        }
    }
}
