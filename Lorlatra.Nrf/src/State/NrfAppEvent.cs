using System;
using System.Reactive.Threading.Tasks;
using System.Windows.Input;
using Lorlatra.Layout.Core;
using Lorlatra.Layout.MarkupExtension;
using Lorlatra.Layout.State;
using Lorlatra.Layout.ViewModels;
using Lorlatra.Nrf;
using Lorlatra.Nrf.Extentions;
using Lorlatra.Nrf.Types;
using Prism.Navigation;
using ReactiveUI;
using Xamarin.Essentials;

namespace Lorlatra.Nrf.State
{
    /// <summary>
    /// Maps app lifecycle events to actions: Start and Sleep drive the dispatcher, BoardSelected
    /// opens the firmware update page.
    /// </summary>
    public class NrfAppEvent : IAppEvent
    {
        public NrfAppEvent(INavigationService navigationService, IAppDispatcher appDispatcher)
        {
            // Events not handled here (Initialize, SignIn, OpenedSignIn, AccountSignOut) are
            // accepted and ignored.
            OnEvent = ReactiveCommand.CreateFromTask<AppEventType>(async (e) =>
            {
                switch (e)
                {
                    case AppEventType.Sleep:
                        appDispatcher.Stop();
                        break;
                    case AppEventType.Initialize:
                        break;
                    case AppEventType.Start:
                    case AppEventType.Resume:
                        // Synchronous and blocking, since the dispatcher waits for the cloud
                        // start.
                        appDispatcher.Start();
                        break;
                    case AppEventType.BoardSelected:
                        // A selected board leads straight to the update page, which expects it in
                        // the board state.
                        await navigationService.NavigateAsync( NrfViewType.UpdateFirmware );
                        break;
                    case AppEventType.SignIn:
                        break;
                    case AppEventType.OpenedSignIn:
                        break;
                    case AppEventType.AccountSignOut:
                        break;
                }
            });
        }

        public ICommand OnEvent { get; }
    }
}
