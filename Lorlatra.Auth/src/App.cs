/*
 * Sets up a Prism application on DryIoc: it registers services, applies the theme, opens the main
 * auth view, and forwards app lifecycle events to an IAppEvent handler. Prism calls RegisterTypes
 * before OnInitialized, so services are registered before navigation. The Start, Sleep and Resume
 * overrides run base behaviour first, then pass their event type through OnEvent.
 */
using Prism;
using Prism.DryIoc;
using Prism.Ioc;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Acr.UserDialogs;
using Lorlatra.Layout;
using Lorlatra.Layout.State;
using Lorlatra.Layout.Extentions;
using Lorlatra.Layout.Core;
using Lorlatra.Auth.Extentions;
using Lorlatra.Auth.Types;
using Lorlatra.Layout.Core.Log;
using Lorlatra.Layout.Core.Cloud;
using Lorlatra.Auth.State;
using Lorlatra.Layout.Core.Settings;
using Lorlatra.Layout.ViewModels;

namespace Lorlatra.Auth
{
    public partial class App : PrismApplication
    {
        private DryIoc.IContainer AppContainer { get; set; }
        public App(IPlatformInitializer initializer) : base(initializer) {}

        protected override async void OnInitialized()
        {
            InitializeComponent();
            this.InitTheme();
            // Navigating from the root makes the Main view the base of the navigation stack, so no
            // earlier page can be returned to.
            await this.NavigationService.NavigateRootAsync(AuthViewType.Main);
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
        /// IAppEvent is registered as transient, so each lifecycle event resolves a new
        /// AuthAppEvent. Any exception, including a failed resolve, is swallowed so that lifecycle
        /// callbacks never throw.
        /// </summary>
        private void OnEvent(AppEventType eventType)
        {
            try
            {
                Current.Container.Resolve<IAppEvent>().OnEvent.Execute(eventType);
            }
            catch
            {
                // ignore
            }
        }
 
        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // dialogs
            containerRegistry.RegisterInstance<IUserDialogs>(UserDialogs.Instance);

            // core
            containerRegistry.RegisterInstance<ILogger>(new Logger());
            // Singletons share one instance across every resolve.
            containerRegistry.RegisterSingleton<ISettings, GadgetSettings>();
            containerRegistry.RegisterSingleton<ICloudHost, CloudHost>();

            // Auth API
            containerRegistry.Register<IAppEvent, AuthAppEvent>();
            containerRegistry.RegisterSingleton<IAppDispatcher, AuthAppDispatcher>();

            // nav
            containerRegistry.RegisterNavigation();
        }
    }
}
