/*
 * Sets up a Prism application on a DryIoc container: RegisterTypes fills the container with
 * logging, dialogs, settings, local and cloud hosts, a board host and navigation, then
 * OnInitialized loads the XAML, applies the theme and navigates to the main board view. The Start,
 * Sleep and Resume callbacks each pass their event type to the IAppEvent command.
 */
using Acr.UserDialogs;
using Lorlatra.Board.Extentions;
using Lorlatra.Board.Host;
using Lorlatra.Board.State;
using Lorlatra.Board.Types;
using Lorlatra.Layout.Core;
using Lorlatra.Layout.Core.Cloud;
using Lorlatra.Layout.Core.Log;
using Lorlatra.Layout.Core.Settings;
using Lorlatra.Layout.Extentions;
using Lorlatra.Layout.LocalHost;
using Lorlatra.Layout.State;
using Lorlatra.Layout.ViewModels;
using Prism.DryIoc;
using Prism.Ioc;
using System;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

namespace Lorlatra.Board
{
	public partial class App : PrismApplication
	{
		public App(IPlatformInitializer initializer) : base(initializer) { }

		/// <summary>
		/// Prism calls this after RegisterTypes, so the container and navigation service are ready.
		/// </summary>
		protected override async void OnInitialized()
		{
			InitializeComponent();
			this.InitTheme();

			await NavigationService.NavigateRootAsync(BoardViewType.Main);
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
		/// BoardAppEvent. Any exception from resolving or executing the command is swallowed, so
		/// lifecycle callbacks do not throw.
		/// </summary>
		void OnEvent(AppEventType eventType)
		{
			try
			{
				var @event = Current.Container.Resolve<IAppEvent>();
				@event.OnEvent.Execute(eventType);
			}
			catch
			{
			}
		}
		protected override void RegisterTypes(IContainerRegistry containerRegistry)
		{
			containerRegistry.RegisterInstance<ILogger>(new Logger());
			containerRegistry.RegisterInstance(UserDialogs.Instance);
			containerRegistry.Register<IAppEvent, BoardAppEvent>();
			containerRegistry.RegisterSingleton<ISettings, GadgetSettings>();
			containerRegistry.RegisterSingleton<ILocalHost, LiteDbLocalHost>();
			containerRegistry.RegisterSingleton<ICloudHost, CloudHost>();

			// Physical devices get the Bluetooth host and emulators or simulators get the mock
			// host, so the app runs without board hardware.
			if (DeviceInfo.DeviceType == DeviceType.Physical)
			{
				containerRegistry.RegisterSingleton<IBoardHost, BluetoothBoardHost>();
			}
			else
			{
				containerRegistry.RegisterSingleton<IBoardHost, MockBoardHost>();
			}
			
			containerRegistry.RegisterNavigation();
		}
	}
}
